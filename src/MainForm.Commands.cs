/*
 * Handles the main window's commands: tree selection, list clicks, drag and drop, device
 * notifications, deletes, renames, property dialogs, node ordering and restoring the window from
 * the tray. Selecting a tree node resets the filters on the views in sdm, then fills the game
 * list, the save-data list and the version list in that order, and clicks in the first two lists
 * narrow the filters further. A drop copies a GameInfo onto a category node as a CgDataInfo, or a
 * VersionInfo[] onto a tag node as TagDataInfo rows, while dragStartNode keeps the selection to
 * return to after DragOver has moved it. Edits go through the Info objects, are committed with
 * sdm.AcceptChanges and are then shown by rebuilding the affected tree nodes. Splitter positions
 * are kept as ratios of the container size, so they can be applied again after the window is
 * restored from minimized.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
  #region メインフォーム

  /// <summary>
  /// メインフォームクラス
  /// </summary>
  public partial class MainForm : Form {
    /// <summary>
    /// ゲーム・ユーザーデータ一覧集合体の作成
    /// </summary>
    private void SetGameListView()
    {
      // A delete may move a save's CurVerID; the view evaluates VerID=Parent.CurVerID again only
      // when its filter string changes, so it is cleared before the node's filter is set.
      sdm.VerView.RowFilter = string.Empty;

      // The Tag's runtime type picks the filter: a BackupInfo, CategoryInfo or TagInfo filters by
      // its own ID, and a boxed int marks a fixed node from NodeInfo. There must be a selected
      // node with a non-null Tag when this runs.
      switch (treeView.SelectedNode.Tag.GetType().Name) {
      // ソフト単位バックアップ含む表示
      case "BackupInfo":
        BackupInfo bkInfo = (BackupInfo)treeView.SelectedNode.Tag;
        sdm.ResetViewFilterByBkID(bkInfo.BkID);
        // Backup and tag views turn off the only-newest toggle and show every version.
        // ChangeEnableSelectVersion remembers the previous choice, and a category view brings it
        // back.
        ChangeEnableSelectVersion(false);
        // The game list is filled before the save-data list, and each one reads the view that was
        // just filtered.
        AddItemsToGameListView(sdm.GameView);
        AddItemsToSdListView(sdm.SdView);
        break;
      // カテゴリ単位ゲーム割り当て表示
      case "CategoryInfo":
        CategoryInfo ctInfo = (CategoryInfo)treeView.SelectedNode.Tag;
        sdm.ResetViewFilterByCgID(ctInfo.CgID);
        ChangeEnableSelectVersion(true);
        AddItemsToGameListView(sdm.GameView);
        AddItemsToSdListView(sdm.SdView);
        break;
      // 月別バックアップ一覧
      case "TagInfo":
        TagInfo tagInfo = (TagInfo)treeView.SelectedNode.Tag;
        sdm.ResetViewFilterByTagID(tagInfo.TagID);
        ChangeEnableSelectVersion(false);
        AddItemsToGameListView(sdm.GameView);
        AddItemsToSdListView(sdm.SdView);
        break;
      // 分類なしバックアップ一覧
      case "Int32":
        // All backups and the unset category allow the only-newest toggle, but search results do
        // not. An int that matches none of the three cases keeps the old filters, and the lists
        // are still refilled below.
        switch ((int)treeView.SelectedNode.Tag) {
        case (int)NodeInfo.AllBk:
          sdm.ResetViewFilter();
          ChangeEnableSelectVersion(true);
          break;
        case (int)NodeInfo.UnsetCategory:
          sdm.ResetViewFilterByUnsetCg();
          ChangeEnableSelectVersion(true);
          break;
        case (int)NodeInfo.SearchResult:
          sdm.ResetViewFilterBySearchOption(userdata.SearchOption);
          ChangeEnableSelectVersion(false);
          break;
        default:
          break;
        }

        AddItemsToGameListView(sdm.GameView);
        AddItemsToSdListView(sdm.SdView);
        break;
      default:
        break;
      }

      // Panel1 of splitContainer3 is collapsed only for the search result node and is shown for
      // every other node.
      splitContainer3.Panel1Collapsed = (treeView.SelectedNode.Tag.GetType().Name == "Int32"
                                      && (int)treeView.SelectedNode.Tag == (int)NodeInfo.SearchResult);

      bool keepSdView = false;

      // If a game row other than ALL (index 0) is still selected after the refill, its filter is
      // added again, so the narrower view survives a change of tree node.
      if (gameListView.SelectedItems.Count > 0 && gameListView.SelectedIndices[0] > 0) {
        SelectGameListViewItem();
        keepSdView = true;
      }

      // A save-data selection is applied after the game one, so when both exist the SdID filter is
      // added on top of the GameID filter.
      if (sdListView.SelectedItems.Count > 0 && sdListView.SelectedIndices[0] > 0) {
        SelectSdListViewItem();
        keepSdView = true;
      }

      // The plain VerView fills the version list only when neither narrower selection has already
      // filled it.
      if (!keepSdView) {
        AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));
      }
    }

    /// <summary>
    /// Only a single selection does anything. Row 0 (ALL) switches to sdm.InitSdView and
    /// sdm.InitVerView. Any other row adds its GameID filter and refills both the save-data list
    /// and the version list.
    /// </summary>
    private void SelectGameListViewItem()
    {
      if (gameListView.SelectedItems.Count == 1) {
        // 「ALL」が選択された場合
        if (gameListView.SelectedIndices[0] == 0) {
          AddItemsToSdListView(sdm.InitSdView);
          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.InitVerView));
        } else {
          GameInfo gameInfo = (GameInfo)gameListView.SelectedItems[0].Tag;
          sdm.AddFilterByGameID(gameInfo.GameID);

          AddItemsToSdListView(sdm.SdView);
          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));
        }
      }
    }

    /// <summary>
    /// Only the version list changes here; the game and save-data lists stay as they are. Picking
    /// ALL falls back to the game selection. If the game list has no single selection at that
    /// point, nothing is refilled.
    /// </summary>
    private void SelectSdListViewItem()
    {
      if (sdListView.SelectedItems.Count == 1) {
        // 「ALL」が選択された場合
        if (sdListView.SelectedIndices[0] == 0) {
          SelectGameListViewItem();
        } else {
          SaveDataInfo sdInfo = (SaveDataInfo)sdListView.SelectedItems[0].Tag;
          sdm.AddFilterBySdID(sdInfo.SdID);

          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));
        }
      }
    }

    /// <summary>
    /// Both list clicks use the same methods that SetGameListView calls to restore a selection.
    /// </summary>
    private void gameListView_Click(object sender, EventArgs e)
    {
      SelectGameListViewItem();
    }

    private void sdListView_Click(object sender, EventArgs e)
    {
      SelectSdListViewItem();
    }

    private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      // A null Label means the edit ended without a new text, so nothing is written. An empty
      // string is not null and would be stored as the new name.
      if (e.Label != null) {
        string typeName = e.Node.Tag.GetType().Name;

        switch (typeName) {
        case "BackupInfo":
          BackupInfo bkInfo = (BackupInfo)e.Node.Tag;

          // A row is written and committed only when the text really changed. Only the backup node
          // is rebuilt afterwards. Category and tag nodes keep the edited text that the tree
          // applies itself.
          if (bkInfo.Title != e.Label) {
            bkInfo.Title = e.Label;
            bkInfo.Update();
            sdm.AcceptChanges();
            RefreshBackupNode(bkInfo.BkID);
          }
          break;

        case "CategoryInfo":
          CategoryInfo ctInfo = (CategoryInfo)e.Node.Tag;

          if (ctInfo.Category != e.Label) {
            ctInfo.Category = e.Label;
            ctInfo.Update();
            sdm.AcceptChanges();
          }
          break;

        case "TagInfo":
          TagInfo tagInfo = (TagInfo)e.Node.Tag;
          
          if (tagInfo.TagName != e.Label) {
            tagInfo.TagName = e.Label;
            tagInfo.Update();
            sdm.AcceptChanges();
          }
          break;
        default:
          break;
        }
      }
    }

    private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      // Fixed nodes carry an int Tag or no Tag and cannot be renamed. This is what lets the F2 key
      // call BeginEdit on any selected node.
      if (e.Node.Tag == null || e.Node.Tag.GetType().Name == "Int32") {
        e.CancelEdit = true;
      }
    }

    private void gameListView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      // Row 0 is ALL and has no GameInfo, so it cannot be dragged. With several rows selected,
      // only the first one's GameInfo is dragged.
      if (gameListView.SelectedItems.Count > 0 && gameListView.SelectedIndices[0] != 0) {
        GameInfo gameInfo = (GameInfo)gameListView.SelectedItems[0].Tag;
        gameListView.DoDragDrop(gameInfo, DragDropEffects.All);
      }
    }

    private void treeView_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(GameInfo))) {
        bool isAdded = false;

        // The drop point comes in screen coordinates and must be converted before GetNodeAt. A
        // drop anywhere other than a category node adds nothing, but the selection is still
        // restored below.
        TreeNode nodeAtPos = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
        if (nodeAtPos != null && nodeAtPos.Tag != null && nodeAtPos.Tag.GetType().Name == "CategoryInfo") {
          CategoryInfo ctInfo = (CategoryInfo)nodeAtPos.Tag;
          GameInfo gameInfo = (GameInfo)e.Data.GetData(typeof(GameInfo));

          // A game that is already linked to the category is ignored, so dropping it twice creates
          // no duplicate CgDataInfo.
          if (!sdm.ExistInCgDataInfo(ctInfo.CgID, gameInfo.GameID)) {
            this.Cursor = Cursors.WaitCursor;

            CgDataInfo cgDataInfo = sdm.NewCgDataInfo();
            cgDataInfo.Game = gameInfo;
            cgDataInfo.Category = ctInfo;
            cgDataInfo.Insert();
            sdm.AcceptChanges();
            isAdded = true;
            // The category node is rebuilt, and so is the unset-category node, because the number
            // shown in it changes when a game gets a category.
            RefreshCategoryNode(ctInfo.CgID);

            // 分類なしノードの再作成（バックアップ数）
            SetCategoryNode(treeView.Nodes["categoryNode"].Nodes["unsetCategoryNode"], null);

            this.Cursor = this.DefaultCursor;
          }        
        }

        // ノードの可視性維持によるセレクト
        if (dragStartNode == treeView.Nodes["categoryNode"].Nodes["unsetCategoryNode"] && isAdded) {
          dragStartNode = null;
          treeView.SelectedNode = treeView.Nodes["categoryNode"].Nodes["unsetCategoryNode"];
        } else if (dragStartNode != null) {
          treeView.SelectedNode = dragStartNode;
          dragStartNode = null;
        }
     } else if (e.Data.GetDataPresent(typeof(VersionInfo[]))) {
        bool isAdded = false;

        TreeNode nodeAtPos = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
        // Any node that is not a tag rejects the version array.
        if (nodeAtPos != null && nodeAtPos.Tag != null && nodeAtPos.Tag.GetType().Name == "TagInfo") {
          TagInfo tagInfo = (TagInfo)nodeAtPos.Tag;

          this.Cursor = Cursors.WaitCursor;

          // Versions that already carry the tag are skipped. For example, dropping three versions
          // when one is already tagged inserts two rows.
          foreach (VersionInfo verInfo in (VersionInfo[])e.Data.GetData(typeof(VersionInfo[]))) {
            if (!sdm.ExistInTagDataInfo(tagInfo.TagID, verInfo.VerID)) {
              TagDataInfo tagDataInfo = sdm.NewTagDataInfo();
              tagDataInfo.Tag = tagInfo;
              tagDataInfo.Version = verInfo;
              tagDataInfo.Insert();
              isAdded = true;
            }
          }
          // The commit and the node rebuild run once for the whole batch, and only if at least one
          // row was inserted.
          if (isAdded) {
            sdm.AcceptChanges();
            RefreshTagNode(tagInfo.TagID);
          }
          this.Cursor = this.DefaultCursor;
        }

        // A drag that started on searchNode returns to it after something was added, so the search
        // result list is rebuilt.
        if (dragStartNode == searchNode && isAdded) {
          dragStartNode = null;
          treeView.SelectedNode = searchNode;
        } else if (dragStartNode != null) {
          treeView.SelectedNode = dragStartNode;
          dragStartNode = null;
        }
      }
    }

    private void treeView_DragOver(object sender, DragEventArgs e)
    {
      // For accepted data, Effect keeps the Copy set in DragEnter, even over nodes that DragDrop
      // will ignore.
      if (e.Data.GetDataPresent(typeof(GameInfo)) || e.Data.GetDataPresent(typeof(VersionInfo[]))) {
        TreeNode nodeAtPos = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
        if (nodeAtPos != null) {
          // Selecting the node under the cursor gives hover feedback. It also fires AfterSelect,
          // which refilters the lists while dragging, so the original node is kept in dragStartNode.
          treeView.SelectedNode = nodeAtPos;
        }
      } else {
        e.Effect = DragDropEffects.None;
      }
    }

    private void treeView_DragEnter(object sender, DragEventArgs e)
    {
      // The selection is stored before DragOver starts moving it, so DragDrop or DragLeave can put
      // it back.
      dragStartNode = treeView.SelectedNode;

      if (e.Data.GetDataPresent(typeof(GameInfo))) {
        e.Effect = DragDropEffects.Copy;
        // The root that holds the valid targets is expanded, so categories or tags can be reached
        // while dragging.
        treeView.Nodes["categoryNode"].Expand();
      } else if (e.Data.GetDataPresent(typeof(VersionInfo[]))) {
        e.Effect = DragDropEffects.Copy;
        treeView.Nodes["tagNode"].Expand();
      } else {
        e.Effect = DragDropEffects.None;
      }
    }

    private void treeView_DragLeave(object sender, EventArgs e)
    {
      // If the drag leaves the tree, the selection goes back to where it was before the drag.
      // DragDrop does the same thing when the drop happens.
      treeView.SelectedNode = dragStartNode;
      dragStartNode = null;
    }

    private void ReSetPspListView()
    {
      Cursor.Current = Cursors.WaitCursor;

      pspListView.Items.Clear();

      // With no drive selected the list stays empty. The folder is the combo text followed by
      // PSP\SAVEDATA, so an item "E:\" gives "E:\PSP\SAVEDATA".
      if (driveSComboBox.SelectedIndex >= 0) {
        string saveDir = driveSComboBox.SelectedItem + "PSP\\SAVEDATA";
        AddItemsToListView(pspListView, sdFactory.GetSaveDataList(saveDir, true));
      }

      Cursor.Current = Cursors.Default;
    }

    private void driveSComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The choice is stored in pspdrives, so ReSetDriveCombo can select the same drive again
      // after the combo is rebuilt.
      pspdrives.Selected_drive = (string)driveSComboBox.SelectedItem;
      ReSetPspListView();
    }

    private void backupTSButton_Click(object sender, EventArgs e)
    {
      if (driveSComboBox.Items.Count > 0 && driveSComboBox.SelectedIndex >= 0) {
        this.Cursor = Cursors.WaitCursor;

        try {
          string backupDir = driveSComboBox.SelectedItem + "PSP\\SAVEDATA";
          // A null result means there was nothing to back up, so an information message is shown
          // and no node is added.
          BackupInfo bkInfo = sdFactory.CreateBackup(backupDir, true);

          if (bkInfo == null) {
            this.Cursor = this.DefaultCursor;
            Utils.ShowInfoMessageRes("NewSdNotFoundMsg");
          } else {
            TreeNode newBkNode = AddBackupNode(bkInfo);

            if (newBkNode != null) {
              treeView.SelectedNode = newBkNode;
            }

            // The PSP list is read again only when it already shows items.
            if (pspListView.Items.Count > 0) {
              ReSetPspListView();
            }
          }
        } catch (Exception ex) {
          // On any failure the exception is logged, the cursor is reset and an error is shown. The
          // return skips the final cursor reset, which has already been done.
          Utils.OutputExceptionLog(ex);
          this.Cursor = this.DefaultCursor;
          Utils.ShowErrorMessageRes("SdCopyErrorMsg");
          return;
        }

        this.Cursor = this.DefaultCursor;
      }
    }

    /// <summary>
    /// Windowsメッセージ処理
    /// </summary>
    protected override void WndProc(ref Message m) 
    {
      // The base handler runs first, so the form's normal message handling is not changed. Device
      // messages are then handled after it.
      base.WndProc(ref m);

      // デバイスに対する変更通知メッセージの場合
      if (m.Msg == PSPDrives.WM_DEVICECHANGE) {
        if ((int)m.WParam == PSPDrives.DBT_DEVICEARRIVAL) {
          // Add returns true only when the drive list changed, and only then are the combo and the
          // view updated.
          if (pspdrives.Add()) {
            ReSetDriveCombo();

            // Checking threePanelTSButton raises its CheckedChanged, which uncovers Panel2 of
            // splitContainer2. The window is also brought back if it was minimized or hidden.
            if (!userdata.Psp_view && userdata.Auto_psp_view) {
              threePanelTSButton.Checked = true;
              pspViewSMenuItem.Checked = true;
              threePanelVerMenuItem.Checked = true;

              ShowMainWindowsFromMinimizedState();
            }

            // 自動バックアップ処理
            if (userdata.AutoBackup) {
              try {
                this.Cursor = Cursors.WaitCursor;

                string backupDir = driveSComboBox.SelectedItem + "PSP\\SAVEDATA";
                // Save data is counted first, so a backup is created only when at least one item
                // is not stored yet. The same count is shown in the balloon.
                int unStoreCount = sdFactory.SearchUnstoredSaveData(backupDir, true);

                if (unStoreCount > 0) {
                  BackupInfo bkInfo = sdFactory.CreateBackup(backupDir, true);

                  if (bkInfo != null) {
                    TreeNode newBkNode = AddBackupNode(bkInfo);

                    if (newBkNode != null) {
                      treeView.SelectedNode = newBkNode;
                    }

                    if (pspListView.Items.Count > 0) {
                      ReSetPspListView();
                    }

                    // トレイバルーン（メッセージ）表示
                    notifyIcon.ShowBalloonTip(10, Utils.MsgRM.GetString("AutoSaveBaloonTitle"),
                    String.Format(Utils.MsgRM.GetString("AutoSaveBaloonMsg"), unStoreCount),
                    ToolTipIcon.Info);

                    // MainForm_Resize writes the XML only when the window becomes minimized. A
                    // backup made while the window is already minimized is therefore written out
                    // here.
                    if (WindowState == FormWindowState.Minimized) {
                      sdm.OutputXml();
                    }
                  }
                }

                this.Cursor = this.DefaultCursor;
              } catch (Exception ex) {
                Utils.OutputExceptionLog(ex);
                this.Cursor = this.DefaultCursor;
                Utils.ShowErrorMessageRes("SdCopyErrorMsg");
                return;
              }
            }
          }

        } else if ((int)m.WParam == PSPDrives.DBT_DEVICEREMOVECOMPLETE) {
          // Delete returns true only when the drive list changed. The PSP list is then read again
          // for whatever drive is still selected, or left empty.
          if (pspdrives.Delete()) {
            ReSetDriveCombo();
            ReSetPspListView();

            // The PSP panel is hidden only when the setting asks for it and no drive is left in
            // the combo.
            if (userdata.Auto_hide_psp_view && driveSComboBox.Items.Count <= 0) {
              threePanelTSButton.Checked = false;
              pspViewSMenuItem.Checked = false;
              threePanelVerMenuItem.Checked = false;
            }
          }
        }
      }
    }

    private void ReSetDriveCombo()
    {
      // The combo is rebuilt from the sorted keys, and the drive stored in pspdrives is selected
      // again.
      if (pspdrives.Drivelist.Count > 0) {
        SortedList driveList = pspdrives.Drivelist;

        driveSComboBox.Items.Clear();
        foreach(string key in driveList.GetKeyList()) {
          driveSComboBox.Items.Add(key);
        }

        driveSComboBox.SelectedItem = pspdrives.Selected_drive;

        backupTSButton.Enabled = true;

        // This is the same rule SelectVersion uses. Restore is enabled when the only-newest toggle
        // is disabled or checked. Otherwise restoreTSButton keeps the state it already had.
        if (!onlyNewestTSButton.Enabled || (onlyNewestTSButton.Enabled && onlyNewestTSButton.Checked)) {
          restoreTSButton.Enabled = true;
        }
        // Copying to the PSP needs a drive and at least one selected version.
        toPspVerMenuItem.Enabled = (listView.SelectedItems.Count > 0);

      } else {
        driveSComboBox.Items.Clear();
        driveSComboBox.SelectedIndex = -1;

        backupTSButton.Enabled = false;
        restoreTSButton.Enabled = false;
        toPspVerMenuItem.Enabled = false;
      }
      SetEnabledOfListCommands();
    }

    private void delBkTSMenuItem_Click(object sender, EventArgs e) {
      // cMenuForBkNode_Opening stored the node under the mouse in the menu's Tag, and that node is
      // the one deleted.
      TreeNode node = (TreeNode)this.cMenuForBkNode.Tag;
      DeleteBk(node);
    }

    private void DeleteBk(TreeNode node)
    {
      BackupInfo bkInfo = (BackupInfo)node.Tag;

      DialogResult dialogResult = Utils.ShowFormattedConfirmMessage("DelConfirmMsgA", bkInfo.Title);

      if (dialogResult == DialogResult.Yes)  {
        TreeNode selectedNode;

        // The next selection is picked before anything is removed: the previous sibling, then the
        // next sibling, then the parent. For example, deleting the only backup under a node
        // selects that node.
        if (node.PrevNode != null) {
          selectedNode = node.PrevNode;
        } else if (node.NextNode != null) {
          selectedNode = node.NextNode;
        } else {
          selectedNode = node.Parent;
        }

        // The selection moves away before the node and its row are deleted, so the deleted node is
        // never the selected one.
        treeView.SelectedNode = selectedNode;
        DeleteBackupNode(bkInfo.BkID);

        bkInfo.Delete();
        sdm.AcceptChanges();

        ResetRecentBackupNode();
      }
    }

    private void cMenuForBkNode_Opening(object sender, CancelEventArgs e)
    {
      // The right-clicked node is kept in the menu's Tag. The delete and properties handlers read
      // it from there, because the tree's selection may point to another node.
      cMenuForBkNode.Tag = treeView.GetNodeAt( treeView.PointToClient(Control.MousePosition) );
    }

    private void allAToolStripMenuItem_Click(object sender, EventArgs e) {
      SelectVersion(false);
    }

    private void curCToolStripMenuItem_Click(object sender, EventArgs e) {
      SelectVersion(true);
    }

    private void onlyNewestTSButton_Click(object sender, EventArgs e) {
      // The toolbar button and the menu item pass the opposite of their current check state, so
      // each click toggles the mode.
      SelectVersion(!onlyNewestTSButton.Checked);
    }

    private void onlyNewestVerMenuItem_Click(object sender, EventArgs e) {
      SelectVersion(!onlyNewestVerMenuItem.Checked);
    }

    /// <summary>
    /// 最新バージョンのみ変更処理
    /// </summary>
    private void SelectVersion(bool onlyNewest)
    {
      // The four controls are kept in step. The all and current menu items always show opposite
      // checks.
      this.allAToolStripMenuItem.Checked = !onlyNewest;
      this.curCToolStripMenuItem.Checked = onlyNewest;
      this.onlyNewestTSButton.Checked = onlyNewest;
      this.onlyNewestVerMenuItem.Checked = onlyNewest;

      // The mode is changed and the list refilled only when it really differs. For example, if
      // IsOnlyCurVer is false and onlyNewest is true, the test holds, the flag becomes true and
      // the list is rebuilt. Asking for the current mode again changes nothing.
      if (sdm.IsOnlyCurVer == !onlyNewest) {
        sdm.IsOnlyCurVer = onlyNewest;

        if (treeView.SelectedNode != null && treeView.SelectedNode.Tag != null) {
          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));  
        }
      }

      // Restore needs a drive, plus either a disabled toggle or only-newest mode. For example,
      // with a drive present and the toggle enabled but unchecked, restore is disabled.
      if ((driveSComboBox.Items.Count > 0 && !onlyNewestTSButton.Enabled) || (driveSComboBox.Items.Count > 0 && onlyNewestTSButton.Checked)) {
        restoreTSButton.Enabled = true;
      } else {
        restoreTSButton.Enabled = false;
      }
    }

    private void ChangeEnableSelectVersion(bool enabled)
    {
      // Work is done only when the enabled state really changes, so repeated calls for the same
      // kind of node leave the mode alone. For example, with only-newest checked in a category
      // view, moving to a backup saves true and shows every version. Going back to a category
      // checks only-newest again.
      if (onlyNewestVerMenuItem.Enabled != enabled) {
        if (enabled) {
          this.versionModeTSMenuItem.Enabled = true;
          this.onlyNewestTSButton.Enabled = true;
          this.onlyNewestVerMenuItem.Enabled = true;
          SelectVersion(bakOnlyNewestFlag);
        } else {
          bakOnlyNewestFlag = onlyNewestVerMenuItem.Checked;
          this.versionModeTSMenuItem.Enabled = false;
          this.onlyNewestTSButton.Enabled = false;
          this.onlyNewestVerMenuItem.Enabled = false;
          SelectVersion(false);
        }
      }
    }

    private void cMenuForCgNode_Opening(object sender, CancelEventArgs e)
    {
      TreeNode clickNode = treeView.GetNodeAt(treeView.PointToClient(Control.MousePosition));
      cMenuForCgNode.Tag = clickNode;

      TreeNode cgRoot = treeView.Nodes["categoryNode"];

      // The code treats index 0 under the category root as the fixed unset-category node, so user
      // categories start at index 1. For the root and the unset node, only the items this method
      // does not touch stay visible.
      if (clickNode == cgRoot) {
        // カテゴリベースノード
        delCgTSMenuItem.Visible = false;
        toolStripSeparator9.Visible = false;
        topCgTSMenuItem.Visible = false;
        upCgTSMenuItem.Visible = false;
        downCgTSMenuItem.Visible = false;
        bottomCgTSMenuItem.Visible = false;
        toolStripSeparator10.Visible = false;
        pCgMenuItem.Visible = false;

      } else if (clickNode == cgRoot.Nodes["unsetCategoryNode"]) {
        // 未分類ノード
        delCgTSMenuItem.Visible = false;
        toolStripSeparator9.Visible = false;
        topCgTSMenuItem.Visible = false;
        upCgTSMenuItem.Visible = false;
        downCgTSMenuItem.Visible = false;
        bottomCgTSMenuItem.Visible = false;
        toolStripSeparator10.Visible = false;
        pCgMenuItem.Visible = false;

      } else {
        delCgTSMenuItem.Visible = true;

        // A count above 2 means at least two user categories besides the fixed node, which is the
        // least that makes moving one meaningful. The first category cannot go up and the last
        // cannot go down.
        if (cgRoot.Nodes.Count > 2) {
          toolStripSeparator9.Visible = true;
          topCgTSMenuItem.Visible = true;
          upCgTSMenuItem.Visible = true;
          downCgTSMenuItem.Visible = true;
          bottomCgTSMenuItem.Visible = true;
          
          if (clickNode == cgRoot.Nodes[1]) {
            topCgTSMenuItem.Enabled = false;
            upCgTSMenuItem.Enabled = false;
            downCgTSMenuItem.Enabled = true;
            bottomCgTSMenuItem.Enabled = true;
          } else if (clickNode == cgRoot.Nodes[cgRoot.Nodes.Count - 1]) {
            topCgTSMenuItem.Enabled = true;
            upCgTSMenuItem.Enabled = true;
            downCgTSMenuItem.Enabled = false;
            bottomCgTSMenuItem.Enabled = false;
          } else {
            topCgTSMenuItem.Enabled = true;
            upCgTSMenuItem.Enabled = true;
            downCgTSMenuItem.Enabled = true;
            bottomCgTSMenuItem.Enabled = true;
          }
        } else {
          toolStripSeparator9.Visible = false;
          topCgTSMenuItem.Visible = false;
          upCgTSMenuItem.Visible = false;
          downCgTSMenuItem.Visible = false;
          bottomCgTSMenuItem.Visible = false;
        }

        toolStripSeparator10.Visible = true;
        pCgMenuItem.Visible = true;
      }
    }

    private void addCgTSMenuItem_Click(object sender, EventArgs e) {
      AddCategory();
    }

    private void AddCategory()
    {
      // The row is inserted and committed before the node is created, so the node's key and Tag
      // use the stored CgID. DispOrder starts as that ID, and UpdateDispOrder later rewrites it
      // from the node positions.
      CategoryInfo ctInfo = sdm.NewCategoryInfo();
      ctInfo.Category = Utils.MsgRM.GetString("DefNewCategoryStr");
      ctInfo.IconNo = 0;
      ctInfo.DispOrder = ctInfo.CgID;
      ctInfo.Memo = String.Empty;
      ctInfo.Insert();
      sdm.AcceptChanges();

      AddNodeAndEdit(treeView.Nodes["categoryNode"], ctInfo.CgID.ToString(), ctInfo.Category, ctInfo, ctInfo.Memo, cMenuForCgNode);
    }

    /// <summary>
    /// 新しいカテゴリ・タグのノードを追加し、名称編集に入る
    /// </summary>
    private void AddNodeAndEdit(TreeNode parentNode, string key, string text, object tag, string memo, ContextMenuStrip menu)
    {
      // The key is the ID as text, and the node is added at the end of parentNode. The parent is
      // expanded before BeginEdit so the new node can be seen while it is renamed. The name typed
      // by the user reaches the data through AfterLabelEdit.
      TreeNode node = new TreeNode(text);
      node.Name = key;
      node.Tag = tag;
      node.ToolTipText = memo;
      node.ContextMenuStrip = menu;
      parentNode.Nodes.Add(node);
      parentNode.Expand();
      // 直接名称編集に入る
      node.BeginEdit();
    }

    private void delCgTSMenuItem_Click(object sender, EventArgs e) {
      TreeNode node = (TreeNode)this.cMenuForCgNode.Tag;
      DeleteCategory(node);
    }

    private void DeleteCategory(TreeNode node)
    {
      CategoryInfo ctInfo = (CategoryInfo)node.Tag;
      // The unset-category node is rebuilt because games from a deleted category may no longer
      // have any category. This also happens when the confirmation is declined.
      DeleteNodeAndInfo(node, ctInfo, ctInfo.Category);
      // 分類なしノードの再作成（ゲーム数）
      SetCategoryNode(treeView.Nodes["categoryNode"].Nodes["unsetCategoryNode"], null);
    }

    /// <summary>
    /// カテゴリ・タグのノードと情報を削除する
    /// </summary>
    private void DeleteNodeAndInfo(TreeNode node, BaseInfo ctInfo, string name)
    {
      DialogResult dialogResult = Utils.ShowFormattedConfirmMessage("DelConfirmMsgA", name);

      if (dialogResult == DialogResult.Yes)  {
        // The neighbor is chosen before Remove, because PrevNode and NextNode are relative to the
        // siblings and are lost once the node is gone. For a first category, PrevNode is the fixed
        // node at index 0.
        TreeNode selectedNode;

        if (node.PrevNode != null) {
          selectedNode = node.PrevNode;
        } else if (node.NextNode != null) {
          selectedNode = node.NextNode;
        } else {
          selectedNode = node.Parent;
        }

        node.Remove();

        ctInfo.Delete();
        sdm.AcceptChanges();

        // The selection is set after the commit, so the refilter it triggers sees the data without
        // the deleted row.
        treeView.SelectedNode = selectedNode;
      }
    }

    private void delGameTSMenuItem_Click(object sender, EventArgs e)
    {
      DeleteGame();
    }

    private void DeleteGame()
    {
      // Only a single game row other than ALL can be deleted.
      if (gameListView.SelectedItems.Count == 1 && gameListView.SelectedIndices[0] != 0) {
        GameInfo gameInfo = (GameInfo)this.gameListView.SelectedItems[0].Tag;

        DialogResult dialogResult = Utils.ShowFormattedConfirmMessage("DelConfirmMsgC", gameInfo.Title);

        if (dialogResult == DialogResult.Yes)  {
          // GameInfo削除
          gameInfo.Delete();
          sdm.AcceptChanges();

          // After the delete, the filters are reset to show everything and all three lists are
          // refilled. RefreshAllNode then rebuilds the tree, whose counts may have changed.
          sdm.ResetViewFilter();
          AddItemsToGameListView(sdm.GameView);
          AddItemsToSdListView(sdm.SdView);
          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));

          RefreshAllNode();
        }
      }
    }

    private void delSdTSMenuItem_Click(object sender, EventArgs e)
    {
      DeleteSd();
    }

    private void DeleteSd()
    {
      // The same rules as DeleteGame apply, for one save-data row. The confirmation shows its
      // FolderName.
      if (sdListView.SelectedItems.Count == 1 && sdListView.SelectedIndices[0] != 0) {
        SaveDataInfo sdInfo = (SaveDataInfo)this.sdListView.SelectedItems[0].Tag;

        DialogResult dialogResult = Utils.ShowFormattedConfirmMessage("DelConfirmMsgC", sdInfo.FolderName);

        if (dialogResult == DialogResult.Yes)  {
          // SaveDataInfo削除
          sdInfo.Delete();
          sdm.AcceptChanges();

          sdm.ResetViewFilter();
          AddItemsToGameListView(sdm.GameView);
          AddItemsToSdListView(sdm.SdView);
          AddItemsToListView(listView, sdFactory.GetSaveDataList(sdm.VerView));

          RefreshAllNode();
        }
      }
    }

    private void MainForm_Resize(object sender, EventArgs e)
    {
      // restoreWindowState only ever holds Normal or Maximized, which is the state a restore from
      // the tray goes back to.
      if (WindowState != FormWindowState.Minimized) {
        // 通常・最大化時の状態を保存（最小化時は保存しない）
        restoreWindowState = WindowState;
      } else {
        // 最小化復帰時の分割基準に現状を反映
        // まとめてなのは各Panel1CollapsedによりSplitterMovedイベントが発生しない場合があったから
        vSplitterDistanceRatio = userdata.VSplitterDistanceRatio;
        // The two horizontal ratios are copied together with the vertical one, for the reason the
        // comment above gives.
        hSplitterDistanceRatio1 = userdata.HSplitterDistanceRatio1;
        hSplitterDistanceRatio2 = userdata.HSplitterDistanceRatio2;

        // sdm can still be null while the form is being set up, hence the check. Data is written
        // when the window is minimized and CheckDiffGram reports something to write.
        if (sdm != null && sdm.CheckDiffGram()) {
          sdm.OutputXml();
        }
      }
    }

    private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
    {
      try {
        // Saved as a ratio, so the layout scales with the window. For example, 300 of 1200 pixels
        // is 0.25. A zero size, such as while minimized, gives no ratio and is skipped.
        if (splitContainer1.Size.Width > 0) {
          userdata.VSplitterDistanceRatio = (double)splitContainer1.SplitterDistance / splitContainer1.Size.Width;
        }
      } catch {}
    }

    private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
    {
      try {
        // This is the same ratio as splitContainer1 but measured against the height: 150 of 600
        // pixels gives 0.25.
        if (splitContainer2.Size.Height > 0) {
          userdata.HSplitterDistanceRatio1 = (double)splitContainer2.SplitterDistance / splitContainer2.Size.Height;
        }
      } catch {}
    }

    private void splitContainer3_SplitterMoved(object sender, SplitterEventArgs e)
    {
      try {
        // Same as splitContainer2. These ratios are the ones copied into the fields when the
        // window is minimized.
        if (splitContainer3.Size.Height > 0) {
          userdata.HSplitterDistanceRatio2 = (double)splitContainer3.SplitterDistance / splitContainer3.Size.Height;
        }
      } catch {}
    }

    private void MainForm_Deactivate(object sender, EventArgs e)
    {
      // With HideInTaskbar set, a minimized window that loses focus is hidden, so only the tray
      // icon remains. ShowMainWindowsFromMinimizedState shows it again.
      if (userdata.HideInTaskbar && this.WindowState == FormWindowState.Minimized) {
        this.Hide();
      }
    }

    private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      ShowMainWindowsFromMinimizedState();
    }

    private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
    {
      // Only a left click restores the window. A double click with any button also restores it
      // through the handler above.
      if (e.Button == MouseButtons.Left) {
        ShowMainWindowsFromMinimizedState();
      }
    }

    private void ShowMainWindowsFromMinimizedState()
    {
      // Nothing is restored unless the window is minimized. Activate still runs afterwards, so a
      // window that is already open is brought to the front.
      if (WindowState == FormWindowState.Minimized) {
        base.ShowInTaskbar = true;
        this.Show();
        // restoreWindowState holds the last normal or maximized state, recorded by Resize.
        if (restoreWindowState != WindowState) {
          // 通常・最大化時の状態を反映
          try {
            // The window state is set first, so the containers have their final sizes before the
            // ratios are applied. For example, a width of 1000 and a ratio of 0.3 give a
            // SplitterDistance of 300.
            WindowState = restoreWindowState;

            // 最小化復帰時の分割基準を反映
            splitContainer1.SplitterDistance = (int)(splitContainer1.Size.Width * vSplitterDistanceRatio);
            // A collapsed Panel1 has no splitter to place, so its ratio is skipped.
            if (!splitContainer2.Panel1Collapsed) {
              splitContainer2.SplitterDistance = (int)(splitContainer2.Size.Height * hSplitterDistanceRatio1);
            }
            splitContainer3.SplitterDistance = (int)(splitContainer3.Size.Height * hSplitterDistanceRatio2);

            // 現在の分割比率を保存
            userdata.VSplitterDistanceRatio = (double)splitContainer1.SplitterDistance / splitContainer1.Size.Width;
            // The ratios are stored again from the distances actually applied, so userdata matches
            // what is on screen.
            userdata.HSplitterDistanceRatio1 = (double)splitContainer2.SplitterDistance / splitContainer2.Size.Height;
            userdata.HSplitterDistanceRatio2 = (double)splitContainer3.SplitterDistance / splitContainer3.Size.Height;
          } catch (Exception ex) {
            // A failure is logged together with the three ratios and leaves the window in whatever
            // state it has reached.
            Utils.OutputLog("debug", "window state change error!",
                            "vSplitterDistanceRatio=" + vSplitterDistanceRatio,
                            "hSplitterDistanceRatio1=" + hSplitterDistanceRatio1,
                            "hSplitterDistanceRatio2=" + hSplitterDistanceRatio2);

            Utils.OutputExceptionLog(ex);
          }
        }
      }

      this.Activate();
    }

    /// <summary>
    /// ３パネル表示切替えメニュー処理
    /// </summary>
    private void threePanelTSButton_Click(object sender, EventArgs e)
    {
      // The three check states are flipped separately, so they stay in step only if they already
      // were. The panel itself is changed in threePanelTSButton_CheckedChanged.
      threePanelTSButton.Checked = !threePanelTSButton.Checked;
      pspViewSMenuItem.Checked = !pspViewSMenuItem.Checked;
      threePanelVerMenuItem.Checked = !threePanelVerMenuItem.Checked;
    }

    private void pspViewSMenuItem_Click(object sender, EventArgs e)
    {
      threePanelTSButton_Click(sender, e);
    }

    /// <summary>
    /// ３パネル表示切替え処理
    /// </summary>
    private void threePanelTSButton_CheckedChanged(object sender, EventArgs e)
    {
      // Panel2 of splitContainer2 is shown only while the toolbar button is checked, whatever sets
      // that check.
      this.splitContainer2.Panel2Collapsed = !threePanelTSButton.Checked;
    }

    /// <summary>
    /// 終了メニューイベント処理
    /// </summary>
    private void exitNITSMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void endAplSMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// ウィンドウ復帰メニューイベント処理
    /// </summary>
    private void resizeNITSMenuItem_Click(object sender, EventArgs e)
    {
      ShowMainWindowsFromMinimizedState();
    }

    private void topCgTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForCgNode.Tag;
      // Index 1 is the first place after the fixed node at index 0, so a category never moves
      // above that node.
      if (node.Index != 1) {
        MoveNode(node, 1);
      }
    }

    private void upCgTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForCgNode.Tag;
      if (node.Index != 1) {
        MoveNode(node, node.Index - 1);
      }
    }

    private void downCgTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForCgNode.Tag;
      // The last index is the bottom. A category already there is not moved.
      if (node.Index != node.Parent.Nodes.Count - 1) {
        MoveNode(node, node.Index + 1);
      }
    }

    private void bottomCgTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForCgNode.Tag;
      if (node.Index != node.Parent.Nodes.Count - 1) {
        MoveNode(node, node.Parent.Nodes.Count - 1);
      }
    }


    private void MoveNode(TreeNode node, int toIndex)
    {
      TreeNode parent = node.Parent;
      // Insert uses the index after removal. Moving a node from index 2 down to 3 among five nodes
      // puts it after the node that was at 3. For the bottom, Count - 1 is worked out before
      // removal, so 4 of 5 becomes an append to the remaining four.
      parent.Nodes.Remove(node);
      parent.Nodes.Insert(toIndex, node);

      // Removing the node clears its selection, so it is selected again. The new order is not
      // saved here; UpdateDispOrder does that.
      treeView.SelectedNode = node;
    }


    private bool UpdateDispOrder()
    {
      bool result = false;

      TreeNode cgRoot = treeView.Nodes["categoryNode"];
      foreach (TreeNode node in cgRoot.Nodes) {
        // Categories are numbered from 0 after skipping the fixed node. For example, indices 1, 2
        // and 3 become DispOrder 0, 1 and 2. Tags below start at 0 from their own index.
        if (node.Index != 0) {
          CategoryInfo ctInfo = (CategoryInfo)node.Tag;

          if (ctInfo.DispOrder != node.Index - 1) {
            result = true;
            ctInfo.DispOrder = node.Index - 1;
            ctInfo.Update();
          }
        }
      }

      TreeNode tagRoot = treeView.Nodes["tagNode"];
      foreach (TreeNode node in tagRoot.Nodes) {
        TagInfo tagInfo = (TagInfo)node.Tag;

        if (tagInfo.DispOrder != node.Index) {
          result = true;
          tagInfo.DispOrder = node.Index;
          tagInfo.Update();
        }
      }

      // Only rows whose order changed are updated, and one commit covers all of them. The result
      // tells whether anything was written.
      if (result) {
        sdm.AcceptChanges();
      }

      return result;
    }

    private void pBkTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForBkNode.Tag;
      BackupInfo bkInfo = (BackupInfo)node.Tag;

      // The dialog receives userdata, sdm and the backup. The node is rebuilt only when the dialog
      // returns OK and reports changes.
      BkPropertiesForm bkPrpForm = new BkPropertiesForm();
      bkPrpForm.Userdata = userdata;
      bkPrpForm.Sdm = sdm;
      bkPrpForm.BkInfo = bkInfo;

      if (bkPrpForm.ShowDialog() == DialogResult.OK) {
        if (bkPrpForm.IsUpdated) {
          RefreshBackupNode(bkInfo.BkID);
        }
      }

      // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
      bkPrpForm.Dispose();
    }

    private void pCgMenuItem_Click(object sender, EventArgs e)
    {
      CategoryInfo ctInfo = (CategoryInfo)((TreeNode)this.cMenuForCgNode.Tag).Tag;
      // Only the category argument is passed; the tag argument is null. The node is rebuilt only
      // when something changed.
      if (ShowCgTagPropertiesForm(ctInfo, null)) {
        RefreshCategoryNode(ctInfo.CgID);
      }
    }

    private void pTagTSMenuItem_Click(object sender, EventArgs e)
    {
      TagInfo tagInfo = (TagInfo)((TreeNode)this.cMenuForTagNode.Tag).Tag;
      // Here only the tag is passed, and the category argument is null.
      if (ShowCgTagPropertiesForm(null, tagInfo)) {
        RefreshTagNode(tagInfo.TagID);
      }
    }

    /// <summary>
    /// カテゴリ・タグのプロパティを開き、変更があったかを返す
    /// </summary>
    private bool ShowCgTagPropertiesForm(CategoryInfo ctInfo, TagInfo tagInfo)
    {
      CgTagPropertiesForm prpForm = new CgTagPropertiesForm();
      prpForm.Sdm = sdm;
      prpForm.CgInfo = ctInfo;
      prpForm.TagInfo = tagInfo;
      // IsUpdated is read only when the dialog returned OK. The form is disposed before the result
      // is returned.
      bool isUpdated = (prpForm.ShowDialog() == DialogResult.OK && prpForm.IsUpdated);
      prpForm.Dispose();
      return isUpdated;
    }

    private void pGameTSMenuItem_Click(object sender, EventArgs e)
    {
      // The "ALL" row at index 0 carries no GameInfo.
      if (gameListView.SelectedItems.Count == 1 && gameListView.SelectedIndices[0] != 0) {
        GamePropertiesForm prpForm = new GamePropertiesForm();
        prpForm.Sdm = sdm;
        prpForm.GameInfo = (GameInfo)gameListView.SelectedItems[0].Tag;
        if (prpForm.ShowDialog() == DialogResult.OK && prpForm.IsUpdated) {
          // All the lists are refiltered for the current tree node, and the category nodes are
          // rebuilt, because changing a game may affect what they show.
          SetGameListView();
          RefreshCategoryNode();
        }
        prpForm.Dispose();
      }
    }

    private void pSdTSMenuItem_Click(object sender, EventArgs e)
    {
      // Only a single save-data row other than ALL has properties. After a change, only the lists
      // are refreshed.
      if (sdListView.SelectedItems.Count == 1 && sdListView.SelectedIndices[0] != 0) {
        SdPropertiesForm prpForm = new SdPropertiesForm();
        prpForm.Sdm = sdm;
        prpForm.SdInfo = (SaveDataInfo)sdListView.SelectedItems[0].Tag;
        if (prpForm.ShowDialog() == DialogResult.OK && prpForm.IsUpdated) {
          SetGameListView();
        }
        prpForm.Dispose();
      }
    }

    private void cMenuForTagNode_Opening(object sender, CancelEventArgs e)
    {
      TreeNode clickNode = treeView.GetNodeAt(treeView.PointToClient(Control.MousePosition));
      cMenuForTagNode.Tag = clickNode;

      TreeNode tagRoot = treeView.Nodes["tagNode"];
      // The tag root offers only add; a tag offers delete, moving and properties.
      bool isTag = (clickNode != tagRoot);
      // Tags have no fixed first node, so two tags are enough to move one.
      bool canMove = isTag && tagRoot.Nodes.Count > 1;

      delTagTSMenuItem.Visible = isTag;
      toolStripSeparator21.Visible = canMove;
      topTagTSMenuItem.Visible = canMove;
      upTagTSMenuItem.Visible = canMove;
      downTagTSMenuItem.Visible = canMove;
      bottomTagTSMenuItem.Visible = canMove;
      toolStripSeparator24.Visible = isTag;
      pTagTSMenuItem.Visible = isTag;

      if (canMove) {
        // For example, with three tags, right-clicking the one at index 2 enables top and up but
        // disables down and bottom.
        topTagTSMenuItem.Enabled = upTagTSMenuItem.Enabled = (clickNode.Index != 0);
        downTagTSMenuItem.Enabled = bottomTagTSMenuItem.Enabled = (clickNode.Index != tagRoot.Nodes.Count - 1);
      }
    }

    private void addTagTSMenuItem_Click(object sender, EventArgs e)
    {
      // The tag is built the same way as AddCategory builds a category. DispOrder starts as the
      // TagID until UpdateDispOrder rewrites it.
      TagInfo tagInfo = sdm.NewTagInfo();
      tagInfo.TagName = Utils.MsgRM.GetString("DefNewTagStr");
      tagInfo.IconNo = 0;
      tagInfo.DispOrder = tagInfo.TagID;
      tagInfo.Memo = String.Empty;
      tagInfo.Insert();
      sdm.AcceptChanges();

      AddNodeAndEdit(treeView.Nodes["tagNode"], tagInfo.TagID.ToString(), tagInfo.TagName, tagInfo, tagInfo.Memo, cMenuForTagNode);
    }

    private void delTagTSMenuItem_Click(object sender, EventArgs e)
    {
      DeleteTag((TreeNode)this.cMenuForTagNode.Tag);
    }

    private void DeleteTag(TreeNode node)
    {
      TagInfo tagInfo = (TagInfo)node.Tag;
      // Unlike a category delete, no other node is rebuilt afterwards.
      DeleteNodeAndInfo(node, tagInfo, tagInfo.TagName);
    }

    private void topTagTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForTagNode.Tag;
      // Tags have no fixed first node, so the top is index 0.
      if (node.Index != 0) {
        MoveNode(node, 0);
      }
    }

    private void upTagTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForTagNode.Tag;
      // A tag already at index 0 is not moved.
      if (node.Index != 0) {
        MoveNode(node, node.Index - 1);
      }
    }

    private void downTagTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForTagNode.Tag;
      // The last index is the bottom among tags. A tag already there is not moved.
      if (node.Index != node.Parent.Nodes.Count - 1) {
        MoveNode(node, node.Index + 1);
      }
    }

    private void bottomTagTSMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode)this.cMenuForTagNode.Tag;
      // Count - 1 is worked out before MoveNode removes the node, so the insert appends the node
      // at the end.
      if (node.Index != node.Parent.Nodes.Count - 1) {
        MoveNode(node, node.Parent.Nodes.Count - 1);
      }
    }

    /// <summary>
    /// キー操作：Deleteでフォーカスのあるリスト・ツリーの削除、F2でノード名の変更
    /// </summary>
    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
      // The first focused control in this order decides what the Delete key removes.
      if (e.KeyCode == Keys.Delete) {
        if (listView.Focused) {
          delVerMenuItem_Click(sender, e);
        } else if (pspListView.Focused) {
          delPspMenuItem_Click(sender, e);
        } else if (gameListView.Focused) {
          DeleteGame();
        } else if (sdListView.Focused) {
          DeleteSd();
        } else if (treeView.Focused && treeView.SelectedNode != null && treeView.SelectedNode.Tag != null) {
          TreeNode node = treeView.SelectedNode;
          switch (node.Tag.GetType().Name) {
          case "BackupInfo":
            DeleteBk(node);
            break;
          case "CategoryInfo":
            DeleteCategory(node);
            break;
          case "TagInfo":
            DeleteTag(node);
            break;
          }
        }
      } else if (e.KeyCode == Keys.F2 && treeView.Focused && treeView.SelectedNode != null) {
        // BeforeLabelEdit cancels the edit on fixed nodes.
        treeView.SelectedNode.BeginEdit();
      }
    }
  }
  #endregion
}
