/*
 * End-to-end tests that drive the bank's main window through its own event handlers, then check
 * the window's lists and tree, the data behind them and the folders under the sandbox's data root.
 * Each test builds a Sandbox, seeds save folders and, where needed, user settings, and passes a
 * callback to Run, which hands it the live form. A test that calls Run twice checks what the next
 * start does with the files the first run left. Ui.Answer and Ui.Dialog answer message boxes and
 * dialogs, and the texts they return are the messages shown, so an empty result means no message
 * box appeared.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PSP_SAVEDATA_BANK.Tests.Sandbox;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class BankTests
	{
		[Fact]
		public void BackupCopiesNewVersionsAndASecondBackupFindsNothingNew()
		{
			using (Sandbox sb = new Sandbox())
			{
				string dir = sb.AddSave(sb.SaveDir, "ULJM05000DATA00", "Game A", new DateTime(2024, 1, 2, 3, 4, 5));
				// A write time with a fraction of a second, as files written here have.
				File.SetLastWriteTime(Path.Combine(dir, "PARAM.SFO"), new DateTime(2024, 1, 2, 3, 4, 5, 250));
				sb.Run(form =>
				{
					sb.SelectStick(form);
					Assert.Single(Ui.Get<ListView>(form, "pspListView").Items);
					Assert.Empty(sb.Backup(form));
					// The backup folder is named from the write time to the second, so 2024-01-02
					// 03:04:05 gives 20240102030405 and the 250 ms fraction does not appear in it.
					Assert.True(Directory.Exists(Path.Combine(sb.DataRoot, "backup", "ULJM05000DATA00", "20240102030405")));
					TreeView tree = Ui.Get<TreeView>(form, "treeView");
					Assert.Single(tree.Nodes["backupNode"].Nodes["allBackupNode"].Nodes);
					// After a backup the tree selects the new backup's node, whose label ends in
					// its version count, here (1).
					Assert.EndsWith("(1)", tree.SelectedNode.Text);
					Assert.Single(Ui.Get<ListView>(form, "listView").Items);

					// The fraction dropped from the folder name must not make the unchanged save
					// look new, so a second backup shows only the no-new-save message.
					Assert.Equal(new[] { Utils.MsgRM.GetString("NewSdNotFoundMsg") }, sb.Backup(form));
				});
			}
		}

		[Fact]
		public void BackupSkipsSavesOnTheExclusionListAndOverTheSizeLimit()
		{
			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = sb.NewUserdata();
				// One save is excluded by exact name and one is padded past the size limit of 1,
				// so of three saves only DATA02 reaches the backup folder, and the backup counts
				// one version.
				u.ExceptedSaveData.Add(new ExceptedSaveDataName(A0, MatchPattern.FullMatch));
				u.LimitSize = 1;
				sb.AddSave(sb.SaveDir, A0, "Game A", Jan1);
				sb.AddSave(sb.SaveDir, A1, "Game A", Jan2, extraBytes: 1024 * 1024);
				sb.AddSave(sb.SaveDir, "ULJM05000DATA02", "Game A", Jan3);
				sb.Run(form =>
				{
					Assert.Empty(sb.Backup(form));
					Assert.Equal(new[] { "ULJM05000DATA02" },
						Directory.GetDirectories(Path.Combine(sb.DataRoot, "backup")).Select(Path.GetFileName).ToArray());
					Assert.EndsWith("(1)", Tree(form).SelectedNode.Text);
				}, u);
			}
		}

		[Fact]
		public void ImportMakesAnImportNodeTakesExcludedNamesTooAndItsNewerVersionDoesNotBecomeCurrent()
		{
			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = sb.NewUserdata();
				u.ExceptedSaveData.Add(new ExceptedSaveDataName(A1, MatchPattern.FullMatch));
				sb.AddSave(sb.SaveDir, A0, "Game A", Jan1);
				sb.AddSave(sb.ImportDir, A0, "Game A", Feb1);
				// A1 is on the exclusion list and exists only in the import folder; the import
				// still takes it, so two versions are imported.
				sb.AddSave(sb.ImportDir, A1, "Game A", Jan2);
				sb.Run(form =>
				{
					sb.Backup(form);
					Import(form, sb.ImportDir);
					// The import node's label ends in its version count, so both imported saves
					// give (2).
					Assert.Equal("(2)", Node(form, "importNode", "allImportNode").FirstNode.Text.Split(' ').Last());
					Assert.Single(Node(form, "importNode", "recentImportNode").Nodes);
					string[] imports = { Key(A0, Feb1, false), Key(A1, Jan2, false) };
					Assert.All(imports, k => Assert.True(Directory.Exists(sb.Folder(k))));
					Assert.Equal(Sorted(imports), Keys(List(form)));
					Assert.All(List(form).Items.Cast<ListViewItem>(), i => Assert.Equal(Msg("VerInfoTypeOfImportStr"), Kind(i)));
					SaveDataManager sdm = Sdm(form);
					// The imported Feb1 version is newer than the backed-up Jan1 one, yet A0's
					// current version stays the backed-up one.
					Assert.Equal(Version(form, Key(A0, Jan1)).VerID, sdm.GetSaveDataInfoByFolderName(A0).CurVerID);
					// A save known only through an import has no current version, which reads as
					// -1.
					Assert.Equal(-1, sdm.GetSaveDataInfoByFolderName(A1).CurVerID);
				}, u);
			}
		}

		[Fact]
		public void CopyToTheStickRestoreAndExportPutTheChosenVersionsUnderTheTargetAsTheirFolderNames()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					sb.SelectStick(form);
					ListView versions = List(form), stick = List(form, "pspListView");
					// All versions are listed so the older A0v1 can be chosen.
					Ui.Click(form, "allAToolStripMenuItem_Click");
					Select(versions, Item(versions, A0v1));
					// Copying over a save already on the stick asks one confirmation, which names
					// the game.
					Assert.Equal(new[] { string.Format(Msg("OneSdOverWriteConfirmMsg"), "Game A") },
						Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "toPspVerMenuItem_Click")));
					// The stick now holds a version older than the bank's current one, so it is
					// listed as old.
					Assert.Equal(Msg("VerInfoTypeOfOldStr"), Kind(Item(stick, A0v1)));

					Directory.Delete(Path.Combine(sb.SaveDir, A1), true);
					Directory.Delete(Path.Combine(sb.SaveDir, B0), true);
					Ui.Click(form, "curCToolStripMenuItem_Click");
					// With two saves removed from the stick, restoring the current versions shows
					// two messages, each answered Yes, and every save on the stick is then the
					// newest version.
					Assert.Equal(2, Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "restoreTSButton_Click")).Count);
					Assert.Equal(Sorted(A0v2, A1v1, B0v1), Keys(stick));
					Assert.All(stick.Items.Cast<ListViewItem>(), i => Assert.Equal(Msg("VerInfoTypeOfNewestStr"), Kind(i)));

					string export = Path.Combine(sb.Root, "export");
					Directory.CreateDirectory(export);
					// CopySaveDataToFolder takes the versions and a target path ending in a
					// separator and returns whether all of them copied; each lands in a folder
					// named after its save.
					Assert.True((bool)Ui.Call(form, "CopySaveDataToFolder",
						new[] { Version(form, A0imp), Version(form, B0v1) }, export + Path.DirectorySeparatorChar));
					Assert.Equal(new[] { A0, B0 }, Directory.GetDirectories(export).Select(Path.GetFileName).OrderBy(n => n));
					Assert.Equal(Recent, File.GetLastWriteTime(Path.Combine(export, A0, "PARAM.SFO")));

					// A version whose bank folder was removed by hand fails to copy, and says so.
					Directory.Delete(sb.Folder(A1v1), true);
					Assert.Equal(new[] { Msg("OneSdCopyErrorMsg") }, Ui.Answer(DialogResult.OK, () => Assert.False((bool)Ui.Call(form,
						"CopySaveDataToFolder", new[] { Version(form, A1v1) }, export + Path.DirectorySeparatorChar))));
				});
			}
		}

		[Fact]
		public void DeletingAVersionRemovesItsFolderMovesCurrentToTheNextNewestAndDropsAnEmptySaveAndGame()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView versions = List(form);
					Ui.Click(form, "curCToolStripMenuItem_Click");
					Select(versions, Item(versions, A0v2));
					// Deleting a version asks one confirmation, removes its bank folder and moves
					// the save's current version back to A0v1.
					Assert.Single(Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delVerMenuItem_Click")));
					Assert.False(Directory.Exists(sb.Folder(A0v2)));
					Assert.Equal(Version(form, A0v1).VerID, Sdm(form).GetSaveDataInfoByFolderName(A0).CurVerID);
					// With newest versions only, the save's next version takes the deleted one's place.
					Assert.Equal(Sorted(A0v1, A1v1, B0v1), Keys(versions));

					// B0v1 is its save's only version, so deleting it removes the save's backup
					// folder, the save record and the game ULUS10000, leaving two games and a tag
					// count of (1).
					Select(versions, Item(versions, B0v1));
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delVerMenuItem_Click"));
					Assert.False(Directory.Exists(Path.Combine(sb.DataRoot, "backup", B0)));
					Assert.Null(Sdm(form).GetSaveDataInfoByFolderName(B0));
					Assert.Null(Sdm(form).GetGameInfoByGameID("ULUS10000"));
					Assert.Equal(2, List(form, "gameListView").Items.Count);
					Assert.Equal("(1)", Node(form, "tagNode", "Tag").Text.Split(' ').Last());
				});
			}
		}

		[Fact]
		public void DeletingOtherVersionsKeepsTheChosenOneAndDeletingOlderVersionsKeepsTheCurrentOne()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					ListView versions = List(form);
					Ui.Click(form, "allAToolStripMenuItem_Click");
					Select(versions, Item(versions, A0v1));
					// Delete-others keeps only the chosen A0v1 among A0's versions, removing A0v2
					// and the import, and makes A0v1 current.
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delOtherVerMenuItem_Click"));
					Assert.Equal(Sorted(A0v1, A1v1, B0v1), Keys(versions));
					Assert.False(Directory.Exists(sb.Folder(A0v2)) || Directory.Exists(sb.Folder(A0imp)));
					Assert.Equal(Version(form, A0v1).VerID, Sdm(form).GetSaveDataInfoByFolderName(A0).CurVerID);

					DateTime mar1 = new DateTime(2024, 3, 1, 10, 0, 0);
					// A newer stick save is backed up so that A0 has a version newer than A0v1.
					sb.AddSave(sb.SaveDir, A0, "Game A", mar1);
					sb.Backup(form);
					Tree(form).SelectedNode = Node(form, "allNode");
					Select(versions, Item(versions, A0v1));
					// Delete-older, started from A0v1 with all versions listed, removes A0v1 and
					// keeps the March version, which is current.
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delOldVerMenuItem_Click"));
					Assert.Equal(Sorted(Key(A0, mar1), A1v1, B0v1), Keys(versions));
					Assert.False(Directory.Exists(sb.Folder(A0v1)));
				});
			}
		}

		[Fact]
		public void BackupsAreRenamedEditedAndDeletedAndTheRecentListIsRefilled()
		{
			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = sb.NewUserdata();
				// With RecentNum at 1 the recent backups node holds a single backup.
				u.RecentNum = 1;
				sb.MakeBank(u);
				sb.Run(form =>
				{
					TreeNode node = Node(form, "backupNode", "allBackupNode").FirstNode, recent = Node(form, "backupNode", "recentBackupNode");
					int id = ((BackupInfo)node.Tag).BkID;
					// Renaming goes through the label-edit handler, and the recent node's copy
					// takes the new name with its count (3).
					Ui.Call(form, "treeView_AfterLabelEdit", Tree(form), new NodeLabelEditEventArgs(node, "Renamed"));
					Assert.Equal(new[] { "Renamed (3)" }, recent.Nodes.Cast<TreeNode>().Select(n => n.Text));

					// The backup context menu acts on the node stored in its Tag, so the Tag is
					// set before its items are clicked.
					Ui.Get<ContextMenuStrip>(form, "cMenuForBkNode").Tag = node;
					Ui.Dialog<BkPropertiesForm>(() => Ui.Click(form, "pBkTSMenuItem_Click"), d =>
					{
						Assert.Equal("3", Ui.Get<TextBox>(d, "verCountTextBox").Text);
						Ui.Get<TextBox>(d, "titleTextBox").Text = "Titled";
						Ui.Get<TextBox>(d, "memoTextBox").Text = "a memo";
						Ui.Click(d, "okButton_Click");
					});
					Assert.Equal(new[] { "Titled (3)", "a memo" }, new[] { node.Text, node.ToolTipText });

					// Deleting the backup asks once, drops its node, record and version links,
					// refills the recent list with the remaining first backup, and leaves the
					// version folders in place.
					Assert.Single(Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delBkTSMenuItem_Click")));
					Assert.Null(Node(form, "backupNode", "allBackupNode").Nodes[id.ToString()]);
					Assert.Equal(new[] { Node(form, "backupNode", "allBackupNode").FirstNode.Name }, recent.Nodes.Cast<TreeNode>().Select(n => n.Name));
					Assert.DoesNotContain(id, Sdm(form).GetAllBackupInfo().Cast<BackupInfo>().Select(b => b.BkID));
					Assert.Equal(0, Sdm(form).GetCountInBkDataInfo(id));
					Assert.True(Directory.Exists(sb.Folder(A0v2)));
				}, u);
			}
		}

		[Fact]
		public void DeletingAnImportRefillsTheRecentImports()
		{
			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = sb.NewUserdata();
				u.RecentNum = 1;
				sb.AddSave(Path.Combine(sb.Root, "first"), A0, "Game A", Jan1);
				sb.AddSave(Path.Combine(sb.Root, "second"), A1, "Game A", Jan2);
				sb.Run(form =>
				{
					int first = Import(form, Path.Combine(sb.Root, "first")).BkID;
					Import(form, Path.Combine(sb.Root, "second"));
					// The first node under all imports is deleted, and the one recent slot is
					// refilled with the first import.
					Ui.Get<ContextMenuStrip>(form, "cMenuForBkNode").Tag = Node(form, "importNode", "allImportNode").FirstNode;
					Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "delBkTSMenuItem_Click"));
					Assert.Equal(new[] { first.ToString() }, Node(form, "importNode", "recentImportNode").Nodes.Cast<TreeNode>().Select(n => n.Name));
				}, u);
			}
		}

		[Fact]
		public void TheArrangerRemovesEmptyIdenticalAndContainedBackups()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				string[] kept = null;
				sb.Run(form =>
				{
					// Three backups are added straight into the data: one with no versions, one
					// dated 2000 holding A0v1, A1v1 and B0v1, and one holding only A1v1.
					AddBackup(Sdm(form), DateTime.Now, true);
					int copy = AddBackup(Sdm(form), new DateTime(2000, 1, 1), true, Version(form, A0v1), Version(form, A1v1), Version(form, B0v1));
					AddBackup(Sdm(form), DateTime.Now, true, Version(form, A1v1));
					// AcceptChanges commits these rows so that the second Run loads them.
					Sdm(form).AcceptChanges();
					// The first backup node and the 2000 backup are the only ones expected to
					// remain after arranging.
					kept = new[] { ((BackupInfo)Node(form, "backupNode", "allBackupNode").FirstNode.Tag).BkID.ToString(), copy.ToString() };
				});
				sb.Run(form =>
				{
					TreeNodeCollection all = Node(form, "backupNode", "allBackupNode").Nodes;
					Ui.Dialog<ArrangeBkInfoForm>(() => Ui.Click(form, "arrangeBkTSMenuItem_Click"), d =>
					{
						// This box also removes a backup whose versions are all held by another
						// backup, such as the one holding only A1v1.
						Ui.Get<CheckBox>(d, "delIncludeOtherBkInfoCheckBox").Checked = true;
						Ui.Click(d, "okButton_Click");
					});
					Assert.Equal(kept, all.Cast<TreeNode>().Select(n => n.Name).ToArray());
					Assert.Equal(kept, Sdm(form).GetAllBackupInfo().Cast<BackupInfo>().Where(b => b.FromPSP).Select(b => b.BkID.ToString()).ToArray());
				});
			}
		}

		[Fact]
		public void TheStickListShowsEachSavesKindAndExcludesAndIncludesAgain()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				UserDataSetting u = sb.NewUserdata();
				// A part match on SAVE excludes c1, and the limit of 1 excludes the padded a3.
				u.ExceptedSaveData.Add(new ExceptedSaveDataName("SAVE", MatchPattern.PartMatch));
				u.LimitSize = 1;
				string a2 = "ULJM05000DATA02", a3 = "ULJM05000DATA03", c1 = "ULES00000SAVE01";
				sb.AddSave(sb.SaveDir, A0, "Game A", Jan1);
				sb.AddSave(sb.SaveDir, a2, "Game A", Jan1);
				sb.AddSave(sb.SaveDir, a3, "Game A", Jan1, extraBytes: 1024 * 1024);
				sb.AddSave(sb.SaveDir, c1, "Game C", Jan1);
				sb.Run(form =>
				{
					sb.SelectStick(form);
					ListView stick = List(form, "pspListView");
					Func<string, string> kind = folder => Kind(Item(stick, Key(folder, folder == A1 ? Jan2 : folder == B0 ? Jan3 : Jan1)));
					Func<DialogResult, string, string[]> except = (answer, folder) =>
					{
						Select(stick, Item(stick, Key(folder, Jan1)));
						return Ui.Answer(answer, () => Ui.Click(form, "exceptPspMenuItem_Click")).ToArray();
					};
					// Each stick save is shown as older than the bank's current, the newest, only
					// on the stick, or excluded.
					Assert.Equal(new[] { "OldStr", "NewestStr", "NewestStr", "PSPStr", "ExceptedStr", "ExceptedStr" }.Select(k => Msg("VerInfoTypeOf" + k)),
						new[] { A0, A1, B0, a2, a3, c1 }.Select(kind));

					// Excluding a2 shows no message and greys its row; the same command again
					// includes it, and the list keeps only its SAVE entry.
					Assert.Empty(except(DialogResult.OK, a2));
					Assert.Equal(Msg("VerInfoTypeOfExceptedStr"), kind(a2));
					Assert.Equal(System.Drawing.Color.Gray, Item(stick, Key(a2, Jan1)).ForeColor);
					Assert.Empty(except(DialogResult.OK, a2));
					Assert.Equal(Msg("VerInfoTypeOfPSPStr"), kind(a2));
					Assert.Single(u.ExceptedSaveData);

					// A save excluded by a pattern or by size cannot be toggled; the program
					// explains why, and c1 stays excluded.
					Assert.Equal(new[] { string.Format(Msg("HitExceptedSdForPartMatchingInfoMsgFormat"), "SAVE") }, except(DialogResult.OK, c1));
					Assert.Equal(new[] { Msg("OverLimitSizeInfoMsg") }, except(DialogResult.OK, a3));
					Assert.Equal(Msg("VerInfoTypeOfExceptedStr"), kind(c1));
				}, u);
			}
		}

		[Fact]
		public void AcceptedChangesNotYetWrittenAreReplayedOnTheNextStart()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.AddSave(sb.SaveDir, B0, "Game B", Feb1);
				sb.Run(form =>
				{
					Crash(form);
					// After Crash, each accepted change below (backup, rename, game edit) is left
					// as a diff_data_ file in the startup folder, three in all.
					sb.Backup(form);
					Ui.Call(form, "treeView_AfterLabelEdit", Tree(form), new NodeLabelEditEventArgs(Tree(form).SelectedNode, "Renamed"));
					ListView games = List(form, "gameListView");
					Select(games, games.Items[1]);
					Ui.Dialog<GamePropertiesForm>(() => Ui.Click(form, "pGameTSMenuItem_Click"), d =>
					{
						Ui.Get<ListView>(d, "cgListView").Items[0].Checked = false;
						Ui.Click(d, "okButton_Click");
					});
				});
				Assert.Equal(3, Directory.GetFiles(Application.StartupPath, "diff_data_*").Length);
				sb.Run(form =>
				{
					// The next start reports the pending diffs, replays all three changes and
					// deletes the files.
					Assert.Equal(new[] { Msg("ExistDiffGramMsg") }, sb.StartTexts);
					Assert.Equal("Renamed (3)", Node(form, "backupNode", "allBackupNode").FirstNode.Text);
					Assert.Equal(2, Sdm(form).GetCountUnsetCg());
					Assert.Equal(Version(form, Key(B0, Feb1)).VerID, Sdm(form).GetSaveDataInfoByFolderName(B0).CurVerID);
					Assert.Empty(Directory.GetFiles(Application.StartupPath, "diff_data_*"));
				});
			}
		}

		[Fact]
		public void ARowWhoseFolderIsGoneAndAFolderMissingFromTheDataFileAreRepairedAtStart()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				// B0's backup folder is deleted while its rows remain, and a March save of A0 is
				// moved into A0's backup folder under an odd name.
				Directory.Delete(Path.Combine(sb.DataRoot, "backup", B0), true);
				string stray = Path.Combine(sb.DataRoot, "backup", A0, "stray"), mar1 = Key(A0, new DateTime(2024, 3, 1, 10, 0, 0));
				Directory.Move(sb.AddSave(sb.Root, A0, "Game A", new DateTime(2024, 3, 1, 10, 0, 0)), stray);
				sb.Run(form =>
				{
					// Start reports the mismatch, drops B0's rows and its game, and files the odd
					// folder under its proper version folder.
					Assert.Equal(new[] { Msg("ExistDiffDBMsg") }, sb.StartTexts);
					Assert.Null(Sdm(form).GetGameInfoByGameID("ULUS10000"));
					Assert.False(Directory.Exists(stray));
					Assert.True(Directory.Exists(sb.Folder(mar1)));
					Assert.Equal(Sorted(mar1, A1v1), Keys(List(form)));
				});
				// A second start finds nothing left to repair and shows no message.
				sb.Run(form => Assert.Empty(sb.StartTexts));
			}
		}

		[Fact]
		public void AMisplacedFolderOfANewSaveIsRepairedAtStart()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				// The folder of a save the data file has never held, left directly under backup,
				// is filed under its version folder at start.
				Directory.Move(sb.AddSave(sb.Root, "ULJM05000DATA09", "Game A", Feb1), Path.Combine(sb.DataRoot, "backup", "stray"));
				sb.Run(form => Assert.True(Directory.Exists(sb.Folder(Key("ULJM05000DATA09", Feb1)))));
				sb.Run(form => Assert.Empty(sb.StartTexts));
			}
		}
	}
}
