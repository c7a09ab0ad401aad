using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PSP_SAVEDATA_BANK.Tests
{
	/// <summary>
	/// Runs a test's window work on a thread of its own, answers the message boxes it shows, and
	/// reaches the program's private members by name.
	/// </summary>
	internal static class Ui
	{
		static Ui()
		{
			// An exception in a handler must fail the test, not open the exception dialog.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
		}

		/// <summary>The one thread that all windows of the test run live on: it starts with no
		/// synchronization context, so Windows Forms installs its own and background workers
		/// report back to it.</summary>
		private static readonly System.Collections.Concurrent.BlockingCollection<Action> work =
			new System.Collections.Concurrent.BlockingCollection<Action>();

		private static readonly Thread uiThread = StartUiThread();

		private static Thread StartUiThread()
		{
			Thread thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return thread;
		}

		/// <summary>Runs the action on the UI thread and waits for it.</summary>
		public static void Run(Action action)
		{
			Exception error = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				work.Add(() =>
				{
					try { action(); }
					catch (Exception ex) { error = ex; }
					finally { done.Set(); }
				});
				done.WaitOne();
			}
			if (error != null)
				throw new Exception("UI thread failed: " + error, error);
		}

		/// <summary>Runs the action and answers every message box it shows; returns their texts.</summary>
		public static List<string> Answer(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += (s, e) =>
			{
				foreach (Form f in new List<Form>(EnumForms()))
				{
					if (f.GetType().Name == "MessageBoxForm" && f.Visible)
					{
						texts.Add((string)f.GetType().GetField("msgbox_text",
							BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
						f.DialogResult = answer;
					}
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		private static IEnumerable<Form> EnumForms()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		/// <summary>Calls a private method by name.</summary>
		public static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = null;
			foreach (MethodInfo mi in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (mi.Name == name && mi.GetParameters().Length == args.Length) { m = mi; break; }
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
		}

		/// <summary>Clicks a handler that takes (sender, EventArgs).</summary>
		public static void Click(object target, string handler)
		{
			Call(target, handler, target, EventArgs.Empty);
		}

		/// <summary>Reads a private field by name.</summary>
		public static T Get<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>Sets a private field by name.</summary>
		public static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}

	/// <summary>
	/// A temporary folder that plays the memory stick (PSP\SAVEDATA\&lt;folder&gt;) or an import
	/// source, and the program's files beside the test binaries, removed before and after.
	/// </summary>
	internal class Sandbox : IDisposable
	{
		public readonly string Root;
		public readonly string DataRoot;
		public readonly string Stick;

		public Sandbox()
		{
			Root = Path.Combine(Path.GetTempPath(), "pspsdb_" + Guid.NewGuid().ToString("N"));
			DataRoot = Path.Combine(Root, "bank");
			Stick = Path.Combine(Root, "stick") + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(Path.Combine(Stick, "PSP", "SAVEDATA"));
			CleanProgramFiles();
		}

		/// <summary>The folder that plays PSP\SAVEDATA on the stick.</summary>
		public string SaveDir { get { return Path.Combine(Stick, "PSP", "SAVEDATA"); } }

		/// <summary>Writes a save folder whose PARAM.SFO carries the fields at the offsets
		/// SaveData reads, with a whole-second write time, and an ICON0.PNG.</summary>
		public string AddSave(string parent, string folder, string title, DateTime date,
			string info = "info", string desc = "desc", int extraBytes = 0)
		{
			string dir = Path.Combine(parent, folder);
			Directory.CreateDirectory(dir);
			byte[] sfo = new byte[4912 + extraBytes];
			Put(sfo, 272, desc);
			Put(sfo, 1296, folder);
			Put(sfo, 4656, info);
			Put(sfo, 4784, title);
			string param = Path.Combine(dir, "PARAM.SFO");
			File.WriteAllBytes(param, sfo);
			File.WriteAllBytes(Path.Combine(dir, "ICON0.PNG"), Png);
			File.SetLastWriteTime(param, date);
			return dir;
		}

		private static void Put(byte[] buf, int offset, string text)
		{
			byte[] b = Encoding.UTF8.GetBytes(text);
			Array.Copy(b, 0, buf, offset, b.Length);
		}

		/// <summary>A 1x1 PNG.</summary>
		public static readonly byte[] Png = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		/// <summary>Settings whose bank is this sandbox's.</summary>
		public UserDataSetting NewUserdata()
		{
			UserDataSetting u = new UserDataSetting();
			u.DataRoot = DataRoot;
			// The window's size and splitters as a closed window stores them.
			u.MainFormSize = new System.Drawing.Size(1000, 700);
			u.VSplitterDistanceRatio = 0.25;
			u.HSplitterDistanceRatio1 = 0.6;
			u.HSplitterDistanceRatio2 = 0.3;
			return u;
		}

		/// <summary>Writes the per-user config file that MainForm reads at start.</summary>
		public void WriteConfig(UserDataSetting u)
		{
			Utils.SaveXMLConfig(ConfigFile, typeof(UserDataSetting), u);
		}

		/// <summary>Starts the main window with these settings (the bank in this sandbox by
		/// default), runs the body on the window's thread and closes the window.</summary>
		public void Run(Action<MainForm> body, UserDataSetting u = null)
		{
			WriteConfig(u ?? NewUserdata());
			Ui.Run(() =>
			{
				MainForm form = null;
				Ui.Answer(DialogResult.OK, () =>
				{
					form = new MainForm();
					form.Show();
					Application.DoEvents();
				});
				try { body(form); }
				finally { Ui.Answer(DialogResult.OK, () => { form.Close(); form.Dispose(); }); }
			});
		}

		/// <summary>Puts the stand-in stick into the drive list and selects it, as
		/// ReSetDriveCombo does for a removable drive.</summary>
		public void SelectStick(MainForm form)
		{
			ToolStripComboBox combo = Ui.Get<ToolStripComboBox>(form, "driveSComboBox");
			combo.Items.Add(Stick);
			combo.SelectedItem = Stick;
		}

		/// <summary>Backs up the stand-in stick with the backup button, as the user does;
		/// returns the texts of the message boxes it showed.</summary>
		public List<string> Backup(MainForm form)
		{
			if (!Ui.Get<ToolStripComboBox>(form, "driveSComboBox").Items.Contains(Stick))
				SelectStick(form);
			return Ui.Answer(DialogResult.OK, () => Ui.Click(form, "backupTSButton_Click"));
		}

		public static string ConfigFile
		{
			get { return Path.Combine(Application.StartupPath, "pspsdb." + Environment.UserName + ".config"); }
		}

		public static string DataFile
		{
			get { return Path.Combine(Application.StartupPath, "pspsdb_data." + Environment.UserName + ".xml"); }
		}

		public static void CleanProgramFiles()
		{
			foreach (string pattern in new string[] { "pspsdb*.config*", "pspsdb_data*", "diff_data_*" })
				foreach (string f in Directory.GetFiles(Application.StartupPath, pattern))
					File.Delete(f);
		}

		public void Dispose()
		{
			CleanProgramFiles();
			try { Directory.Delete(Root, true); } catch { }
		}
	}
}
