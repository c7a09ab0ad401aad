/*
 * Exercises the main form's editing commands and its property and setting dialogs: memos and tag
 * links, categories and tags, their order, deletion of games and saves, exclusion entries and
 * moving the data root. Handlers are called by name through Ui.Click and Ui.Call rather than
 * through real input. Menu handlers get their target from the context menu's Tag, so the tests set
 * that Tag before clicking. Ui.Dialog and Ui.Answer return the texts of message boxes shown during
 * the call, and the tests compare them with strings from Msg. Drop and Add imitate a drag onto a
 * tree node and a new named node.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PSP_SAVEDATA_BANK.Tests.Sandbox;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class EditTests
	{
		/// <summary>Drops the data on the node as a drag from the lists does.</summary>
		private static void Drop(MainForm form, TreeNode node, object data)
		{
			// DragEventArgs carries screen coordinates, so the node's centre is converted from
			// tree client coordinates; a node at (10, 20) sized 80 by 16 is dropped at client
			// point (50, 28).
			System.Drawing.Point p = Tree(form).PointToScreen(new System.Drawing.Point(
				node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2));
			Ui.Call(form, "treeView_DragDrop", Tree(form), new DragEventArgs(new DataObject(data), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
		}

		/// <summary>Adds a category or tag with the context menu and names it as a label edit does.</summary>
		private static TreeNode Add(MainForm form, string root, string name)
		{
			// Categories use the "Cg" infix and tags "Tag", which gives names such as
			// cMenuForCgNode and addCgTSMenuItem_Click.
			string menu = root == "categoryNode" ? "Cg" : "Tag";
			Ui.Get<ContextMenuStrip>(form, "cMenuFor" + menu + "Node").Tag = Node(form, root);
			Ui.Click(form, "add" + menu + "TSMenuItem_Click");
			// The new node is taken as the root's last child, so this helper expects additions to
			// append at the end.
			TreeNode node = Node(form, root).LastNode;
			// Raising AfterLabelEdit with the new label names the node as if the user had typed
			// it.
			Ui.Call(form, "treeView_AfterLabelEdit", Tree(form), new NodeLabelEditEventArgs(node, name));
			return node;
		}

		[Fact]
		public void VersionPropertiesSaveTheMemoAndACheckedTagLinksAndAClearedOneUnlinks()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView versions = List(form);
					// Without this click A0v1, which is not A0's newest version, is absent from
					// the version list and could not be selected.
					Ui.Click(form, "allAToolStripMenuItem_Click");
					Select(versions, Item(versions, A0v1));
					Ui.Dialog<VerPropertiesForm>(() => Ui.Click(form, "pVerMenuItem_Click"), d =>
					{
						ListViewItem[] tags = Ui.Get<ListView>(d, "tagListView").Items.Cast<ListViewItem>().ToArray();
						// The dialog lists Tag and then Tag2, with only Tag checked, which matches
						// A0v1's links before the edit.
						Assert.Equal(new[] { true, false }, tags.Select(i => i.Checked));
						tags[0].Checked = false;
						tags[1].Checked = true;
						Ui.Get<TextBox>(d, "memoTextBox").Text = "edited";
						Ui.Click(d, "okButton_Click");
					});
					VersionInfo v = Version(form, A0v1);
					Assert.Equal("edited", v.Memo);
					Assert.EndsWith("edited", Item(versions, A0v1).ToolTipText);
					Assert.False(Sdm(form).ExistInTagDataInfo(((TagInfo)Node(form, "tagNode", "Tag").Tag).TagID, v.VerID));
					Assert.True(Sdm(form).ExistInTagDataInfo(((TagInfo)Node(form, "tagNode", "Tag2").Tag).TagID, v.VerID));
					// The counts follow the relinking: Tag goes from two versions to one, and Tag2
					// from none to one.
					Assert.Equal(new[] { "Tag (1)", "Tag2 (1)" }, Texts(Node(form, "tagNode")));
				});
			}
		}

		/// <summary>Opens the node's menu as the tree does on a right click over it: the pointer on
		/// the node, then ContextMenuStrip.Show(treeView, point); returns the menu, closed again.</summary>
		private static ContextMenuStrip RightClick(MainForm form, TreeNode node)
		{
			// The centre of the node in tree client coordinates; the pointer is moved there before
			// Show, so the menu can find the node under the pointer.
			System.Drawing.Point p = new System.Drawing.Point(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
			Cursor.Position = Tree(form).PointToScreen(p);
			node.ContextMenuStrip.Show(Tree(form), p);
			// Closing straight away leaves the menu shut for the next call, while its Tag keeps
			// the node it took.
			node.ContextMenuStrip.Close();
			return node.ContextMenuStrip;
		}

		[Fact]
		public void EachTreeMenuTakesTheNodeUnderThePointerAndShowsItsCommands()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					TreeNode bk = Node(form, "backupNode", "allBackupNode").FirstNode;
					Assert.Same(bk, RightClick(form, bk).Tag);
					foreach (TreeNode node in new[] { Node(form, "categoryNode"), Node(form, "categoryNode", "Cat"), Node(form, "tagNode"), Node(form, "tagNode", "Tag") })
					{
						Assert.Same(node, RightClick(form, node).Tag);
						// The category root uses the Cg menu, and the tag root and tag nodes use
						// the Tag menu. Roots have a null Tag, so their delete item must not be
						// available.
						string menu = node.Tag is TagInfo || node.Name == "tagNode" ? "Tag" : "Cg";
						Assert.Equal(node.Tag != null, Ui.Get<ToolStripMenuItem>(form, "del" + menu + "TSMenuItem").Available);
					}
					// Of two tags, the first can move down but not up.
					Assert.Equal(new[] { false, true }, new[] { "up", "down" }.Select(n => Ui.Get<ToolStripMenuItem>(form, n + "TagTSMenuItem").Enabled));
				});
			}
		}

		[Fact]
		public void CategoriesAreAddedRenamedGivenAGameByDropUnlinkedAndDeleted()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					TreeNode rpg = Add(form, "categoryNode", "RPG");
					Assert.Contains("RPG", Sdm(form).GetAllCategoryInfo().Cast<CategoryInfo>().Select(c => c.Category));
					ListView games = List(form, "gameListView");
					// The dropped object is the game list item's Tag, as a drag from the game list
					// carries it.
					Drop(form, rpg, games.Items.Cast<ListViewItem>().Single(i => i.Text == "Game B").Tag);
					// Game B moves out of the unset node, whose text uses CgNodeName, so its count
					// goes to 0 while RPG gets 1.
					Assert.Equal(new[] { Msg("CgNodeName") + " (0)", "Cat (1)", "RPG (1)" }, Texts(Node(form, "categoryNode")));
					Tree(form).SelectedNode = rpg;
					Assert.Equal(new[] { "Game B" }, Texts(games));

					// With RPG selected, the game list holds only Game B, and index 1 selects it.
					Select(games, games.Items[1]);
					Ui.Dialog<GamePropertiesForm>(() => Ui.Click(form, "pGameTSMenuItem_Click"), d =>
					{
						Ui.Get<ListView>(d, "cgListView").Items.Cast<ListViewItem>().Single(i => i.Text == "RPG").Checked = false;
						Ui.Click(d, "okButton_Click");
					});
					// Unchecking RPG in the game's dialog unlinks the game, so RPG's count drops
					// to 0 and its game list empties.
					Assert.Equal("RPG (0)", rpg.Text);
					Assert.Empty(Texts(games));

					Ui.Get<ContextMenuStrip>(form, "cMenuForCgNode").Tag = rpg;
					// Yes confirms the deletion, and exactly one message box is expected.
					Assert.Single(Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delCgTSMenuItem_Click")));
					Assert.Equal(new[] { "Cat" }, Sdm(form).GetAllCategoryInfo().Cast<CategoryInfo>().Select(c => c.Category));
					// Only the unset node and Cat remain under the category root.
					Assert.Equal(2, Node(form, "categoryNode").Nodes.Count);
				});
			}
		}

		[Fact]
		public void DeletingACategoryCountsItsGamesAsUnset()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					Ui.Get<ContextMenuStrip>(form, "cMenuForCgNode").Tag = Node(form, "categoryNode", "Cat");
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delCgTSMenuItem_Click"));
					// Cat held Game A, so after its deletion the unset node counts Game A together
					// with Game B, giving 2.
					Assert.Equal(Msg("CgNodeName") + " (2)", Node(form, "categoryNode", "unsetCategoryNode").Text);
				});
			}
		}

		[Fact]
		public void TagsAreAddedRenamedGivenVersionsByDropAndDeleted()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					TreeNode best = Add(form, "tagNode", "Best");
					Drop(form, best, new[] { Version(form, A0v2), Version(form, A1v1) });
					// The two drops share A1v1, yet the count is 3, not 4: linking a version
					// already in the tag adds nothing.
					Drop(form, best, new[] { Version(form, A1v1), Version(form, B0v1) });
					Assert.Equal("Best (3)", best.Text);
					Tree(form).SelectedNode = best;
					Assert.Equal(Sorted(A0v2, A1v1, B0v1), Keys(List(form)));

					int id = ((TagInfo)best.Tag).TagID;
					Ui.Get<ContextMenuStrip>(form, "cMenuForTagNode").Tag = best;
					Assert.Single(Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delTagTSMenuItem_Click")));
					Assert.Equal(new[] { "Tag", "Tag2" }, Sdm(form).GetAllTagInfo().Cast<TagInfo>().Select(t => t.TagName));
					// Deleting the tag also removes its links, so none are left for its id.
					Assert.Equal(0, Sdm(form).GetCountInTagDataInfo(id));
					Assert.Equal(2, Node(form, "tagNode").Nodes.Count);
				});
			}
		}

		[Fact]
		public void TheOrderOfCategoriesAndTagsSurvivesARestart()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					// The new node becomes the menu's target, and top moves it first among the
					// categories, after the unset node.
					Ui.Get<ContextMenuStrip>(form, "cMenuForCgNode").Tag = Add(form, "categoryNode", "Cat2");
					Ui.Click(form, "topCgTSMenuItem_Click");
					Ui.Get<ContextMenuStrip>(form, "cMenuForTagNode").Tag = Node(form, "tagNode", "Tag2");
					Ui.Click(form, "upTagTSMenuItem_Click");
				});
				// A second Run starts the form again, so these checks read what the first run
				// saved.
				sb.Run(form =>
				{
					// The unset node has no CategoryInfo and is identified by its Name instead.
					Assert.Equal(new[] { "unsetCategoryNode", "Cat2", "Cat" }, Node(form, "categoryNode").Nodes.Cast<TreeNode>()
						.Select(n => n.Tag is CategoryInfo ? ((CategoryInfo)n.Tag).Category : n.Name));
					// Tag2 now comes before Tag, and each still shows its own count.
					Assert.Equal(new[] { "Tag2 (0)", "Tag (2)" }, Texts(Node(form, "tagNode")));
				});
			}
		}

		[Fact]
		public void GameAndSavePropertiesSaveTitleAndMemoAndAnEmptyGameTitleIsRefused()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView games = List(form, "gameListView"), saves = List(form, "sdListView");
					// Index 1 is Game A, whose game ID is ULJM05000.
					Select(games, games.Items[1]);
					// Only one message is expected in total: the empty-title error from the first
					// OK.
					Assert.Equal(new[] { Msg("GameTitleEmptyErrorMsg") }, Ui.Dialog<GamePropertiesForm>(() => Ui.Click(form, "pGameTSMenuItem_Click"), d =>
					{
						Assert.Equal("ULJM05000", Ui.Get<TextBox>(d, "gameIDTextBox").Text);
						Ui.Get<TextBox>(d, "titleTextBox").Text = string.Empty;
						Ui.Click(d, "okButton_Click");
						// None means the refused OK kept the dialog open, so the second OK can
						// follow on the same dialog.
						Assert.Equal(DialogResult.None, d.DialogResult);
						Ui.Get<TextBox>(d, "titleTextBox").Text = "Game Alpha";
						Ui.Get<TextBox>(d, "memoTextBox").Text = "game memo";
						Ui.Click(d, "okButton_Click");
					}));
					Assert.Equal(new[] { "Game Alpha", "Game B" }, Texts(games));
					Assert.Equal("game memo", games.Items[1].ToolTipText);
					// The version list shows the game title, so the rename reaches A0v2's row too.
					Assert.Equal("Game Alpha", Item(List(form), A0v2).Text);

					// Index 2 of the save list is A1, which has a single version.
					Select(saves, saves.Items[2]);
					Ui.Dialog<SdPropertiesForm>(() => Ui.Click(form, "pSdTSMenuItem_Click"), d =>
					{
						Assert.Equal("1", Ui.Get<TextBox>(d, "verCountTextBox").Text);
						Ui.Get<TextBox>(d, "memoTextBox").Text = "save memo";
						Ui.Click(d, "okButton_Click");
					});
					Assert.Equal("save memo", Sdm(form).GetSaveDataInfoByFolderName(A1).Memo);
					Assert.Equal("save memo", saves.Items[2].ToolTipText);
				});
			}
		}

		[Fact]
		public void DeletingAGameOrASaveRemovesItsVersionsAndFoldersAndASaveLeftAloneTakesItsGame()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView games = List(form, "gameListView"), saves = List(form, "sdListView");
					// Index 2 is Game B, whose only version is B0v1.
					Select(games, games.Items[2]);
					Assert.Single(Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delGameTSMenuItem_Click")));
					Assert.Equal(new[] { "Game A" }, Texts(games));
					Assert.False(Directory.Exists(sb.Folder(B0v1)));

					// Index 1 is A0, so all three of its version folders must go.
					Select(saves, saves.Items[1]);
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delSdTSMenuItem_Click"));
					Assert.Equal(new[] { A1 }, Texts(saves));
					Assert.Equal(Sorted(A1v1), Keys(List(form)));
					Assert.False(Directory.Exists(sb.Folder(A0v1)) || Directory.Exists(sb.Folder(A0v2)) || Directory.Exists(sb.Folder(A0imp)));

					// After A0 is gone, index 1 is A1, Game A's last save, and deleting it removes
					// the game record too.
					Select(saves, saves.Items[1]);
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delSdTSMenuItem_Click"));
					Assert.Empty(Texts(games));
					Assert.Null(Sdm(form).GetGameInfoByGameID("ULJM05000"));
					Assert.Equal(Msg("CgNodeName") + " (0)", Node(form, "categoryNode", "unsetCategoryNode").Text);
				});
			}
		}

		[Fact]
		public void AnExclusionEntryHidesASaveFromBackupAndGreysItOnTheStickAndAnEmptyNameIsRefused()
		{
			using (Sandbox sb = new Sandbox())
			{
				// No bank is built here; three saves are placed in the stick folder only.
				sb.AddSave(sb.SaveDir, A0, "Game A", Jan1);
				sb.AddSave(sb.SaveDir, A1, "Game A", Jan2);
				sb.AddSave(sb.SaveDir, B0, "Game B", Jan3);
				sb.Run(form =>
				{
					sb.SelectStick(form);
					var texts = Ui.Dialog<SettingForm>(() => Ui.Click(form, "optionTSButton_Click"), d =>
					{
						// This first click, with the name still empty, raises the one error
						// message expected below.
						Ui.Click(d, "addExceptButton_Click");
						Ui.Get<TextBox>(d, "exceptNameTextBox").Text = A0;
						Ui.Click(d, "addExceptButton_Click");
						Ui.Get<RadioButton>(d, "partMatchRadioButton").Checked = true;
						// A part entry for "SAVE" is listed as "*SAVE*", and a full entry as the
						// bare name.
						Ui.Get<TextBox>(d, "exceptNameTextBox").Text = "SAVE";
						Ui.Click(d, "addExceptButton_Click");
						Assert.Equal(new[] { A0, "*SAVE*" }, Ui.Get<ListBox>(d, "exceptListBox").Items.Cast<string>());
						Ui.Click(d, "okButton_Click");
					});
					Assert.Equal(new[] { Msg("ExceptedSdNameEmptyErrorMsg") }, texts);
					ListView stick = List(form, "pspListView");
					// A0 is caught by its full entry and B0 by the part entry, so only A1 shows
					// the PSP kind.
					Assert.Equal(new[] { "ExceptedStr", "PSPStr", "ExceptedStr" }.Select(k => Msg("VerInfoTypeOf" + k)),
						new[] { Key(A0, Jan1), Key(A1, Jan2), Key(B0, Jan3) }.Select(k => Kind(Item(stick, k))));
					sb.Backup(form);
					// The backup takes only the save that is not excluded.
					Assert.Equal(new[] { A1 }, Directory.GetDirectories(Path.Combine(sb.DataRoot, "backup")).Select(Path.GetFileName));
				});
				// After the form closes, the config file holds both entries.
				Assert.Equal(2, ((UserDataSetting)Utils.LoadXMLConfig(ConfigFile, typeof(UserDataSetting))).ExceptedSaveData.Count);
			}
		}

		[Fact]
		public void ANewDataRootMovesTheBank()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				string root = Path.Combine(sb.Root, "moved");
				sb.Run(form =>
				{
					Ui.Dialog<SettingForm>(() => Ui.Click(form, "optionTSButton_Click"), d =>
					{
						Ui.Get<TextBox>(d, "dataRootTextBox").Text = root;
						Ui.Click(d, "okButton_Click");
					});
					Assert.Equal(root, Ui.Get<UserDataSetting>(form, "userdata").DataRoot);
					// The old data root no longer exists after the move.
					Assert.False(Directory.Exists(sb.DataRoot));
					Assert.True(Directory.Exists(Path.Combine(root, "import", A0)));
					Tree(form).SelectedNode = Node(form, "categoryNode", "Cat");
					// Selecting a node after the move must raise no message box, so Ui.Answer
					// returns nothing.
					Assert.Empty(Ui.Answer(DialogResult.OK, () => Tree(form).SelectedNode = Node(form, "allNode")));
					Assert.Equal(Sorted(A0v2, A1v1, B0v1), Keys(List(form)));
				});
				Assert.Equal(root, ((UserDataSetting)Utils.LoadXMLConfig(ConfigFile, typeof(UserDataSetting))).DataRoot);
			}
		}
	}
}
