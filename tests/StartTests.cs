using System.IO;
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
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void FirstStartShowsFixedNodesAndASecondStartReadsBackWhatTheFirstWrote()
		{
			using (Sandbox sb = new Sandbox())
			{
				string folder = Path.Combine(sb.Root, "import");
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

					// An import, as ImportSaveDataFromFolder makes it, gives the import node a child
					// and makes closing write the data file.
					Ui.Get<UserDataSetting>(form, "userdata").DataRoot = sb.DataRoot;
					BackupInfo bi = Ui.Get<SaveDataFactory>(form, "sdFactory").CreateBackup(folder, false);
					Ui.Call(form, "AddImportNode", bi);
					Ui.Click(form, "detailViewMSMenuItem_Click");
					Ui.Click(form, "sortDateVerMenuItem_Click");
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
					Assert.Equal(View.Details, Ui.Get<ListView>(form, "listView").View);
					Assert.Equal(View.Details, Ui.Get<ListView>(form, "pspListView").View);
					Assert.Equal(1, Ui.Get<int>(form, "listView_sorting_column"));
					Assert.True(Ui.Get<ToolStripMenuItem>(form, "sortDateVerMenuItem").Checked);
					Assert.Single(Ui.Get<TreeView>(form, "treeView").Nodes["importNode"].Nodes["allImportNode"].Nodes);
					form.Close();
					form.Dispose();
				})));
			}
		}
	}
}
