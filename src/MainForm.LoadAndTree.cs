/*
 * Runs the main window's startup and shutdown and builds its navigation tree and item lists from
 * the save-data bank. On load it restores user settings from an XML config file, creates the bank
 * manager, repairs the database if needed, fills the tree, and then restores the saved selection
 * and expansion. On close it hands the display order to the manager's disposal and writes the
 * settings back to the same config file. The tree holds backup, import, category and tag nodes,
 * each keyed by its numeric ID as the node Name. That key lets the refresh and delete helpers find
 * every copy of a node, including the duplicates kept under the Recent lists.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text;

namespace PSP_SAVEDATA_BANK
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Drive helper created with the form; nothing in this file reads it.
		/// </summary>
		private PSPDrives pspdrives = new PSPDrives();
		#region フィールド変数
		#region プロジェクトファイル
		/// <summary>
		/// Set once by ConfigureUserDataSetting and reused by SaveUserDataSetting, so settings are
		/// written back to the file they were read from, or to the per-user name when no shared
		/// file exists.
		/// </summary>
		private string configFile = string.Empty;
		#endregion

		#region フォームデータ
		/// <summary>
		/// Holds the newest-only setting as loaded at startup; SaveUserDataSetting writes it back
		/// unchanged whenever the newest-only toolbar button is disabled at close.
		/// </summary>
		private bool bakOnlyNewestFlag = true;
		#endregion

		#region ListViewの現在のソート状態
		/// <summary>
		/// Restored from and saved to the user settings, and passed to ListViewItemComparer when
		/// the sorter is rebuilt.
		/// </summary>
		private SortOrder listView_sortorder = SortOrder.Ascending;
		private SortOrder pspListView_sortorder = SortOrder.Ascending;
		#endregion

		#endregion


		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}


		#region メインフォームイベント

		/// <summary>
		/// Settings must be loaded before the SaveDataManager is built, because the manager and
		/// factory take userdata. Both recovery steps run before SetTreeNode so the tree and its
		/// counts reflect the repaired database.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// Windows raises Load once; Mono raises it again each time ShowInTaskbar re-creates the
			// handle, and the bank is loaded only the first time.
			if (sdm != null) return;
			// Double buffering and painting everything in WM_PAINT reduce flicker while the lists
			// and tree repaint during loading.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.Cursor = Cursors.WaitCursor;

			// The splash form is shown and DoEvents pumps messages once so it paints before the
			// long synchronous load blocks the UI thread.
			SplashForm sf = new SplashForm();
			sf.Show();
			Application.DoEvents();

			ConfigureUserDataSetting();
			sdm = new SaveDataManager(userdata);
			sdFactory = new SaveDataFactory(sdm, userdata);
			// DiffgramからDBを修復する
			if (sdm.CheckDiffGram())
			{
				Utils.ShowInfoMessageRes("ExistDiffGramMsg");
				// A failed diffgram recovery is reported but does not stop startup; loading
				// continues with the database as it is.
				try
				{
					sdm.RecoverByDiffGram();
				}
				catch
				{
					Utils.ShowErrorMessageRes("RecoveryErrorMsg");
				}
			}
			// DataPath中のDBを修復する
			if (sdFactory.CheckDBFromDataPath())
			{
				Utils.ShowInfoMessageRes("ExistDiffDBMsg");
				sdFactory.RecoverFromDataPath();
			}
			SetTreeNode();
			ReSetDriveCombo();

			// The flag is kept so the saved setting can be written back at close even if the
			// newest-only button is disabled then.
			bakOnlyNewestFlag = userdata.IsShownOnlyNewest;
			sdm.IsOnlyCurVer = !userdata.IsShownOnlyNewest;

			// Expansion is restored node by node from the flags SaveUserDataSetting wrote, using
			// the fixed designer node names as keys.
			if (userdata.BackupIsExpanded) treeView.Nodes["backupNode"].Expand();
			if (userdata.RecentBackupIsExpanded) treeView.Nodes["backupNode"].Nodes["recentBackupNode"].Expand();
			if (userdata.AllBackupIsExpanded) treeView.Nodes["backupNode"].Nodes["allBackupNode"].Expand();
			if (userdata.ImportIsExpanded) treeView.Nodes["importNode"].Expand();
			if (userdata.RecentImportIsExpanded) treeView.Nodes["importNode"].Nodes["recentImportNode"].Expand();
			if (userdata.AllImportIsExpanded) treeView.Nodes["importNode"].Nodes["allImportNode"].Expand();
			if (userdata.CategoryIsExpanded) treeView.Nodes["categoryNode"].Expand();
			if (userdata.TagIsExpanded) treeView.Nodes["tagNode"].Expand();
			// SelectedNode holds a separator-joined path of node Names built by
			// GetKeyStrOfTreeNode; an empty string means no node was selected at close.
			if (userdata.SelectedNode != string.Empty)
			{
				TreeNode selectedNode = GetTreeNodeByKeyStr(treeView, userdata.SelectedNode);
				if (selectedNode != null)
				{
					// The newest-version menu is enabled only for backup/import, tag and search
					// nodes, which are the nodes whose Tag is BackupInfo or TagInfo or the search
					// result's Int32.
					onlyNewestVerMenuItem.Enabled = selectedNode.Tag != null && (selectedNode.Tag.GetType() == typeof(BackupInfo)
																				|| selectedNode.Tag.GetType() == typeof(TagInfo)
																				|| (selectedNode.Tag is int && (int)selectedNode.Tag == (int)NodeInfo.SearchResult));
					// Assigning SelectedNode raises treeView_AfterSelect, which fills the game and
					// save-data lists and selects their first item. The index checks below
					// therefore run against the filled lists.
					treeView.SelectedNode = selectedNode;
				}
			}
			else
			{
				onlyNewestVerMenuItem.Enabled = false;
				treeView.SelectedNode = treeView.Nodes["allNode"];
			}
			// Index 0 is skipped because AfterSelect has already selected the first item, and 0 is
			// also what SaveUserDataSetting stores when there was no single selection. The upper
			// bound guards against a list that shrank since the last run: for example, a saved
			// index of 7 with 5 items is ignored.
			if (userdata.SelectedGameNum != 0 && userdata.SelectedGameNum < gameListView.Items.Count)
			{
				gameListView.Items[userdata.SelectedGameNum].Selected = true;
				SelectGameListViewItem();
			}
			if (userdata.SelectedSdNum != 0 && userdata.SelectedSdNum < sdListView.Items.Count)
			{
				sdListView.Items[userdata.SelectedSdNum].Selected = true;
				SelectSdListViewItem();
			}

			// The splash form is closed only after every list and selection has been restored.
			sf.Close();
			sf.Dispose();
			this.Cursor = this.DefaultCursor;
			notifyIcon.Visible = true;
		}

		/// <summary>
		/// ユーザ設定情報の復帰
		/// </summary>
		private void ConfigureUserDataSetting()
		{
			// 環境設定ファイル名作成
			string configFileBase = "\\pspsdb";
			// The shared config file in the startup folder is preferred. If it is missing, a
			// per-user file name built from Environment.UserName is used, whether or not that file
			// exists yet.
			configFile = Application.StartupPath + configFileBase + ".config";
			if (!File.Exists(configFile))
			{
				configFile = Application.StartupPath + configFileBase + "." + Environment.UserName + ".config";
			}
			// 環境設定読み込み
			UserDataSetting tmpUDS = null;
			try
			{
				// A missing or unreadable file leaves tmpUDS null after the error message, so the
				// defaults branch below runs. The later save then writes a fresh file at
				// configFile.
				tmpUDS = (UserDataSetting)Utils.LoadXMLConfig(configFile, typeof(UserDataSetting));
			}
			catch
			{
				Utils.ShowFormattedErrorMessage("ReadConfigErrorMsgFormat", configFile);
			}
			// ファイルに保存された環境設定を適用
			if (tmpUDS != null)
			{
				userdata = tmpUDS;
				ChangeListViewMode(userdata.ListViewMode);
				columnTitle.Width = userdata.ColumnTitleWidth;
				columnSaveDate.Width = userdata.ColumnSaveDateWidth;
				columnSize.Width = userdata.ColumnSizeWidth;
				columnInfo.Width = userdata.ColumnInfoWidth;
				columnDesc.Width = userdata.ColumnDescWidth;
				columnPTitle.Width = userdata.ColumnPTitleWidth;
				columnPSaveDate.Width = userdata.ColumnPSaveDateWidth;
				columnPSize.Width = userdata.ColumnPSizeWidth;
				columnPInfo.Width = userdata.ColumnPInfoWidth;
				columnPDesc.Width = userdata.ColumnPDescWidth;
				listView_sorting_column = userdata.SortColumnOfListView;
				listView_sortorder = userdata.SortOrderOfListView;
				pspListView_sorting_column = userdata.SortColumnOfPspListView;
				pspListView_sortorder = userdata.SortOrderOfPspListView;
  				// The comparers are rebuilt from the restored column and order so both lists sort
  				// as they did at close; the menu check marks are synced to match.
  				listView.ListViewItemSorter = new ListViewItemComparer(listView_sorting_column, listView_sortorder);
 				SortMenuChangeForListView(listView_sorting_column);
  				pspListView.ListViewItemSorter = new ListViewItemComparer(pspListView_sorting_column, pspListView_sortorder);
 				SortMenuChangeForPspListView(pspListView_sorting_column);

				onlyNewestVerMenuItem.Checked = userdata.IsShownOnlyNewest;

				vSplitterDistanceRatio = userdata.VSplitterDistanceRatio;
				hSplitterDistanceRatio1 = userdata.HSplitterDistanceRatio1;
				hSplitterDistanceRatio2 = userdata.HSplitterDistanceRatio2;
				// A minimized state is not kept as the restore state, so reopening from a
				// minimized close does not leave the window minimized.
				if (userdata.MainFormWState != FormWindowState.Minimized) restoreWindowState = userdata.MainFormWState;
				// Form bounds must be restored before the splitter distances, because each
				// distance is a saved ratio multiplied by the restored size. For example, a width
				// of 800 and a ratio of 0.25 give a distance of 200.
				userdata.RestoreFormProperties(this);
				// While minimized the container sizes are not meaningful, so only the three-panel
				// check marks are applied and the distances are left as designed.
				if (WindowState != FormWindowState.Minimized)
				{
					splitContainer1.SplitterDistance = (int)(splitContainer1.Size.Width * vSplitterDistanceRatio);
					splitContainer2.SplitterDistance = (int)(splitContainer2.Size.Height * hSplitterDistanceRatio1);
					threePanelTSButton.Checked = userdata.Psp_view;
					pspViewSMenuItem.Checked = userdata.Psp_view;
					threePanelVerMenuItem.Checked = userdata.Psp_view;
					splitContainer3.SplitterDistance = (int)(splitContainer3.Size.Height * hSplitterDistanceRatio2);
				}
				else
				{
					threePanelTSButton.Checked = userdata.Psp_view;
					pspViewSMenuItem.Checked = userdata.Psp_view;
					threePanelVerMenuItem.Checked = userdata.Psp_view;
				}
			}
			// 新規プロジェクトの場合は、環境設定をデフォルトに設定
			else
			{
				userdata = new UserDataSetting();
				restoreWindowState = userdata.MainFormWState;
				// With no saved settings, the ratios are taken from the designer layout, both in the
				// fields and in userdata, so a later save or restore while minimized still has valid
				// values.
				userdata.VSplitterDistanceRatio = vSplitterDistanceRatio = ((double)splitContainer1.SplitterDistance / splitContainer1.Size.Width);
				userdata.HSplitterDistanceRatio1 = hSplitterDistanceRatio1 = ((double)splitContainer2.SplitterDistance / splitContainer2.Size.Height);
				userdata.HSplitterDistanceRatio2 = hSplitterDistanceRatio2 = ((double)splitContainer3.SplitterDistance / splitContainer3.Size.Height);
			}
		}

		/// <summary>
		/// メインフォーム表示後処理
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{			
		}

		/// <summary>
		/// UpdateDispOrder's result decides how the manager disposes of the database. Any failure
		/// there is logged and shown, and the settings are still saved afterwards.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// データベースの後処理 最後に圧縮
			try
			{
				bool bakFlag = UpdateDispOrder();
				sdm.Dispose(bakFlag);
			}
			catch (Exception err)
			{
				Utils.OutputExceptionLog(err);
				Utils.ShowErrorMessageRes("WriteDBErrorMsg");
			}
			// 環境設定を保存する
			SaveUserDataSetting();
		}

		// ユーザー設定情報の保存
		private void SaveUserDataSetting()
		{
			// SaveUserDataSetting mirrors ConfigureUserDataSetting and MainForm_Load field by
			// field; a value added to one should be added to the other.
			userdata.StoreFormProperties(this);
			// When minimized, the ratios held in the fields are written back instead of being
			// recomputed from collapsed container sizes.
			userdata.VSplitterDistanceRatio = (WindowState == FormWindowState.Minimized ?
				vSplitterDistanceRatio : ((double)splitContainer1.SplitterDistance / splitContainer1.Size.Width));
			userdata.HSplitterDistanceRatio1 = (WindowState == FormWindowState.Minimized ?
				hSplitterDistanceRatio1 : ((double)splitContainer2.SplitterDistance / splitContainer2.Size.Height));
			userdata.HSplitterDistanceRatio2 = (WindowState == FormWindowState.Minimized ?
				hSplitterDistanceRatio2 : ((double)splitContainer3.SplitterDistance / splitContainer3.Size.Height));
			userdata.Psp_view = threePanelTSButton.Checked;
			// Stores the selected node's Name path, for example backupNode, recentBackupNode and a
			// backup ID joined by the tree's PathSeparator, for GetTreeNodeByKeyStr to resolve on
			// the next start.
			userdata.SelectedNode = GetKeyStrOfSelectedNode();
			userdata.BackupIsExpanded = treeView.Nodes["backupNode"].IsExpanded;
			userdata.RecentBackupIsExpanded = treeView.Nodes["backupNode"].Nodes["recentBackupNode"].IsExpanded;
			userdata.AllBackupIsExpanded = treeView.Nodes["backupNode"].Nodes["allBackupNode"].IsExpanded;
			userdata.ImportIsExpanded = treeView.Nodes["importNode"].IsExpanded;
			userdata.RecentImportIsExpanded = treeView.Nodes["importNode"].Nodes["recentImportNode"].IsExpanded;
			userdata.AllImportIsExpanded = treeView.Nodes["importNode"].Nodes["allImportNode"].IsExpanded;
			userdata.CategoryIsExpanded = treeView.Nodes["categoryNode"].IsExpanded;
			userdata.TagIsExpanded = treeView.Nodes["tagNode"].IsExpanded;
			// A multiple or empty selection is stored as 0, which MainForm_Load treats as leave
			// the first item selected.
			userdata.SelectedGameNum = (gameListView.SelectedItems.Count == 1 ? gameListView.SelectedIndices[0] : 0);
			userdata.SelectedSdNum = (sdListView.SelectedItems.Count == 1 ? sdListView.SelectedIndices[0] : 0);
			// The menu item's check state is stored only while the toolbar button is enabled;
			// otherwise the value loaded at startup is kept.
			userdata.IsShownOnlyNewest = (onlyNewestTSButton.Enabled ? curCToolStripMenuItem.Checked : bakOnlyNewestFlag);				
			userdata.ListViewMode = listView.View;
			userdata.ColumnTitleWidth = columnTitle.Width;
			userdata.ColumnSaveDateWidth = columnSaveDate.Width;
			userdata.ColumnSizeWidth = columnSize.Width;
			userdata.ColumnInfoWidth = columnInfo.Width;
			userdata.ColumnDescWidth = columnDesc.Width;
			userdata.ColumnPTitleWidth = columnPTitle.Width;
			userdata.ColumnPSaveDateWidth = columnPSaveDate.Width;
			userdata.ColumnPSizeWidth = columnPSize.Width;
			userdata.ColumnPInfoWidth = columnPInfo.Width;
			userdata.ColumnPDescWidth = columnPDesc.Width;
			userdata.SortColumnOfListView = listView_sorting_column;
			userdata.SortOrderOfListView = listView_sortorder;
			userdata.SortColumnOfPspListView = pspListView_sorting_column;
			userdata.SortOrderOfPspListView = pspListView_sortorder;
			// 設定値をファイルに保存
			try
			{
				// A write failure is reported with the file name, and the form still closes.
				Utils.SaveXMLConfig(configFile, typeof(UserDataSetting), userdata);
			}
			catch
			{
				Utils.ShowFormattedErrorMessage("WriteConfigErrorMsgFormat", configFile);
			}
		}

		#endregion

		#region リストビュー操作

		/// <summary>
		/// リストビューに追加する
		/// </summary>
		/// <param name="lview">リストビュー</param>
		/// <param name="sdList">セーブデータリスト</param>
		private void AddItemsToListView(ListView lview, ArrayList sdList)
		{
			// Collects whether any folder was missing so that a single message is shown after the
			// loop instead of one per item.
			bool err = false;
			// The list is rebuilt from scratch on every call.
			lview.Items.Clear();
			VersionInfo ver;
			string sdpath;
			string imagepath;
			foreach (SaveData sd in sdList)
			{
				ver = sd.GetVersionInfo(sdm, false);
				// The main list points at the bank's copy under DataRoot for the item's version.
				// The other list points at the SAVEDATA folder on the drive selected in the combo
				// box, keyed by the save-data ID string.
				sdpath = (lview == listView
					? userdata.DataRoot + "\\" + ver.GetDataFolder()
					: (string)driveSComboBox.SelectedItem + @"PSP\SAVEDATA\" + sd.SaveDataIDstr);
				// A missing folder is logged and its item is skipped, so the list may hold fewer
				// items than sdList.
				if (!Directory.Exists(sdpath))
				{
					err = true;
					Utils.OutputLog("Error", "### Not Found : " + sdpath, new string[0]);
					continue;
				}
				imagepath = sdpath + @"\ICON0.PNG";
				// Thumbnails are cached in the image list under the folder path, so each folder's
				// icon is read at most once while the image list keeps it.
				if (!listView.LargeImageList.Images.ContainsKey(sdpath))
				{
					if (File.Exists(imagepath))
					{
						// Read through the file layer, which resolves the path. The list gets a
						// copy, because it may draw from the image it was given after this
						// method has disposed the loaded one.
						using (FileStream fs = File.OpenRead(imagepath))
						{
							Image img = Image.FromStream(fs);
							try
							{
								lview.LargeImageList.Images.Add(sdpath, new Bitmap(img));
							}
							finally
							{
								if (img != null) img.Dispose();
							}
						}
					}
					else
					{
						Utils.OutputLog("Error", "### Not Found Thumbnail Image : " + imagepath, new string[0]);
					}
				}
				// The size is shown in whole kilobytes with group separators. For example,
				// 1,536,000 bytes gives 1500.0, truncated to 1500 and formatted as "1,500 KB" in a
				// culture using commas.
				string ssizeK = ((int)(sd.Size / 1024d)).ToString("n0") + " KB";
				ListViewItem item = new ListViewItem();
				item.Name = sdpath;
				item.Text = sd.Title;
				// The SaveData object is kept on the item so handlers can reach it without another
				// lookup.
				item.Tag = sd;
				string infotype = string.Empty;
				// The kind and colour of each item are chosen in order: no version (gray if it
				// matches an exception rule, otherwise red), the current version (blue), a version
				// not from the PSP (green), and otherwise an older PSP version with the default
				// colour.
				if (ver == null)
				{
					if (userdata.IsMatchExceptedSaveData(sd))
					{
						infotype = Utils.MsgRM.GetString("VerInfoTypeOfExceptedStr");
						item.ForeColor = Color.Gray;
					}
					else
					{
						infotype = Utils.MsgRM.GetString("VerInfoTypeOfPSPStr");
						item.ForeColor = Color.Red;
					}
				}
				else if (ver.VerID == ver.SaveData.CurVerID)
				{
					infotype = Utils.MsgRM.GetString("VerInfoTypeOfNewestStr");
					item.ForeColor = Color.Blue;
				}
				else if (!ver.FromPSP)
				{
					infotype = Utils.MsgRM.GetString("VerInfoTypeOfImportStr");
					item.ForeColor = Color.Green;
				}
				else
				{
					infotype = Utils.MsgRM.GetString("VerInfoTypeOfOldStr");
				}
				item.SubItems.Add(sd.SaveDate.ToString("g"));
				item.SubItems.Add(ssizeK);
				// The raw byte count is kept on the size column beside its formatted text.
				item.SubItems[2].Tag = sd.Size;
				item.SubItems.Add(sd.Info);
				item.SubItems.Add(sd.Description);
				// IndexOfKey returns -1 when no thumbnail was loaded, which leaves the item
				// without an image.
				item.ImageIndex = listView.LargeImageList.Images.IndexOfKey(sdpath);
				item.ToolTipText = string.Format(Utils.MsgRM.GetString("ItemToolTipFormatStr"),
						infotype, sd.Title, sd.SaveDate.ToString("g"), ssizeK, sd.Info, sd.Description, sd.Memo);
				lview.Items.Add(item);
			}
			if (err)
			{
				Utils.ShowErrorMessageRes("NotFoundSaveDataMsg");
			}
		}

		#endregion

		#region インポート操作

		private void importTSMenuItem_Click(object sender, EventArgs e)
		{
			ImportSaveDataFromFolder();
		}

		/// <summary>
		/// A cancelled folder dialog does nothing. The wait cursor is reset on every exit path:
		/// nothing new, an error, or success.
		/// </summary>
		private void ImportSaveDataFromFolder()
		{
			if (importFolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// A null result means the folder held no save data new to the bank, so no node
					// is added.
					BackupInfo bi = sdFactory.CreateBackup(importFolderBrowserDialog.SelectedPath, false);
					if (bi == null)
					{
						this.Cursor = this.DefaultCursor;
						Utils.ShowInfoMessageRes("NewSdNotFoundMsg");
						return;
					}
					// AddImportNode returns null when a node with this backup ID already exists,
					// and the current selection is then left unchanged.
					TreeNode importBNode = AddImportNode(bi);
					if (importBNode != null)
						treeView.SelectedNode = importBNode;
				}
				catch (Exception err)
				{
					Utils.OutputExceptionLog(err);
					this.Cursor = this.DefaultCursor;
					Utils.ShowErrorMessageRes("SdCopyErrorMsg");
					return;
				}
				this.Cursor = this.DefaultCursor;
			}
		}

		#endregion

		#region TreeNode操作

		/// <summary>
		/// ノードにキー生成データをセットする
		/// </summary>
		private void SetTreeNode()
		{
			// NodeInfo values, as Int32 tags, mark the fixed nodes: all, unset category and search.
			// Class-typed tags mark data nodes, and a null tag clears the views in
			// treeView_AfterSelect.
			treeView.Nodes["allNode"].Tag = (int)NodeInfo.AllBk;
			// The search node is kept in a field even when it is removed from the tree below, so
			// it can be added back later without rebuilding it.
			searchNode = treeView.Nodes["searchNode"];
			searchNode.Tag = (int)NodeInfo.SearchResult;
			if (!userdata.SearchOption.DoSearch)
				treeView.Nodes.Remove(searchNode);
			// 復元・インポートノードの設定
			TreeNode recentBNode = treeView.Nodes["backupNode"].Nodes["recentBackupNode"];
			TreeNode allBNode = treeView.Nodes["backupNode"].Nodes["allBackupNode"];
			TreeNode recentINode = treeView.Nodes["importNode"].Nodes["recentImportNode"];
			TreeNode allINode = treeView.Nodes["importNode"].Nodes["allImportNode"];
			// Backups and imports are counted separately. The first RecentNum of each kind, in the
			// order GetAllBackupInfo returns them, are also cloned under the matching Recent node.
			int bc = 0;
			int ic = 0;
			// Building the tree with no selection keeps selection-change handling from running
			// against a half-built tree.
			treeView.SelectedNode = null; //設定中なので，選択なしとしておく．
			foreach (BackupInfo bi in sdm.GetAllBackupInfo())
			{
				TreeNode item = new TreeNode();
				SetBackupNode(item, bi);
				if (bi.FromPSP)
				{
					allBNode.Nodes.Add(item);
					if (bc < userdata.RecentNum)
					{
						// The clone carries the same Name key, so the refresh and delete helpers
						// find both the Recent and All copies by ID.
						TreeNode item2 = (TreeNode)item.Clone();
						recentBNode.Nodes.Add(item2);
					}
					bc++;
				}
				else
				{
					allINode.Nodes.Add(item);
					if (ic < userdata.RecentNum)
					{
						TreeNode item2 = (TreeNode)item.Clone();
						recentINode.Nodes.Add(item2);
					}
					ic++;
				}
			}
			// カテゴリーノードの設定
			TreeNode cgNode = treeView.Nodes["categoryNode"];
			cgNode.ContextMenuStrip = cMenuForCgNode;
			foreach (CategoryInfo ci in sdm.GetAllCategoryInfo())
			{
				TreeNode item = new TreeNode();
				SetCategoryNode(item, ci);
				cgNode.Nodes.Add(item);
			}
			// The unset-category node comes from the designer and is configured after the loop
			// with a null CategoryInfo, which gives it the UnsetCategory tag and the count of
			// uncategorized data.
			TreeNode unsetCgNode = cgNode.Nodes["unsetCategoryNode"];
			SetCategoryNode(unsetCgNode, null);
			// タグノードの設定
			TreeNode tNode = treeView.Nodes["tagNode"];
			tNode.ContextMenuStrip = cMenuForTagNode;
			foreach (TagInfo ti in sdm.GetAllTagInfo())
			{
				TreeNode item = new TreeNode();
				SetTagNode(item, ti);
				tNode.Nodes.Add(item);
			}
		}

		/// <summary>
		/// 復元・インポートノードの表示を設定する
		/// </summary>
		/// <param name="node">ノード</param>
		/// <param name="bkInfo">復元・インポートデータ情報</param>
		private void SetBackupNode(TreeNode node, BackupInfo bkInfo)
		{
			// The ID string becomes the node key used by ContainsKey, RemoveByKey and the Nodes
			// indexer elsewhere in this file.
			node.Name = bkInfo.BkID.ToString();
			node.Tag = bkInfo;
			node.ToolTipText = bkInfo.Memo;
			node.ContextMenuStrip = cMenuForBkNode;
			// The count is read from the manager on every call, so calling this again refreshes
			// the label. A result of 0 greys the node out; for example a title with three items
			// shows "Title (3)".
			int ccount = sdm.GetCountInBkDataInfo(bkInfo.BkID);
			if (ccount == 0)
				node.ForeColor = Color.LightGray;
			node.Text = string.Format("{0} ({1})", bkInfo.Title, ccount);
		}

		/// <summary>
		/// カテゴリーノードの表示を設定する
		/// </summary>
		/// <param name="node">ノード</param>
		/// <param name="cgInfo">カテゴリー情報</param>
		private void SetCategoryNode(TreeNode node, CategoryInfo cgInfo)
		{
			// A null cgInfo marks the unset-category node; it gets an Int32 tag and no Name is
			// assigned here, so its designer key is kept.
			if (cgInfo != null)
			{
				node.Name = cgInfo.CgID.ToString();
				node.Tag = cgInfo;
				node.ToolTipText = cgInfo.Memo;
				node.ContextMenuStrip = cMenuForCgNode;
				int ccount = sdm.GetCountInCgDataInfo(cgInfo.CgID);
				node.Text = string.Format("{0} ({1})", cgInfo.Category, ccount);
			}
			else
			{
				node.Tag = (int)NodeInfo.UnsetCategory;
				node.ContextMenuStrip = cMenuForCgNode;
				int ccount = sdm.GetCountUnsetCg();
				node.Text = string.Format("{0} ({1})", Utils.MsgRM.GetString("CgNodeName"), ccount);
			}
		}

		/// <summary>
		/// タグノードの表示を設定する
		/// </summary>
		/// <param name="node">ノード</param>
		/// <param name="tagInfo">タグ情報</param>
		private void SetTagNode(TreeNode node, TagInfo tagInfo)
		{
			node.Name = tagInfo.TagID.ToString();
			node.Tag = tagInfo;
			node.ToolTipText = tagInfo.Memo;
			node.ContextMenuStrip = cMenuForTagNode;
			int ccount = sdm.GetCountInTagDataInfo(tagInfo.TagID);
			node.Text = string.Format("{0} ({1})", tagInfo.TagName, ccount);
		}

		/// <summary>
		/// 復元ノードを追加する
		/// </summary>
		/// <param name="bkInfo">復元情報</param>
		/// <returns>'最近ノード追加後の復元ノード</returns>
		private TreeNode AddBackupNode(BackupInfo bkInfo)
		{
			return AddBackupInfoNode(treeView.Nodes["backupNode"].Nodes["recentBackupNode"],
										treeView.Nodes["backupNode"].Nodes["allBackupNode"], bkInfo);
		}

		/// <summary>
		/// インポートノードを追加する
		/// </summary>
		/// <param name="bkInfo">インポート情報</param>
		/// <returns>'最近ノード追加後のインポートノード</returns>
		private TreeNode AddImportNode(BackupInfo bkInfo)
		{
			return AddBackupInfoNode(treeView.Nodes["importNode"].Nodes["recentImportNode"],
										treeView.Nodes["importNode"].Nodes["allImportNode"], bkInfo);
		}

		/// <summary>
		/// 復元・インポートノードを追加する
		/// </summary>
		/// <param name="recentBNode">最近ノード</param>
		/// <param name="allBNode">すべてノード</param>
		/// <param name="bkInfo">復元・インポート情報</param>
		/// <returns>'最近ノード追加後の復元・インポートノード</returns>
		private TreeNode AddBackupInfoNode(TreeNode recentBNode, TreeNode allBNode, BackupInfo bkInfo)
		{
			// A backup ID already under the All node is treated as present and returns null.
			// Otherwise the node goes to the top of both lists, and Recent is trimmed from the
			// bottom, so with RecentNum 5 a sixth entry drops the oldest.
			if (allBNode.Nodes[bkInfo.BkID.ToString()] == null)
			{
				TreeNode item = new TreeNode();
				SetBackupNode(item, bkInfo);
				TreeNode item2 = (TreeNode)item.Clone();
				recentBNode.Nodes.Insert(0, item2);
				allBNode.Nodes.Insert(0, item);
				if (recentBNode.Nodes.Count > userdata.RecentNum)
					recentBNode.Nodes.Remove(recentBNode.LastNode);
				// The Recent copy is returned so that selecting it shows the new entry near the
				// top of the tree.
				return item2;
			}
			else
				return null;
		}

		/// <summary>
		/// 復元・インポートノードを再表示する
		/// </summary>
		/// <param name="bkID">復元・インポートID</param>
		private void RefreshBackupNode(int bkID)
		{
			TreeNode[] allNodes = new TreeNode[] {
						treeView.Nodes["backupNode"].Nodes["recentBackupNode"],
						treeView.Nodes["backupNode"].Nodes["allBackupNode"],
						treeView.Nodes["importNode"].Nodes["recentImportNode"],
						treeView.Nodes["importNode"].Nodes["allImportNode"] };
			foreach (TreeNode bNodes in allNodes)
			{
				// Each of the four lists is checked because the same backup ID can appear under
				// both its Recent and All nodes. The node's existing BackupInfo tag is reused, so
				// only the label, tooltip and count are refreshed.
				if (bNodes.Nodes.ContainsKey(bkID.ToString()))
				{
					TreeNode item = bNodes.Nodes[bkID.ToString()];
					BackupInfo bkInfo = (BackupInfo)item.Tag;
					SetBackupNode(item, bkInfo);
				}
			}
		}

		/// <summary>
		/// すべての復元・インポートノードを再表示する
		/// </summary>
		private void RefreshBackupNode()
		{
			TreeNode[] allNodes = new TreeNode[] {
						treeView.Nodes["backupNode"].Nodes["recentBackupNode"],
						treeView.Nodes["backupNode"].Nodes["allBackupNode"],
						treeView.Nodes["importNode"].Nodes["recentImportNode"],
						treeView.Nodes["importNode"].Nodes["allImportNode"] };
			foreach (TreeNode bNodes in allNodes)
			{
				foreach (TreeNode item in bNodes.Nodes)
				{
					BackupInfo bkInfo = (BackupInfo)item.Tag;
					SetBackupNode(item, bkInfo);
				}
			}
		}

		/// <summary>
		/// カテゴリーノードを再表示する
		/// </summary>
		/// <param name="cgID">カテゴリーID</param>
		private void RefreshCategoryNode(int cgID)
		{
			if (treeView.Nodes["categoryNode"].Nodes.ContainsKey(cgID.ToString()))
			{
				TreeNode item = treeView.Nodes["categoryNode"].Nodes[cgID.ToString()];
				SetCategoryNode(item, (CategoryInfo)item.Tag);
			}
		}

		/// <summary>
		/// すべてのカテゴリーノードを再表示する
		/// </summary>
		private void RefreshCategoryNode()
		{
			foreach (TreeNode item in treeView.Nodes["categoryNode"].Nodes)
			{
				// The unset-category node is recognized by its designer name and passed as null,
				// so its Int32 tag is never cast to CategoryInfo.
				CategoryInfo cgInfo = (item.Name == "unsetCategoryNode" ? null : (CategoryInfo)item.Tag);
				SetCategoryNode(item, cgInfo);
			}
		}

		/// <summary>
		/// タグノードを再表示する
		/// </summary>
		/// <param name="tagID">タグID</param>
		private void RefreshTagNode(int tagID)
		{
			if (treeView.Nodes["tagNode"].Nodes.ContainsKey(tagID.ToString()))
			{
				TreeNode item = treeView.Nodes["tagNode"].Nodes[tagID.ToString()];
				SetTagNode(item, (TagInfo)item.Tag);
			}
		}

		/// <summary>
		/// すべてのタグノードを再表示する
		/// </summary>
		private void RefreshTagNode()
		{
			foreach (TreeNode item in treeView.Nodes["tagNode"].Nodes)
			{
				SetTagNode(item, (TagInfo)item.Tag);
			}
		}

		/// <summary>
		/// すべてのノードを再表示する
		/// </summary>
		private void RefreshAllNode()
		{
			RefreshBackupNode();
			RefreshCategoryNode();
			RefreshTagNode();
		}

		/// <summary>
		/// 復元・インポートノードを削除する
		/// </summary>
		/// <param name="bkID">復元・インポートID</param>
		private void DeleteBackupNode(int bkID)
		{
			// Removing by key from all four lists clears every copy of the node, and a list
			// without that key is left unchanged.
			treeView.Nodes["backupNode"].Nodes["recentBackupNode"].Nodes.RemoveByKey(bkID.ToString());
			treeView.Nodes["backupNode"].Nodes["allBackupNode"].Nodes.RemoveByKey(bkID.ToString());
			treeView.Nodes["importNode"].Nodes["recentImportNode"].Nodes.RemoveByKey(bkID.ToString());
			treeView.Nodes["importNode"].Nodes["allImportNode"].Nodes.RemoveByKey(bkID.ToString());
		}

		/// <summary>
		/// 最近の復元・インポートノードを再設定する
		/// </summary>
		private void ResetRecentBackupNode()
		{
			ResetRecentBackupNode(treeView.Nodes["backupNode"].Nodes["recentBackupNode"],
									treeView.Nodes["backupNode"].Nodes["allBackupNode"]);
			ResetRecentBackupNode(treeView.Nodes["importNode"].Nodes["recentImportNode"],
									treeView.Nodes["importNode"].Nodes["allImportNode"]);
		}

		/// <summary>
		/// 最近ノードをすべてノードから補充する
		/// </summary>
		/// <param name="recentBNode">最近ノード</param>
		/// <param name="allBNode">すべてノード</param>
		private void ResetRecentBackupNode(TreeNode recentBNode, TreeNode allBNode)
		{
			// Refills a Recent list that fell below RecentNum, for example after a deletion, from
			// the top of its All list. It does nothing when Recent is already full or already
			// shows every entry. For example, with RecentNum 5, 3 recent and 10 in All, the first
			// five All entries are cloned and the two that are missing are appended.
			if (recentBNode.Nodes.Count < userdata.RecentNum && recentBNode.Nodes.Count < allBNode.Nodes.Count)
			{
				int end = (userdata.RecentNum <= allBNode.Nodes.Count ? userdata.RecentNum : allBNode.Nodes.Count);
				for (int i = 0; i < end; i++)
				{
					TreeNode item = (TreeNode)allBNode.Nodes[i].Clone();
					if (!recentBNode.Nodes.ContainsKey(item.Name))
						recentBNode.Nodes.Add(item);
				}
			}
		}

		/// <summary>
		/// *ノードのキーを作成する
		/// </summary>
		/// <param name="node">*ノード</param>
		/// <returns>*ノードのキー</returns>
		private string GetKeyStrOfTreeNode(TreeNode node)
		{
			// The path is built from the node up to its root and stored as Names, not display
			// texts, so it still resolves after the counts in the labels change.
			ArrayList keys = new ArrayList();
			keys.Insert(0, node.Name);
			while (node.Level != 0)
			{
				node = node.Parent;
				keys.Insert(0, node.Name);
			}
			return string.Join(node.TreeView.PathSeparator, (string[])keys.ToArray(typeof(string)));
		}

		/// <summary>
		/// キー文字列で指定されたテーブルからノードを返す
		/// </summary>
		/// <param name="treeView">ビュー</param>
		/// <param name="keyStr">キー文字列</param>
		/// <returns>ノード</returns>
		private TreeNode GetTreeNodeByKeyStr(TreeView treeView, string keyStr)
		{
			try
			{
				if (keyStr != string.Empty)
				{
					TreeNode tNode = null;
					// Each segment is looked up by Name, starting at the root collection and going
					// down one level per key. An empty key gives null, and any exception is logged
					// and also gives null.
					string[] keys = keyStr.Split(treeView.PathSeparator.ToCharArray());
					foreach (string key in keys)
					{
						tNode = (tNode == null ? treeView.Nodes[key] : tNode.Nodes[key]);
					}
					return tNode;
				}
				else
					return null;
			}
			catch (Exception err)
			{
				Utils.OutputExceptionLog(err);
				return null;
			}
		}

		/// <summary>
		/// 選択中ノードのキー文字列を取得する
		/// </summary>
		/// <returns>選択中ノードのキー文字列</returns>
		private string GetKeyStrOfSelectedNode()
		{
			// No selection gives an empty string, which MainForm_Load reads as select the All
			// node.
			TreeNode node = treeView.SelectedNode;
			if (node == null)
				return string.Empty;
			else
				return GetKeyStrOfTreeNode(node);
		}

		/// <summary>
		/// キー文字列からノードを選択する
		/// </summary>
		/// <param name="keyStr">キー文字列</param>
		private void SelectNodeByKeyStr(string keyStr)
		{
			// A path that no longer resolves leaves the current selection as it is.
			TreeNode node = GetTreeNodeByKeyStr(treeView, keyStr);
			if (node != null) treeView.SelectedNode = node;
		}
		#endregion

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// dragStartNode being set suppresses reloading the lists during selection changes made in
			// code.
			if (dragStartNode == null)
			{
				// A null tag marks a grouping node with no data of its own, so both filter lists
				// are reset to their first item only and the item list is cleared.
				if (treeView.SelectedNode == null || treeView.SelectedNode.Tag == null)
				{
					AddItemsToGameListView(null);
					AddItemsToSdListView(null);
					ChangeEnableSelectVersion(true);
					listView.Items.Clear();
				}
				else
				{
					this.Cursor = Cursors.WaitCursor;
					// The first item of both filter lists is selected before SetGameListView runs.
					gameListView.Items[0].Selected = true;
					sdListView.Items[0].Selected = true;
					SetGameListView();
					this.Cursor = this.DefaultCursor;
				}
			}
		}

		private void AddItemsToGameListView(DataView gameView)
		{
			// The selected key is read before the list is cleared so the same game can be selected
			// again once the new items are added.
			string selectedGameKey = string.Empty;
			if (gameListView.SelectedItems.Count != 0)
				selectedGameKey = gameListView.SelectedItems[0].Name;
			// Item 0 is kept across the rebuild, so the list must never be empty when this runs; a
			// null view leaves only that item.
			ListViewItem first = gameListView.Items[0];
			gameListView.Items.Clear();
			gameListView.Items.Add(first);

			if (gameView != null)
			{
				foreach (DataRowView rv in gameView)
				{
					GameInfo gInfo = new GameInfo(rv.Row);
					ListViewItem item = new ListViewItem(gInfo.Title);
					// The game ID is the item key that IndexOfKey uses below to restore the
					// selection.
					item.Name = gInfo.GameID;
					item.Tag = gInfo;
					item.ToolTipText = gInfo.Memo;
					gameListView.Items.Add(item);
				}
			}
			gameListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			if (selectedGameKey != string.Empty)
			{
				// 選択ゲームが見つかれば，それをさす．なければ，すべての場合をさす．
				int pos = gameListView.Items.IndexOfKey(selectedGameKey);
				if (pos >= 0)
					gameListView.Items[pos].Selected = true;
				else
					first.Selected = true;
			}
			else
				first.Selected = true;
		}

		private void AddItemsToSdListView(DataView sdView)
		{
			string selectedSdKey = string.Empty;
			if (sdListView.SelectedItems.Count != 0)
				selectedSdKey = sdListView.SelectedItems[0].Name;
			// Works the same way as AddItemsToGameListView, keeping the first item and restoring
			// the selection by the save-data ID string used as the item key.
			ListViewItem first = sdListView.Items[0];
			sdListView.Items.Clear();
			sdListView.Items.Add(first);

			if (sdView != null)
			{
				foreach (DataRowView rv in sdView)
				{
					SaveDataInfo sdInfo = new SaveDataInfo(rv.Row);
					ListViewItem item = new ListViewItem(sdInfo.FolderName);
					item.Name = sdInfo.SdID.ToString();
					item.Tag = sdInfo;
					item.ToolTipText = sdInfo.Memo;
					sdListView.Items.Add(item);
				}
			}
			sdListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			if (selectedSdKey != string.Empty)
			{
				// 選択セーブデータが見つかれば，それをさす．なければ，すべての場合をさす．
				int pos = sdListView.Items.IndexOfKey(selectedSdKey);
				if (pos >= 0)
					sdListView.Items[pos].Selected = true;
				else
					first.Selected = true;
			}
			else
				first.Selected = true;
		}
	}
}
