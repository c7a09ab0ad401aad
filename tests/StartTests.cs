/*
 * Starts MainForm against a sandbox and checks the fixed tree at first start, what closing writes
 * and a later start reads back, the pane toggle and its three commands, the tray and help
 * commands, and the single-instance mutex. Start shows the form and pumps messages once, so the
 * load work runs before any assertion. Forms are created inside Ui.Run, and Ui.Answer answers
 * message boxes with OK and returns their texts.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class StartTests
	{
		private static MainForm Start()
		{
			MainForm form = new MainForm();
			form.Show();
			// Handles the messages queued by Show, so the load work completes before the caller
			// inspects the form.
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void FirstStartShowsFixedNodesAndASecondStartReadsBackWhatTheFirstWrote()
		{
			using (Sandbox sb = new Sandbox())
			{
				string folder = Path.Combine(sb.Root, "import");
				// The import source lies under the sandbox root, outside the data root.
				sb.AddSave(folder, "ULJM05000DATA00", "Game A", new System.DateTime(2024, 1, 2, 3, 4, 5));
				Ui.Run(() => Ui.Answer(DialogResult.OK, () =>
				{
					MainForm form = Start();
					TreeView tree = Ui.Get<TreeView>(form, "treeView");
					Assert.Equal("allNode", tree.Nodes[0].Name);
					Assert.Equal("searchNode", Ui.Get<TreeNode>(form, "searchNode").Name);
					Assert.NotNull(tree.Nodes["backupNode"].Nodes["recentBackupNode"]);
					Assert.NotNull(tree.Nodes["backupNode"].Nodes["allBackupNode"]);
					Assert.NotNull(tree.Nodes["importNode"].Nodes["recentImportNode"]);
					Assert.NotNull(tree.Nodes["importNode"].Nodes["allImportNode"]);
					Assert.NotNull(tree.Nodes["categoryNode"].Nodes["unsetCategoryNode"]);
					Assert.NotNull(tree.Nodes["tagNode"]);
					Assert.Same(tree.Nodes["allNode"], tree.SelectedNode);
					// A minimize hands userdata's splitter ratios to the restore from the tray, so
					// a first start gives them the designer layout, as it gives the window's own.
					UserDataSetting userdata = Ui.Get<UserDataSetting>(form, "userdata");
					Assert.Equal(Ui.Get<double>(form, "vSplitterDistanceRatio"), userdata.VSplitterDistanceRatio);
					Assert.Equal(Ui.Get<double>(form, "hSplitterDistanceRatio1"), userdata.HSplitterDistanceRatio1);
					Assert.Equal(Ui.Get<double>(form, "hSplitterDistanceRatio2"), userdata.HSplitterDistanceRatio2);

					// An import, as ImportSaveDataFromFolder makes it, gives the import node a child
					// and makes closing write the data file.
					userdata.DataRoot = sb.DataRoot;
					BackupInfo bi = Ui.Get<SaveDataFactory>(form, "sdFactory").CreateBackup(folder, false);
					Ui.Call(form, "AddImportNode", bi);
					Ui.Click(form, "detailViewMSMenuItem_Click");
					Ui.Click(form, "sortDateVerMenuItem_Click");
					// Collapsing only the all-import node lets the saved flags tell the two apart:
					// false for import, true for backup.
					tree.Nodes["importNode"].Nodes["allImportNode"].Collapse();
					form.Close();
					form.Dispose();
				}));
				UserDataSetting saved = (UserDataSetting)Utils.LoadXMLConfig(Sandbox.ConfigFile, typeof(UserDataSetting));
				Assert.False(saved.AllImportIsExpanded);
				Assert.True(saved.AllBackupIsExpanded);
				Assert.True(File.Exists(Sandbox.DataFile));

				// The bank matches its data file, so the start shows no repair message.
				Ui.Run(() => Assert.Empty(Ui.Answer(DialogResult.OK, () =>
				{
					MainForm form = Start();
					// The detail view and date sort from the first run come back on the second
					// start, with column 1 as the sort column.
					Assert.Equal(View.Details, Ui.Get<ListView>(form, "listView").View);
					Assert.Equal(View.Details, Ui.Get<ListView>(form, "pspListView").View);
					Assert.Equal(1, Ui.Get<int>(form, "listView_sorting_column"));
					Assert.True(Ui.Get<ToolStripMenuItem>(form, "sortDateVerMenuItem").Checked);
					// The import node added in the first run is rebuilt from the data file as one
					// child.
					Assert.Single(Ui.Get<TreeView>(form, "treeView").Nodes["importNode"].Nodes["allImportNode"].Nodes);
					form.Close();
					form.Dispose();
				})));
			}
		}

		[Fact]
		public void ThePaneToggleKeepsItsThreeCommandsInStepAndIsSavedAndTheTrayAndFileMenusShowTheVersionAndExit()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.WriteConfig(sb.NewUserdata());
				Ui.Run(() => Ui.Answer(DialogResult.OK, () =>
				{
					MainForm form = Start();
					// Each of the toolbar button, the View menu item and the version list's menu item
					// flips the stick pane and all three checks.
					bool shown = true;
					foreach (string item in new string[] { "threePanelTSButton", "pspViewSMenuItem", "threePanelVerMenuItem" })
					{
						Ui.Click(form, item + "_Click");
						shown = !shown;
						AssertPane(form, shown);
					}
					bool versionShown = false;
					Ui.Dialog<VersionForm>(() => Ui.Click(form, "versionNITSMenuItem_Click"), v => { versionShown = true; v.Close(); });
					Assert.True(versionShown);
					// Closing takes the icon out of the tray with the window.
					bool iconGone = false;
					// The icon's Disposed event shows that exiting also disposed the tray icon.
					Ui.Get<NotifyIcon>(form, "notifyIcon").Disposed += (s, e) => iconGone = true;
					Ui.Click(form, "exitNITSMenuItem_Click");
					Assert.True(form.IsDisposed);
					Assert.True(iconGone);
				}));
				// The hidden pane left by the three clicks is what the config saves.
				Assert.False(((UserDataSetting)Utils.LoadXMLConfig(Sandbox.ConfigFile, typeof(UserDataSetting))).Psp_view);

				Ui.Run(() => Ui.Answer(DialogResult.OK, () =>
				{
					MainForm form = Start();
					// The next start restores the hidden pane, and one click shows it again before
					// exiting.
					AssertPane(form, false);
					Ui.Click(form, "pspViewSMenuItem_Click");
					Ui.Click(form, "endAplSMenuItem_Click");
					Assert.True(form.IsDisposed);
				}));
				Assert.True(((UserDataSetting)Utils.LoadXMLConfig(Sandbox.ConfigFile, typeof(UserDataSetting))).Psp_view);
			}
		}

		private static void AssertPane(MainForm form, bool shown)
		{
			Assert.Equal(!shown, Ui.Get<SplitContainer>(form, "splitContainer2").Panel2Collapsed);
			Assert.Equal(shown, Ui.Get<ToolStripButton>(form, "threePanelTSButton").Checked);
			Assert.Equal(shown, Ui.Get<ToolStripMenuItem>(form, "pspViewSMenuItem").Checked);
			Assert.Equal(shown, Ui.Get<ToolStripMenuItem>(form, "threePanelVerMenuItem").Checked);
		}

		[Fact]
		public void AStartMinimizedToTheTrayFinishesLoadingAndTheTrayRestoreShowsTheWindow()
		{
			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = sb.NewUserdata();
				u.MainFormWState = FormWindowState.Minimized;
				// Minimized with HideInTaskbar set, the form starts in the tray instead of the
				// taskbar.
				u.HideInTaskbar = true;
				sb.Run(form =>
				{
					// Loading ran to its end once, and the window left the taskbar for the tray.
					Assert.Empty(sb.StartTexts);
					Assert.True(Ui.Get<NotifyIcon>(form, "notifyIcon").Visible);
					Assert.False(form.ShowInTaskbar);
					Ui.Click(form, "resizeNITSMenuItem_Click");
					Application.DoEvents();
					Assert.True(form.Visible);
					Assert.Equal(FormWindowState.Normal, form.WindowState);
					SplitContainer tree = Ui.Get<SplitContainer>(form, "splitContainer1");
					// The restored splitter distance is the width times the saved ratio,
					// truncated; a width of 800 with a ratio of 0.25 gives 200.
					Assert.Equal((int)(tree.Width * u.VSplitterDistanceRatio), tree.SplitterDistance);
				}, u);
			}
		}

		[Fact]
		public void TheVersionDialogShowsTheAssemblyVersionAndTheHelpCommandsOpenTheHelpFileOrSayItIsMissing()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.Run(form =>
				{
					string version = null;
					string missing = Sandbox.Msg("NotExistHelpFileErrorMsg");
					List<string> texts = Ui.Dialog<VersionForm>(() => Ui.Click(form, "versionSMenuItem_Click"), v =>
					{
						version = Ui.Get<Label>(v, "versionLabel").Text;
						Ui.Click(v, "helpButton_Click");
						v.Close();
					});
					// The label shows the assembly version after its fixed prefix.
					Assert.Equal("バージョン 1.0.0.0", version);
					Assert.Equal(new string[] { missing }, texts);
					Assert.Equal(new string[] { missing, missing }, Ui.Answer(DialogResult.OK, () =>
					{
						Ui.Click(form, "helpSMenuItem_Click");
						Ui.Click(form, "helpTSButton_Click");
					}));
					// An empty help file in the startup folder is enough for the help command to
					// raise no message; it is deleted in finally, so other tests still find it
					// missing.
					string chm = Path.Combine(Application.StartupPath, "pspsdb.chm");
					File.WriteAllBytes(chm, new byte[0]);
					try { Assert.Empty(Ui.Answer(DialogResult.OK, () => Ui.Click(form, "helpSMenuItem_Click"))); }
					finally { File.Delete(chm); }
				});
			}
		}

		[Fact]
		public void ASecondStartWhileTheMutexIsHeldSaysSoAndOpensNoWindow()
		{
			using (new Sandbox())
			using (ManualResetEvent held = new ManualResetEvent(false))
			using (ManualResetEvent release = new ManualResetEvent(false))
			{
				// Another holder of the mutex, as a running instance is.
				Thread other = new Thread(() =>
				{
					using (Mutex m = new Mutex(false, "pspsdb"))
					{
						m.WaitOne();
						held.Set();
						release.WaitOne();
						m.ReleaseMutex();
					}
				});
				other.Start();
				// Main starts only after the other thread owns the mutex.
				held.WaitOne();
				try
				{
					bool opened = false;
					List<string> texts = null;
					// Program.Main is static and not public, so it is called through reflection.
					// If a MainForm opened, the callback would set opened and close it.
					Ui.Run(() => texts = Ui.Dialog<MainForm>(() => typeof(MainForm).Assembly.GetType("PSP_SAVEDATA_BANK.Program")
						.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null),
						f => { opened = true; f.Close(); }));
					Assert.Equal(new string[] { Sandbox.Msg("ProgramExistMsg") }, texts);
					Assert.False(opened);
				}
				finally
				{
					// Releasing in finally lets the holder thread let go of the mutex and be
					// joined even when an assertion fails.
					release.Set();
					other.Join();
				}
			}
		}
	}
}
