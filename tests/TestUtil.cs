using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
				foreach (Form f in EnumForms())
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

		/// <summary>Runs the action; when it shows a T, stops watching and hands it to fill, which
		/// sets its controls and closes it. Message boxes are answered; returns their texts.</summary>
		public static List<string> Dialog<T>(Action open, Action<T> fill, DialogResult answer = DialogResult.OK) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += (s, e) =>
			{
				T dlg = EnumForms().OfType<T>().FirstOrDefault(f => f.Visible);
				if (dlg == null) return;
				timer.Stop();
				fill(dlg);
			};
			timer.Start();
			try { return Answer(answer, open); }
			finally { timer.Stop(); timer.Dispose(); }
		}

		private static List<Form> EnumForms()
		{
			return Application.OpenForms.Cast<Form>().ToList();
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
				StartTexts = Ui.Answer(DialogResult.OK, () =>
				{
					form = new MainForm();
					form.Show();
					Application.DoEvents();
				});
				try { body(form); }
				finally { Ui.Answer(DialogResult.OK, () => { form.Close(); form.Dispose(); }); }
			});
		}

		/// <summary>The texts of the message boxes the last start showed.</summary>
		public List<string> StartTexts;

		/// <summary>Makes the window close as if the program died: nothing it does on closing
		/// (writing the data file and the settings) happens.</summary>
		public static void Crash(MainForm form)
		{
			form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(
				typeof(FormClosingEventHandler), form, "MainForm_FormClosing");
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

		public const string A0 = "ULJM05000DATA00", A1 = "ULJM05000DATA01", B0 = "ULUS10000SAVE00";
		public static readonly DateTime Jan1 = new DateTime(2024, 1, 1, 10, 0, 0), Jan2 = Jan1.AddDays(1),
			Jan3 = Jan1.AddDays(2), Feb1 = new DateTime(2024, 2, 1, 10, 0, 0), Recent = DateTime.Today.AddDays(-3).AddHours(10);

		/// <summary>The versions of the shared bank as Key names them.</summary>
		public static readonly string A0v1 = Key(A0, Jan1), A0v2 = Key(A0, Feb1), A0imp = Key(A0, Recent, false),
			A1v1 = Key(A1, Jan2), B0v1 = Key(B0, Jan3);

		public string ImportDir { get { return Path.Combine(Root, "import"); } }

		/// <summary>
		/// The shared bank, made in a session of its own that closes normally: game ULJM05000
		/// ("Game A") with saves A0 (Jan1, then Feb1, the current one, and an import dated Recent)
		/// and A1 (Jan2, about 10 KB), game ULUS10000 ("Game B") with save B0 (Jan3); backup 1 holds
		/// A0v1, A1v1, B0v1, backup 2 holds A0v2, A1v1, B0v1; category "Cat" holds Game A; tag "Tag"
		/// holds A0v1 and B0v1, tag "Tag2" nothing; A1v1 carries the memo "memo note". The stick
		/// holds A0 (Feb1), A1 and B0.
		/// </summary>
		public void MakeBank(UserDataSetting u = null)
		{
			AddSave(SaveDir, A0, "Game A", Jan1, "info A0", "desc A0");
			AddSave(SaveDir, A1, "Game A", Jan2, "info A1", "desc A1", 5500);
			AddSave(SaveDir, B0, "Game B", Jan3, "info B0", "desc B0");
			AddSave(ImportDir, A0, "Game A", Recent, "imported", "desc imp");
			Run(form =>
			{
				Backup(form);
				AddSave(SaveDir, A0, "Game A", Feb1, "info A0 v2", "desc A0 v2");
				Backup(form);
				Import(form, ImportDir);
				SaveDataManager sdm = Sdm(form);
				CategoryInfo cg = sdm.NewCategoryInfo();
				cg.Category = "Cat";
				cg.DispOrder = 0;
				cg.Memo = string.Empty;
				cg.Insert();
				CgDataInfo cd = sdm.NewCgDataInfo();
				cd.Game = sdm.GetGameInfoByGameID("ULJM05000");
				cd.Category = cg;
				cd.Insert();
				string[][] tags = { new[] { "Tag", A0v1, B0v1 }, new[] { "Tag2" } };
				for (int n = 0; n < tags.Length; n++)
				{
					TagInfo tag = sdm.NewTagInfo();
					tag.TagName = tags[n][0];
					tag.DispOrder = n;
					tag.Memo = string.Empty;
					tag.Insert();
					foreach (string key in tags[n].Skip(1))
					{
						TagDataInfo td = sdm.NewTagDataInfo();
						td.Tag = tag;
						td.Version = Version(form, key);
						td.Insert();
					}
				}
				VersionInfo memo = Version(form, A1v1);
				memo.Memo = "memo note";
				memo.Update();
				sdm.AcceptChanges();
			}, u);
		}

		/// <summary>Imports a folder as ImportSaveDataFromFolder does after its folder dialog.</summary>
		public static BackupInfo Import(MainForm form, string folder)
		{
			BackupInfo bi = Ui.Get<SaveDataFactory>(form, "sdFactory").CreateBackup(folder, false);
			TreeNode node = (TreeNode)Ui.Call(form, "AddImportNode", bi);
			Tree(form).SelectedNode = node;
			return bi;
		}

		/// <summary>Names a version: folder@yyyyMMddHHmmss, with "i" after an import's.</summary>
		public static string Key(string folder, DateTime date, bool fromPSP = true)
		{
			return folder + "@" + date.ToString("yyyyMMddHHmmss") + (fromPSP ? "" : "i");
		}

		public static string Key(SaveData sd)
		{
			return Key(sd.SaveDataIDstr, sd.SaveDate, sd.FromPSP);
		}

		/// <summary>The bank folder of the version with this key.</summary>
		public string Folder(string key)
		{
			string[] parts = key.Split('@');
			return Path.Combine(DataRoot, key.EndsWith("i") ? "import" : "backup", parts[0], parts[1].Substring(0, 14));
		}

		public static SaveDataManager Sdm(MainForm form) { return Ui.Get<SaveDataManager>(form, "sdm"); }
		public static TreeView Tree(MainForm form) { return Ui.Get<TreeView>(form, "treeView"); }
		public static ListView List(MainForm form, string name = "listView") { return Ui.Get<ListView>(form, name); }

		/// <summary>A tree node by the names of its path, e.g. Node(form, "backupNode", "allBackupNode").</summary>
		public static TreeNode Node(MainForm form, params string[] path)
		{
			TreeNodeCollection nodes = Tree(form).Nodes;
			TreeNode node = null;
			foreach (string name in path)
			{
				node = nodes.Cast<TreeNode>().Single(n => n.Name == name || (n.Tag is BaseInfo && n.Text.StartsWith(name + " (")));
				nodes = node.Nodes;
			}
			return node;
		}

		public static VersionInfo Version(MainForm form, string key)
		{
			SaveDataManager sdm = Sdm(form);
			string[] parts = key.Split('@');
			DateTime date = DateTime.ParseExact(parts[1].Substring(0, 14), "yyyyMMddHHmmss", null);
			return sdm.GetVersionInfoByKeys(sdm.GetSaveDataInfoByFolderName(parts[0]).SdID, !key.EndsWith("i"), date);
		}

		/// <summary>The texts of a game or save list's rows after its "all" row.</summary>
		public static string[] Texts(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Skip(1).Select(i => i.Text).ToArray();
		}

		public static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		/// <summary>Adds a backup holding these versions; returns its ID.</summary>
		public static int AddBackup(SaveDataManager sdm, DateTime date, bool fromPSP, params VersionInfo[] versions)
		{
			BackupInfo bk = sdm.NewBackupInfo();
			bk.BkDate = date;
			bk.FromPSP = fromPSP;
			bk.Memo = string.Empty;
			bk.Insert();
			foreach (VersionInfo ver in versions)
			{
				BkDataInfo bd = sdm.NewBkDataInfo();
				bd.Backup = bk;
				bd.Version = ver;
				bd.Insert();
			}
			return bk.BkID;
		}

		/// <summary>The keys of a list's rows, sorted.</summary>
		public static string[] Keys(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(i => Key((SaveData)i.Tag)).OrderBy(k => k).ToArray();
		}

		public static string[] Sorted(params string[] keys) { return keys.OrderBy(k => k).ToArray(); }

		public static ListViewItem Item(ListView list, string key)
		{
			return list.Items.Cast<ListViewItem>().Single(i => Key((SaveData)i.Tag) == key);
		}

		/// <summary>Selects exactly these rows, as a click does.</summary>
		public static void Select(ListView list, params ListViewItem[] items)
		{
			foreach (ListViewItem i in list.Items) i.Selected = items.Contains(i);
		}

		/// <summary>The row's kind as its tool tip names it (newest, old, import, ...).</summary>
		public static string Kind(ListViewItem item)
		{
			return item.ToolTipText.Substring(1, item.ToolTipText.IndexOf(']') - 1);
		}

		public static string Msg(string name) { return Utils.MsgRM.GetString(name); }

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
