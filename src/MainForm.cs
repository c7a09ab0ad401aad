/*
 * Holds the main window's field declarations: Windows Forms controls (menus, toolbars, a tree
 * view, several list views, split containers, a tray icon and folder dialogs), references to the
 * user data and data-manager objects, and view state such as splitter ratios, sort columns and
 * tree nodes kept during drag and search. Because the class is partial, every declaration of
 * MainForm shares these fields. None is assigned here, so each starts at its default until another
 * part of the class sets it. Dispose frees the component container first and then lets the base
 * Form release its window handle and child controls.
 */
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for non-control components: anything registered in it, for example through a
		/// component constructor that takes an IContainer, is disposed together with it in Dispose
		/// below. It stays null unless something assigns it, which is why Dispose checks it before
		/// use.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Like every reference field in this class, this starts as null, so any code that touches
		/// a control before it is created would throw NullReferenceException.
		/// </summary>
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStrip mainToolStrip;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ListView pspListView;
		private System.Windows.Forms.ToolStrip pspToolStrip;
		/// <summary>
		/// A ColumnHeader shows as a visible header only when its ListView is in Details view; in
		/// Tile view the ListView shows the matching subitems as extra text lines under the item
		/// label instead.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnTitle;
		private System.Windows.Forms.ColumnHeader columnSaveDate;
		private System.Windows.Forms.ColumnHeader columnSize;
		private System.Windows.Forms.ColumnHeader columnInfo;
		private System.Windows.Forms.ColumnHeader columnDesc;
		/// <summary>
		/// An ImageList supplies images by index or key to the controls it is assigned to, such as
		/// a ListView's LargeImageList, which the LargeIcon and Tile views draw from.
		/// </summary>
		private System.Windows.Forms.ImageList largeImageList;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.ToolStripMenuItem fileFToolStripMenuItem;
		/// <summary>
		/// A ToolStripSeparator only draws a dividing line between neighbouring items and cannot be
		/// selected or clicked.
		/// </summary>
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem endAplSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolTToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpHToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem versionSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportTSMenuItem;
		/// <summary>
		/// A FolderBrowserDialog instance keeps its SelectedPath between ShowDialog calls, so a
		/// separate dialog for import and for export lets each remember its own last folder.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog importFolderBrowserDialog;
		private System.Windows.Forms.ListView gameListView;
		private System.Windows.Forms.ListView sdListView;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		/// <summary>
		/// Hosts a ComboBox inside the toolbar; its SelectedIndex is -1 while nothing is selected,
		/// so code reading the selected item has to handle that case.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox driveSComboBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton backupTSButton;
		private System.Windows.Forms.ColumnHeader columnPTitle;
		private System.Windows.Forms.ColumnHeader columnPSaveDate;
		private System.Windows.Forms.ColumnHeader columnPSize;
		private System.Windows.Forms.ColumnHeader columnPInfo;
		private System.Windows.Forms.ColumnHeader columnPDesc;
		/// <summary>
		/// A ContextMenuStrip can be set on an individual TreeNode, and the TreeView then shows
		/// that menu rather than its own when that node is right-clicked.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip cMenuForBkNode;
		private System.Windows.Forms.ToolStripMenuItem delBkTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton helpTSButton;
		private System.Windows.Forms.ToolStripMenuItem viewVToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem versionModeTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allAToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem curCToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip cMenuForCgNode;
		private System.Windows.Forms.ToolStripMenuItem addCgTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delCgTSMenuItem;
		private System.Windows.Forms.ContextMenuStrip cMenuForGameList;
		private System.Windows.Forms.ToolStripMenuItem delGameTSMenuItem;
		private System.Windows.Forms.ContextMenuStrip cMenuForSdList;
		private System.Windows.Forms.ToolStripMenuItem delSdTSMenuItem;
		private System.Windows.Forms.ToolStripButton threePanelTSButton;
		/// <summary>
		/// Shows an icon in the notification area. It is a component, not a child control, so
		/// base.Dispose does not remove it through the Controls collection; it goes away only if it
		/// is disposed directly or through the components container.
		/// </summary>
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem topCgTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem upCgTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem downCgTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottomCgTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem pGameTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem pBkTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem pCgMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pSdTSMenuItem;
		/// <summary>
		/// A menu assigned to NotifyIcon.ContextMenuStrip opens when the tray icon is
		/// right-clicked.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip cMenuForNotifyIcon;
		private System.Windows.Forms.ToolStripMenuItem resizeNITSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem exitNITSMenuItem;
		private System.Windows.Forms.ToolStripButton restoreTSButton;
		private System.Windows.Forms.ToolStripButton importTSButton;
		private System.Windows.Forms.ToolStripButton exportTSButton;
		private System.Windows.Forms.ToolStripButton onlyNewestTSButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private System.Windows.Forms.ToolStripButton fileToPSPTSButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private System.Windows.Forms.ToolStripButton searchTSButton;
		private System.Windows.Forms.ToolStripMenuItem searchSMItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton optionTSButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem pspViewSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private System.Windows.Forms.ToolStripMenuItem tileViewMSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem thumbViewMSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailViewMSMenuItem;
		/// <summary>
		/// A ToolStripSplitButton has two parts: clicking the main part raises ButtonClick, while
		/// clicking the arrow only opens the drop-down list of items and does not raise
		/// ButtonClick.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton chgViewSSButton;
		private System.Windows.Forms.ToolStripMenuItem tileViewSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem thumbViewSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailViewSMenuItem;
		private System.Windows.Forms.ContextMenuStrip cMenuForListView;
		private System.Windows.Forms.ContextMenuStrip cMenuForPspListView;
		/// <summary>
		/// A separate instance from importFolderBrowserDialog, so the folder chosen here is
		/// remembered apart from the one chosen for import.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog exportFolderBrowserDialog;

		private System.Windows.Forms.ToolStripMenuItem sortVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortTitleVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortDateVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortSizeVerMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
		private System.Windows.Forms.ToolStripMenuItem pVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem expVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortInfoVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortDescVerMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		private System.Windows.Forms.ToolStripMenuItem toPspVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allSelectVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onlyNewestVerMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
		private System.Windows.Forms.ToolStripMenuItem searchVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionVerMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
		private System.Windows.Forms.ToolStripMenuItem chgViewVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tileViewVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem thumbViewVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailViewVerMenuItem;

		private System.Windows.Forms.ContextMenuStrip cMenuForTagNode;
		private System.Windows.Forms.ToolStripMenuItem addTagTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delTagTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
		private System.Windows.Forms.ToolStripMenuItem topTagTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem upTagTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem downTagTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottomTagTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
		private System.Windows.Forms.ToolStripMenuItem pTagTSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delPspMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
		private System.Windows.Forms.ToolStripMenuItem pPspMenuItem;

		private System.Windows.Forms.ToolStripMenuItem chgViewPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tilePspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem thumbPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortTitlePspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortDatePspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openFolderPspMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
		private System.Windows.Forms.ToolStripMenuItem sortSizePspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortInfoPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortDescPspMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
		private System.Windows.Forms.ToolStripMenuItem allSelectPspMenuItem;
		private System.Windows.Forms.ToolStripMenuItem versionNITSMenuItem;
		private System.Windows.Forms.ToolStripMenuItem threePanelVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delOldVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem delOtherVerMenuItem;
		private System.Windows.Forms.ToolStripMenuItem arrangeBkInfoTSMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem arrangeBkTSMenuItem;
		private System.Windows.Forms.ToolStripButton driveReloadPSButton;
		private System.Windows.Forms.ToolStripMenuItem exceptPspMenuItem;

		private UserDataSetting userdata;		// ユーザ保存データ
		private SaveDataManager sdm;			// データマネージャ
		/// <summary>
		/// A null reference until assigned, like userdata and sdm.
		/// </summary>
		private SaveDataFactory sdFactory;

		/// <summary>
		/// The last normal or maximized state, which a restore from the tray brings back.
		/// </summary>
		private System.Windows.Forms.FormWindowState restoreWindowState;		// ウィンドウステート
		/// <summary>
		/// Kept as fractions of the available size, not as pixel distances like SplitterDistance,
		/// so one value fits any window size: 0.3 of a 600-pixel height is 180 pixels, and 0.3 of
		/// 800 is 240. Each double starts at 0.0 until it is set.
		/// </summary>
		private double vSplitterDistanceRatio;							// 縦区切り線の高さ
		private double hSplitterDistanceRatio1;							// 横区切り線の位置
		private double hSplitterDistanceRatio2;

		/// <summary>
		/// Column indexes for the two list views. Int fields start at 0, so the first column counts
		/// as the sort column until another value is stored.
		/// </summary>
		private int listView_sorting_column;
		private int pspListView_sorting_column;

		// タグ・CGフォルダーへのドラッグ中、ドラッグ開始時に選択されていたノード
		private TreeNode dragStartNode;

		// 検索された現在のノード（最後に検索にヒットしたノード）
		private TreeNode searchNode;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when Dispose() is called explicitly and false when the call comes
			// from the finalizer, and other managed objects may already be finalized in that case,
			// so the container is released only on the explicit path.
			if( disposing )
			{
				// Guards the case where no component was ever added and the container was never
				// created.
				if( components != null )
				{
					components.Dispose();
				}
			}
			// Runs after the container is freed and in both paths, so the form's own handle and
			// its Controls children are released even when the call comes from the finalizer.
			base.Dispose( disposing );
		}
	}
}
