/*
 * Drives the main form's tree, lists and view commands on a bank that the sandbox builds, and
 * checks which games, saves and versions each choice lists. Each test opens a Sandbox in a using
 * block and fills it with MakeBank. Where a test needs other settings it prepares a
 * UserDataSetting first and passes it to Run. The assertions then run on the live form inside the
 * callback. Versions are compared as sorted keys, so their display order matters only in the sort
 * test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PSP_SAVEDATA_BANK.Tests.Sandbox;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class BrowseTests
	{
		[Fact]
		public void EachNodeFiltersGamesSavesAndVersionsAndTheGameAndSaveListsNarrowTheVersions()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				UserDataSetting u = sb.NewUserdata();
				// With newest-only off, older versions such as A0v1 and the import A0imp appear in
				// the version list.
				u.IsShownOnlyNewest = false;
				// Search and tag search switched on in the settings give the tree a search node at
				// start, which the last node check relies on.
				u.SearchOption.DoSearch = true;
				u.SearchOption.EnableTagSearch = true;
				sb.Run(form =>
				{
					ListView games = List(form, "gameListView"), saves = List(form, "sdListView"), versions = List(form);
					// Selects the node and compares the lists. A null array for games or saves
					// skips that list, while the versions are always compared, sorted.
					Action<TreeNode, string[], string[], string[]> check = (node, g, s, v) =>
					{
						Tree(form).SelectedNode = node;
						if (g != null) Assert.Equal(g, Texts(games));
						if (s != null) Assert.Equal(s, Texts(saves));
						Assert.Equal(Sorted(v), Keys(versions));
					};
					check(Node(form, "allNode"), new[] { "Game A", "Game B" }, new[] { A0, A1, B0 }, new[] { A0v1, A0v2, A0imp, A1v1, B0v1 });
					// The last child of the all-backup node lists neither A0v2 nor A0imp, while
					// Game A and Game B both still appear.
					check(Node(form, "backupNode", "allBackupNode").LastNode, new[] { "Game A", "Game B" }, new[] { A0, A1, B0 }, new[] { A0v1, A1v1, B0v1 });
					check(Node(form, "importNode", "allImportNode").FirstNode, new[] { "Game A" }, new[] { A0 }, new[] { A0imp });
					check(Node(form, "categoryNode", "Cat"), new[] { "Game A" }, new[] { A0, A1 }, new[] { A0v1, A0v2, A0imp, A1v1 });
					check(Node(form, "categoryNode", "unsetCategoryNode"), new[] { "Game B" }, new[] { B0 }, new[] { B0v1 });
					check(Node(form, "tagNode", "Tag"), new[] { "Game A", "Game B" }, new[] { A0, B0 }, new[] { A0v1, B0v1 });
					// For the search node only the versions are checked, and the game and save
					// arguments are null.
					check(Node(form, "searchNode"), null, null, new[] { A0v2, A0imp, A1v1 });
					// After the search node is selected, splitContainer3's first panel is expected
					// to be collapsed.
					Assert.True(Ui.Get<SplitContainer>(form, "splitContainer3").Panel1Collapsed);

					Tree(form).SelectedNode = Node(form, "allNode");
					// Index 1 is Game A, as the narrowed save list below shows with A0 and A1.
					Select(games, games.Items[1]);
					Ui.Click(form, "gameListView_Click");
					Assert.Equal(new[] { A0, A1 }, Texts(saves));
					Assert.Equal(Sorted(A0v1, A0v2, A0imp, A1v1), Keys(versions));
					// Index 1 is now save A0, so A1v1 drops out of the versions.
					Select(saves, saves.Items[1]);
					Ui.Click(form, "sdListView_Click");
					Assert.Equal(Sorted(A0v1, A0v2, A0imp), Keys(versions));
					// Index 0 of the save list widens the versions back to the whole game, A1v1
					// included.
					Select(saves, saves.Items[0]);
					Ui.Click(form, "sdListView_Click");
					Assert.Equal(Sorted(A0v1, A0v2, A0imp, A1v1), Keys(versions));
				}, u);
			}
		}

		[Fact]
		public void NewestOnlyListsEachSavesCurrentVersionAndTurningItOffListsAll()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView versions = List(form);
					Assert.Equal(Sorted(A0v2, A1v1, B0v1), Keys(versions));
					Assert.All(versions.Items.Cast<ListViewItem>(), i => Assert.Equal(Msg("VerInfoTypeOfNewestStr"), Kind(i)));
					Ui.Click(form, "onlyNewestTSButton_Click");
					Assert.Equal(Sorted(A0v1, A0v2, A0imp, A1v1, B0v1), Keys(versions));
					Assert.False(Ui.Get<ToolStripMenuItem>(form, "curCToolStripMenuItem").Checked);
					Ui.Click(form, "curCToolStripMenuItem_Click");
					Assert.Equal(Sorted(A0v2, A1v1, B0v1), Keys(versions));
				});
			}
		}

		[Fact]
		public void ASearchNodeSelectedAtStartListsAllItsVersionsWhateverNewestOnlySays()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				UserDataSetting u = sb.NewUserdata();
				u.IsShownOnlyNewest = false;
				u.SelectedNode = "searchNode";
				u.SearchOption.DoSearch = true;
				u.SearchOption.EnableTagSearch = true;
				sb.Run(form => Assert.Equal(Sorted(A0v2, A0imp, A1v1), Keys(List(form))), u);
			}
		}

		[Fact]
		public void ViewModeChangesBothListsAndASecondClickOnAColumnReversesTheOrderWithSizeByBytes()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView versions = List(form), stick = List(form, "pspListView");
					// One command sets the view of both the version list and the stick list, and
					// the version menu's checks follow the last command.
					Ui.Click(form, "tileViewMSMenuItem_Click");
					Assert.Equal(new[] { View.Tile, View.Tile }, new[] { versions.View, stick.View });
					Ui.Click(form, "thumbPspMenuItem_Click");
					Assert.Equal(new[] { View.LargeIcon, View.LargeIcon }, new[] { versions.View, stick.View });
					Assert.True(Ui.Get<ToolStripMenuItem>(form, "thumbViewVerMenuItem").Checked);
					Assert.False(Ui.Get<ToolStripMenuItem>(form, "tileViewVerMenuItem").Checked);

					// Reads the version list in display order as keys, so this check is
					// order-sensitive.
					Func<string[]> order = () => versions.Items.Cast<ListViewItem>().Select(i => Key((SaveData)i.Tag)).ToArray();
					// With the default newest-only view, the first click on column 3 gives A0v2,
					// A1v1, B0v1, and a second click reverses it.
					Ui.Call(form, "listView_ColumnClick", versions, new ColumnClickEventArgs(3));
					Assert.Equal(new[] { A0v2, A1v1, B0v1 }, order());
					Ui.Call(form, "listView_ColumnClick", versions, new ColumnClickEventArgs(3));
					Assert.Equal(new[] { B0v1, A1v1, A0v2 }, order());
					// The size command puts A1v1 last, and a click on column 2 then puts it first,
					// so the click reverses the sort the menu had set on that column.
					Ui.Click(form, "sortSizeVerMenuItem_Click");
					Assert.Equal(A1v1, order().Last());
					Ui.Call(form, "listView_ColumnClick", versions, new ColumnClickEventArgs(2));
					Assert.Equal(A1v1, order().First());
				});
			}
		}

	}
}
