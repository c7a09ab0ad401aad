/*
 * Handles the two list views on the main form: the bank's version list (listView) and the memory
 * stick list (pspListView), plus the menus and toolbar buttons that act on them. Commands resolve
 * each selected row's SaveData Tag to a VersionInfo through sdm, then copy it to the stick or an
 * export folder, delete it, or open its property dialog. The stick path is always the selected
 * driveSComboBox string followed by PSP\SAVEDATA\. After a bank change, sdm.AcceptChanges runs
 * first and the lists and tree nodes are rebuilt afterwards. View mode and sort order are mirrored
 * across every menu that offers them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// ＰＳＰのリストビューのバージョン情報プロパティーを表示するフォームを開く
		/// </summary>
		private void OpenVersionInfoPropertiesFormOnPspListView()
		{
			OpenVersionInfoPropertiesForm(pspListView);
		}

		/// <summary>
		/// リストビューのバージョン情報プロパティーを表示するフォームを開く
		/// </summary>
		/// <param name="lview">リストビュー</param>
		private void OpenVersionInfoPropertiesForm(ListView lview)
		{
			// Only a single selection opens the dialog; with none or several rows selected nothing
			// happens.
			if (lview.SelectedItems.Count == 1)
			{
				// Each row's Tag must hold a SaveData; any other object makes this cast throw
				// InvalidCastException.
				SaveData selectedSD = (SaveData)(lview.SelectedItems[0].Tag);
				VerPropertiesForm propForm = new VerPropertiesForm();
				propForm.Userdata = userdata;
				propForm.Sdm = sdm;
				propForm.Sd = selectedSD;
				// With no drive selected, SelectedItem is null and the cast passes null on to the
				// dialog.
				propForm.DriveStr = (string)driveSComboBox.SelectedItem;
				if (propForm.ShowDialog() == DialogResult.OK)
				{
					// Lists are rebuilt only on OK and only when the dialog reports a tag or data
					// change, so Cancel leaves both views untouched.
					if (propForm.IsUpdatedTag || propForm.IsUpdated)
					{
						RefreshTagNode();
						// The list that opened the dialog decides which view is rebuilt;
						// RefreshTagNode runs in both cases.
						if (lview == pspListView)
							ReSetPspListView();
						else
							SetGameListView();
					}
				}
				// The dialog is disposed whatever it returned, and a full garbage collection is
				// forced afterwards.
				propForm.Dispose();
				GC.Collect();
			}
		}

		/// <summary>
		/// PSPのリストビューでダブルクリックしたときに バージョン情報のプロパティを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pspListView_DoubleClick(object sender, EventArgs e)
		{
			OpenVersionInfoPropertiesFormOnPspListView();
		}

		/// <summary>
		/// PSP表示をタイル表示にする
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tilePspMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Tile);
		}

		/// <summary>
		/// PSP表示をサムネイル表示にする
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void thumbPspMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.LargeIcon);
		}

		/// <summary>
		/// PSP表示を詳細表示にする
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void detailPspMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Details);
		}

		/// <summary>
		/// PSPリストの並べ替え
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortTitlePspMenuItem_Click(object sender, EventArgs e)
		{
			SortPspListView(0);
		}

		/// <summary>
		/// PSPリストの並べ替え
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortDatePspMenuItem_Click(object sender, EventArgs e)
		{
			SortPspListView(1);
		}

		/// <summary>
		/// PSPリストの並べ替え
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortSizePspMenuItem_Click(object sender, EventArgs e)
		{
			SortPspListView(2);
		}

		/// <summary>
		/// PSPリストの並べ替え
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortInfoPspMenuItem_Click(object sender, EventArgs e)
		{
			SortPspListView(3);
		}

		/// <summary>
		/// PSPリストの並べ替え
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortDescPspMenuItem_Click(object sender, EventArgs e)
		{
			SortPspListView(4);
		}

		/// <summary>
		/// PSPリストのすべてを選択する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void allSelectPspMenuItem_Click(object sender, EventArgs e)
		{
			AllSelectItems(pspListView);
		}

		/// <summary>
		/// PSPのセーブデータフォルダを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void openFolderPspMenuItem_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when no drive is chosen. The drive string is joined with no
			// separator, so it must already end in one: "E:\" gives "E:\PSP\SAVEDATA\".
			if (driveSComboBox.SelectedIndex >= 0)
			{
				string folder = (string)driveSComboBox.SelectedItem + "PSP\\SAVEDATA\\";
				System.Diagnostics.Process.Start(folder);
			}
		}


		/// <summary>
		/// PSPにセーブデータをコピー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void fileToPSPTSButton_Click(object sender, EventArgs e)
		{
			CopySaveDataToPsp();
		}

		/// <summary>
		/// PSPにセーブデータをコピー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toPspVerMenuItem_Click(object sender, EventArgs e)
		{
			CopySaveDataToPsp();
		}

		/// <summary>
		/// リストビューで選択されているバージョン情報のセーブデータを PSPにコピーするメソッド
		/// </summary>
		private void CopySaveDataToPsp()
		{
			// Only the version list's selection is used; the stick list's selection plays no part
			// here.
			if (listView.SelectedItems.Count > 0)
			{
				CopySaveDataToPsp(GetVersionInfoes(listView.SelectedItems));
			}
		}

		/// <summary>
		/// リストビューのアイテムのうち、バンクにあるバージョン情報を返す
		/// </summary>
		/// <param name="items">リストビューのアイテム</param>
		/// <returns>バージョン情報の配列</returns>
		private VersionInfo[] GetVersionInfoes(IList items)
		{
			// One version per row, in list order, each resolved through sdm; saves that are not
			// in the bank are left out.
			ArrayList verList = new ArrayList();
			foreach (ListViewItem item in items)
			{
				VersionInfo vi = ((SaveData)item.Tag).GetVersionInfo(sdm, false);
				if (vi != null) verList.Add(vi);
			}
			// ToArray with the element type gives a typed array, so an empty or fully unresolved
			// selection yields a zero-length array, never null, and callers test Length.
			return (VersionInfo[])verList.ToArray(typeof(VersionInfo));
		}

		/// <summary>
		/// 引数のバージョン情報のセーブデータを PSPにコピーするメソッド
		/// </summary>
		/// <param name="verList">コピーするバージョン情報のリストObject</param>
		private void CopySaveDataToPsp(VersionInfo[] verList)
		{
			// The path is built the same way as in openFolderPspMenuItem_Click, and the stick list
			// is rebuilt only when the copy reports success.
			string drive = (string)driveSComboBox.SelectedItem;
			if (CopySaveDataToFolder(verList, drive + @"PSP\SAVEDATA\"))
			{
				ReSetPspListView();
			}
		}

		/// <summary>
		/// 引数のバージョン情報のセーブデータを フォルダにコピーするメソッド
		/// </summary>
		/// <param name="verList">コピーするバージョン情報のリストObject</param>
		/// <param name="destDir">コピー先フォルダ（区切り文字で終わる）</param>
		/// <returns>コピーしたかどうか</returns>
		private bool CopySaveDataToFolder(VersionInfo[] verList, string destDir)
		{
			// An empty array returns false before any progress dialog appears, so callers skip
			// their refresh.
			if (verList.Length > 0)
			{
				// Keys are source folders and values are destinations, held in key order. A second
				// version with the same source path would make Add throw ArgumentException.
				SortedList fileCopyList = new SortedList();
				foreach (VersionInfo vi in verList)
				{
					// The SaveData built from the version supplies the title, the FromPSP flag,
					// the data sub-path and the ID used for the destination name.
					SaveData sd = new SaveData(vi);
					if (System.IO.Directory.Exists(destDir + vi.SaveData.FolderName))
					{
						// Answering No skips only this save; the loop goes on with the rest.
						if (Utils.ShowFormattedConfirmMessage(
							"OneSdOverWriteConfirmMsg", sd.Title) == DialogResult.No)
						{
							continue;
						}
					}
					// Saves that came from the stick live under "backup", all others under
					// "import". For example, DataRoot "D:\bank" with FromPSP true and
					// DataPathSubStr "X" gives "D:\bank\backup\X".
					string sourceDirPath = userdata.DataRoot +
						(sd.FromPSP ? @"\backup\" : @"\import\") + sd.DataPathSubStr;
					fileCopyList.Add(sourceDirPath, destDir + sd.SaveDataIDstr);
				}
				// The copy runs in a background worker driven by the modal ProgressForm. Any
				// result other than OK is reported with the copy error message and yields false.
				BGWorkerBase sdcBGWorker =
					new SaveDataCopyBGWorker(Utils.MsgRM.GetString("OneSdCopyProgressMsg"),
					fileCopyList);
				ProgressForm pForm = new ProgressForm();
				pForm.BGWorkObj = sdcBGWorker;
				if (pForm.ShowDialog() != DialogResult.OK)
				{
					pForm.Dispose();
					Utils.ShowErrorMessageRes("OneSdCopyErrorMsg");
					return false;
				}
				pForm.Dispose();
				return true;
			}
			return false;
		}

		private void searchTSButton_Click(object sender, EventArgs e)
		{
			OpenSearchForm();
		}

		private void searchSMItem_Click(object sender, EventArgs e)
		{
			OpenSearchForm();
		}

		private void searchVerMenuItem_Click(object sender, EventArgs e)
		{
			OpenSearchForm();
		}

		/// <summary>
		/// The search node is shown in the tree only while the saved search option is on, and the
		/// version list is rebuilt whenever the search form reports a change.
		/// </summary>
		private void OpenSearchForm()
		{
			SearchForm searchForm = new SearchForm();
			searchForm.Userdata = userdata;
			searchForm.Sdm = sdm;
			if (searchForm.ShowDialog() == DialogResult.OK)
			{
				if (searchForm.IsUpdated)
				{
					if (userdata.SearchOption.DoSearch)
					{
						// The lookup is by node Name, so searchNode must carry the name
						// "searchNode" for this guard to stop it being inserted twice.
						if (treeView.Nodes["searchNode"] == null)
						{
							// Position 1 puts the search node directly after the first root node.
							treeView.Nodes.Insert(1, searchNode);
						}
						treeView.SelectedNode = searchNode;
						SetGameListView();
					}
					else
					{
						// Selection moves to the previous sibling before removal, so the tree is
						// never left selecting a detached node.
						if (treeView.SelectedNode == searchNode)
						{
							treeView.SelectedNode = searchNode.PrevNode;
						}
						treeView.Nodes.Remove(searchNode);
						SetGameListView();
					}
				}
			}
			searchForm.Dispose();
		}

		private void optionTSButton_Click(object sender, EventArgs e)
		{
			OpenSettingForm();
		}

		private void optionTSMenuItem_Click(object sender, EventArgs e)
		{
			OpenSettingForm();
		}

		private void OpenSettingForm()
		{
			//Settingフォームを開く
			SettingForm sf = new SettingForm();
			sf.Userdata = userdata;
			if (sf.ShowDialog() == DialogResult.OK)
			{
				// The settings are saved under a wait cursor. A failure is only logged, and the
				// cursor is restored on both paths before the stick list is considered.
				this.Cursor = Cursors.WaitCursor;
				try
				{
					SaveUserDataSetting();
				}
				catch (Exception oe)
				{
					this.Cursor = this.DefaultCursor;
					Utils.OutputExceptionLog(oe);
				}
				this.Cursor = this.DefaultCursor;
				// The stick list is rebuilt only when the settings form reports that
				// IsChangedExceptionSaveData is set, since that list greys out matching saves.
				if (sf.IsChangedExceptionSaveData)
				{
					ReSetPspListView();
				}
			}
			sf.Dispose();
		}

		private void optionVerMenuItem_Click(object sender, EventArgs e)
		{
			OpenSettingForm();
		}

		private void helpTSButton_Click(object sender, EventArgs e)
		{
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_README);
		}

		private void helpSMenuItem_Click(object sender, EventArgs e)
		{
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_README);
		}

		private void versionSMenuItem_Click(object sender, EventArgs e)
		{
			ShowVersionForm();
		}

		private void ShowVersionForm()
		{
			VersionForm vf = new VersionForm();
			vf.ShowDialog();
			vf.Dispose();
		}

		private void versionNITSMenuItem_Click(object sender, EventArgs e)
		{
			ShowVersionForm();
		}

		private void pspListView_DragDrop(object sender, DragEventArgs e)
		{
			// A drop is acted on only under the same conditions DragEnter uses to allow Copy: a
			// selected drive and a VersionInfo[] payload. Anything else is ignored.
			if (driveSComboBox.Items.Count > 0 && driveSComboBox.SelectedIndex >= 0)
			{
				if (e.Data.GetDataPresent(typeof(VersionInfo[])))
				{
					CopySaveDataToPsp((VersionInfo[])e.Data.GetData(typeof(VersionInfo[])));
					return;
				}
			}
			return;
		}

		private void pspListView_DragEnter(object sender, DragEventArgs e)
		{
			if (driveSComboBox.Items.Count > 0 && driveSComboBox.SelectedIndex >= 0)
			{
				if (e.Data.GetDataPresent(typeof(VersionInfo[])))
				{
					// The Copy effect is offered only when a drive is selected and the data is a
					// VersionInfo[]. Otherwise the effect is None, so the cursor shows that no
					// drop is possible.
					e.Effect = DragDropEffects.Copy;
					return;
				}
			}
			e.Effect = DragDropEffects.None;
		}

		private void threePanelVerMenuItem_Click(object sender, EventArgs e)
		{
			// Each check state is flipped on its own, so the three stay in step only if they start
			// out equal.
			threePanelTSButton.Checked = !threePanelTSButton.Checked;
			pspViewSMenuItem.Checked = !pspViewSMenuItem.Checked;
			threePanelVerMenuItem.Checked = !threePanelVerMenuItem.Checked;
		}

		private void delOldVerMenuItem_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 1)
			{
				SaveData sd = (SaveData)listView.SelectedItems[0].Tag;
				VersionInfo vi = sd.GetVersionInfo(sdm, false);
				if (vi != null)
				{
					// The version to keep is the one whose ID equals the save's CurVerID. If no
					// such version exists, an info message is shown and nothing is deleted.
					VersionInfo curVi = sdm.GetVersionInfoByVerID(vi.SaveData.CurVerID);
					if (curVi == null)
					{
						Utils.ShowFormattedInfoMessage("DelInfoMsgA",
							string.Format("{0}({1})", sd.Title, sd.SaveDataIDstr));
						return;
					}
					// The prompt shows the current version's SaveDate in the "g" (general short
					// date and time) format, not the date of the selected row.
					if (Utils.ShowFormattedConfirmMessage("DelConfirmMsgI",
							string.Format("{0}({1})", sd.Title, sd.SaveDataIDstr),
							string.Format("{0:g}", curVi.SaveDate)) == DialogResult.No)
					{
						return;
					}
					try
					{
						// Everything except curVi is deleted. Changes are committed and the views
						// rebuilt only when the call returns true; an exception is logged and
						// leaves the changes uncommitted.
						if (sdm.DeleteOtherVersionInfoes(curVi))
						{
							sdm.AcceptChanges();
							SetGameListView();
							RefreshAllNode();
						}
					}
					catch (Exception ex)
					{
						Utils.OutputExceptionLog(ex);
					}
				}
			}
		}

		private void delOtherVerMenuItem_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 1)
			{
				SaveData sd = (SaveData)listView.SelectedItems[0].Tag;
				VersionInfo vi = sd.GetVersionInfo(sdm, false);
				if (vi != null)
				{
					// Unlike delOldVerMenuItem_Click, the selected version itself is the one kept,
					// and its own date appears in the prompt.
					if (Utils.ShowFormattedConfirmMessage("DelConfirmMsgH",
						string.Format("{0}({1})", sd.Title, sd.SaveDataIDstr),
						string.Format("{0:g}", sd.SaveDate)) == DialogResult.No)
					{
						return;
					}
					try
					{
						if (sdm.DeleteOtherVersionInfoes(vi))
						{
							sdm.AcceptChanges();
							SetGameListView();
							RefreshAllNode();
						}
					}
					catch (Exception ex)
					{
						Utils.OutputExceptionLog(ex);
					}
				}
			}
		}

		/// <summary>
		/// 仕分けくん（いつの間にかBackup Arranger に改名された）
		/// </summary>
		private void ArrangeBkNode()
		{
			ArrangeBkInfoForm arrangeForm = new ArrangeBkInfoForm();
			arrangeForm.Userdata = userdata;
			arrangeForm.Sdm = sdm;
			if (arrangeForm.ShowDialog() == DialogResult.OK)
			{
				// The wait cursor covers the whole update; no try block surrounds it here.
				this.Cursor = Cursors.WaitCursor;
				TreeNode parentNode = null;
				if (arrangeForm.IsUpdated)
				{
					if (treeView.SelectedNode != null && treeView.SelectedNode.Tag != null)
					{
						// This is an exact type match, so a node whose Tag is a subclass of
						// BackupInfo is not treated as a backup.
						Type t = treeView.SelectedNode.Tag.GetType();
						if (t == typeof(BackupInfo))
						{
							BackupInfo bi = (BackupInfo)(treeView.SelectedNode.Tag);
							if (arrangeForm.BkIDList.Contains(bi.BkID))
							{
								//選択ノードが削除されるノードの場合
								parentNode = treeView.SelectedNode.Parent;
							}
						}
					}
					// Selection moves to the parent before any node is deleted, so it never points
					// at a removed backup node.
					if (parentNode != null)
					{
						treeView.SelectedNode = parentNode;
					}
					// Each backup's tree node is removed and its row marked deleted. The database
					// is updated once, by AcceptChanges after the loop.
					foreach (BackupInfo bi in arrangeForm.BkInfoList)
					{
						//TreeNode からノードを削除
						DeleteBackupNode(bi.BkID);
						//SaveDataManagerのリストから削除
						bi.Delete();
					}
					//変更をデータベースに適用
					sdm.AcceptChanges();
					//最近のバックアップノードをリセットする
					ResetRecentBackupNode();
				}
				this.Cursor = this.DefaultCursor;
			}
			arrangeForm.Dispose();
		}

		private void arrangeBkInfoTSMenuItem_Click(object sender, EventArgs e)
		{
			ArrangeBkNode();
		}

		private void arrangeBkTSMenuItem_Click(object sender, EventArgs e)
		{
			ArrangeBkNode();
		}

		private void driveReloadPSButton_Click(object sender, EventArgs e)
		{
			// The drive combo is rebuilt only when Reload returns true.
			if (pspdrives.Reload())
			{
				ReSetDriveCombo();
			}
		}

		/// <summary>
		/// PSPリストで選択したアイテムの除外リストへの登録と解除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void exceptPspMenuItem_Click(object sender, EventArgs e)
		{
			if (pspListView.SelectedItems.Count == 1)
			{
				SaveData sd = (SaveData)(pspListView.SelectedItems[0].Tag);
				ExceptedSaveDataName newExceptedSD;
				// A grey row is already excluded, so this branch adds an exclusion. The new entry
				// is a full match on the save's ID string, is added only if absent, and the stick
				// list is rebuilt either way.
				if (pspListView.SelectedItems[0].ForeColor != System.Drawing.Color.Gray)
				{
					//除外登録処理
					newExceptedSD = new ExceptedSaveDataName(sd.SaveDataIDstr, MatchPattern.FullMatch);
					if (userdata.IsExist(newExceptedSD) == false)
					{
						userdata.ExceptedSaveData.Add(newExceptedSD);
						ReSetPspListView();
					}
					else
					{
						ReSetPspListView();
					}
				}
				else
				{
					//除外解除処理（灰色の文字＝除外アイテムとマッチしたセーブデータ）
					ExceptedSaveDataName exceptedSD = userdata.GetMatchingExceptedSaveData(sd);
					if (exceptedSD == null)
					{
						if (userdata.IsMatchExceptedSaveData(sd))
						{
							//サイズオーバーの行なので除外解除の必要無し
							Utils.ShowInfoMessageRes("OverLimitSizeInfoMsg");
						}
						return;
					}
					// A partial-match entry may cover other saves too, so it is not removed from
					// here; the message shows its pattern text instead.
					if (exceptedSD.Pattern == MatchPattern.PartMatch)
					{
						Utils.ShowFormattedInfoMessage("HitExceptedSdForPartMatchingInfoMsgFormat",
							exceptedSD.Text);
						return;
					}
					//除外アイテムをリストから除外
					userdata.ExceptedSaveData.Remove(exceptedSD);
					ReSetPspListView();
				}
			}
		}

		/// <summary>
		/// PSPのリストで選択したセーブデータをメモリースティックから削除する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void delPspMenuItem_Click(object sender, EventArgs e)
		{
			// The confirmation shows how many saves are selected.
			if (pspListView.SelectedItems.Count > 0 && Utils.ShowFormattedConfirmMessage(
					"DelConfirmMsgP", pspListView.SelectedItems.Count) == DialogResult.Yes)
			{
				string psDir = (string)driveSComboBox.SelectedItem + @"PSP\SAVEDATA\";
				// The try wraps the whole loop, so the first failure stops the remaining
				// deletions. It is logged, and the stick list is still rebuilt to show what is
				// left.
				try
				{
					foreach (ListViewItem item in pspListView.SelectedItems)
					{
						// Each folder path is the stick root plus the save's ID string; the folder
						// goes to the recycle bin.
						Utils.DeleteFolderToRecycleBin(psDir + ((SaveData)item.Tag).SaveDataIDstr, false);
					}
				}
				catch (Exception ex)
				{
					Utils.OutputExceptionLog(ex);
				}
				ReSetPspListView();
			}
		}

		private void pPspMenuItem_Click(object sender, EventArgs e)
		{
			OpenVersionInfoPropertiesFormOnPspListView();
		}

		private void pspListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortPspListView(e.Column);
		}

		private void pspListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetEnabledOfListCommands();
		}

		private void pspListView_Leave(object sender, EventArgs e)
		{
			// The selection stays when the list loses focus, so the commands keep their state.
		}

		private void cMenuForPspListView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SetEnabledOfListCommands();
		}

		#region バージョンリスト操作

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			OpenVersionInfoPropertiesForm(listView);
		}

		private void pVerMenuItem_Click(object sender, EventArgs e)
		{
			OpenVersionInfoPropertiesForm(listView);
		}

		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortListView(e.Column);
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetEnabledOfListCommands();
		}

		private void listView_Leave(object sender, EventArgs e)
		{
			// The selection stays when the list loses focus, so the commands keep their state.
		}

		private void cMenuForListView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SetEnabledOfListCommands();
		}

		/// <summary>
		/// リストの選択に対して働くコマンドを、働けるときだけ有効にする
		/// </summary>
		private void SetEnabledOfListCommands()
		{
			// Selection changes and context-menu openings both route here, so commands always
			// match the current selections and drive.
			bool hasDrive = driveSComboBox.SelectedIndex >= 0;
			int count = listView.SelectedItems.Count;
			// Copying to the stick needs a drive and a selection, while export and delete need
			// only a selection.
			toPspVerMenuItem.Enabled = fileToPSPTSButton.Enabled = hasDrive && count > 0;
			expVerMenuItem.Enabled = exportTSButton.Enabled = exportTSMenuItem.Enabled = count > 0;
			delVerMenuItem.Enabled = count > 0;
			// These need exactly one row that resolves to a bank version. Testing count first
			// keeps SelectedItems[0] from being read on an empty selection.
			pVerMenuItem.Enabled = delOldVerMenuItem.Enabled = delOtherVerMenuItem.Enabled =
				count == 1 && ((SaveData)listView.SelectedItems[0].Tag).GetVersionInfo(sdm, false) != null;
			delPspMenuItem.Enabled = pspListView.SelectedItems.Count > 0;
			exceptPspMenuItem.Enabled = pPspMenuItem.Enabled = pspListView.SelectedItems.Count == 1;
			openFolderPspMenuItem.Enabled = hasDrive;
		}

		private void listView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The payload is what treeView_DragDrop (tags) and pspListView_DragDrop (stick) accept.
			VersionInfo[] verList = GetVersionInfoes(listView.SelectedItems);
			// Rows with no bank version are dropped, and if none remain no drag starts.
			if (verList.Length > 0)
			{
				listView.DoDragDrop(verList, DragDropEffects.Copy);
			}
		}

		private void allSelectVerMenuItem_Click(object sender, EventArgs e)
		{
			AllSelectItems(listView);
		}

		/// <summary>
		/// リストのすべてを選択する
		/// </summary>
		/// <param name="lview">リストビュー</param>
		private void AllSelectItems(ListView lview)
		{
			foreach (ListViewItem item in lview.Items)
			{
				item.Selected = true;
			}
		}

		/// <summary>
		/// 選択したバージョンを削除する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void delVerMenuItem_Click(object sender, EventArgs e)
		{
			// Rows with no bank version are not deleted and are not counted in the number the
			// prompt shows.
			VersionInfo[] verList = GetVersionInfoes(listView.SelectedItems);
			if (verList.Length > 0 && Utils.ShowFormattedConfirmMessage(
					"DelConfirmMsgV", verList.Length) == DialogResult.Yes)
			{
				foreach (VersionInfo vi in verList)
				{
					vi.Delete();
				}
				// Versions are all marked first and committed together, then the version list and
				// every tree node are rebuilt.
				sdm.AcceptChanges();
				SetGameListView();
				RefreshAllNode();
			}
		}

		private void restoreTSButton_Click(object sender, EventArgs e)
		{
			// Every version now listed goes back to the stick after one confirmation.
			if (listView.Items.Count > 0 && Utils.ShowFormattedConfirmMessage(
					"RestoreConfirmMsg", listView.Items.Count) == DialogResult.Yes)
			{
				// Every item in the list is copied, whether selected or not, and items with no
				// bank version are skipped.
				CopySaveDataToPsp(GetVersionInfoes(listView.Items));
			}
		}

		private void exportTSMenuItem_Click(object sender, EventArgs e)
		{
			ExportSaveData();
		}

		private void exportTSButton_Click(object sender, EventArgs e)
		{
			ExportSaveData();
		}

		private void expVerMenuItem_Click(object sender, EventArgs e)
		{
			ExportSaveData();
		}

		/// <summary>
		/// 選択したバージョンのセーブデータを 選んだフォルダにエクスポートする
		/// </summary>
		private void ExportSaveData()
		{
			// The folder dialog opens only when rows are selected. The trailing backslash is added
			// because CopySaveDataToFolder joins folder names straight onto destDir, and no view
			// is rebuilt since neither the bank nor the stick changed.
			if (listView.SelectedItems.Count > 0 && exportFolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				CopySaveDataToFolder(GetVersionInfoes(listView.SelectedItems),
					exportFolderBrowserDialog.SelectedPath + "\\");
			}
		}

		private void importTSButton_Click(object sender, EventArgs e)
		{
			ImportSaveDataFromFolder();
		}

		#endregion

		#region 表示形式と並べ替え

		private void tileViewMSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Tile);
		}

		private void thumbViewMSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.LargeIcon);
		}

		private void detailViewMSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Details);
		}

		private void tileViewSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Tile);
		}

		private void thumbViewSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.LargeIcon);
		}

		private void detailViewSMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Details);
		}

		private void tileViewVerMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Tile);
		}

		private void thumbViewVerMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.LargeIcon);
		}

		private void detailViewVerMenuItem_Click(object sender, EventArgs e)
		{
			ChangeListViewMode(View.Details);
		}

		/// <summary>
		/// 両方のリストの表示形式を変え、各メニューのチェックを合わせる
		/// </summary>
		/// <param name="view">表示形式</param>
		private void ChangeListViewMode(View view)
		{
			// Both lists always share one view mode.
			listView.View = view;
			pspListView.View = view;
			// Tile maps to 0 and LargeIcon to 1; any other view, Details included, maps to 2. Each
			// menu group below lists its items in that tile, thumbnail, detail order.
			int index = (view == View.Tile ? 0 : (view == View.LargeIcon ? 1 : 2));
			CheckOneMenuItem(index, tileViewMSMenuItem, thumbViewMSMenuItem, detailViewMSMenuItem);
			CheckOneMenuItem(index, tileViewSMenuItem, thumbViewSMenuItem, detailViewSMenuItem);
			CheckOneMenuItem(index, tileViewVerMenuItem, thumbViewVerMenuItem, detailViewVerMenuItem);
			CheckOneMenuItem(index, tilePspMenuItem, thumbPspMenuItem, detailPspMenuItem);
		}

		/// <summary>
		/// index番目のメニューだけをチェックする
		/// </summary>
		private void CheckOneMenuItem(int index, params ToolStripMenuItem[] items)
		{
			// An index outside the range unchecks every item. For example, a column click on
			// column 5 leaves all five sort items unchecked.
			for (int i = 0; i < items.Length; i++)
			{
				items[i].Checked = (i == index);
			}
		}

		private void sortTitleVerMenuItem_Click(object sender, EventArgs e)
		{
			SortListView(0);
		}

		private void sortDateVerMenuItem_Click(object sender, EventArgs e)
		{
			SortListView(1);
		}

		private void sortSizeVerMenuItem_Click(object sender, EventArgs e)
		{
			SortListView(2);
		}

		private void sortInfoVerMenuItem_Click(object sender, EventArgs e)
		{
			SortListView(3);
		}

		private void sortDescVerMenuItem_Click(object sender, EventArgs e)
		{
			SortListView(4);
		}

		/// <summary>
		/// バージョンリストの並べ替え（同じ列なら逆順、別の列なら昇順）
		/// </summary>
		/// <param name="column">列番号</param>
		private void SortListView(int column)
		{
			// The order must be computed before the column field is overwritten on the next line,
			// or every click would count as a repeat click.
			listView_sortorder = NextSortOrder(listView_sorting_column, listView_sortorder, column);
			listView_sorting_column = column;
			// Assigning a new comparer makes the ListView sort its items again straight away.
			listView.ListViewItemSorter = new ListViewItemComparer(column, listView_sortorder);
			SortMenuChangeForListView(column);
		}

		/// <summary>
		/// PSPリストの並べ替え（同じ列なら逆順、別の列なら昇順）
		/// </summary>
		/// <param name="column">列番号</param>
		private void SortPspListView(int column)
		{
			// This keeps its own column and order fields, so sorting one list never affects the
			// other's toggle.
			pspListView_sortorder = NextSortOrder(pspListView_sorting_column, pspListView_sortorder, column);
			pspListView_sorting_column = column;
			pspListView.ListViewItemSorter = new ListViewItemComparer(column, pspListView_sortorder);
			SortMenuChangeForPspListView(column);
		}

		/// <summary>
		/// ソート中の列をもう一度クリックすると逆順、別の列は昇順
		/// </summary>
		private static SortOrder NextSortOrder(int sortingColumn, SortOrder sortorder, int column)
		{
			// Ascending flips to Descending only on a repeat click; every other case gives
			// Ascending. Column 2 ascending followed by a click on 2 gives Descending, a further
			// click on 2 gives Ascending, and a click on 3 gives Ascending.
			return (column == sortingColumn && sortorder == SortOrder.Ascending
				? SortOrder.Descending : SortOrder.Ascending);
		}

		private void SortMenuChangeForListView(int column)
		{
			// The sort menu items are ordered by column index 0 to 4, so the checked item follows
			// the column being sorted.
			CheckOneMenuItem(column, sortTitleVerMenuItem, sortDateVerMenuItem, sortSizeVerMenuItem,
				sortInfoVerMenuItem, sortDescVerMenuItem);
		}

		private void SortMenuChangeForPspListView(int column)
		{
			CheckOneMenuItem(column, sortTitlePspMenuItem, sortDatePspMenuItem, sortSizePspMenuItem,
				sortInfoPspMenuItem, sortDescPspMenuItem);
		}

		#endregion
	}
}
