/*
 * Holds the user's settings for the main window and the save data lists, mostly as plain
 * properties with defaults, together with the search options object and a list of hidden name
 * entries. RestoreFormProperties puts the stored size and position back on the main form, clamped
 * to the screen, and applies the stored window state after load. StoreFormProperties reads those
 * values back, using the restore bounds when the form is not in its normal state. The hiding
 * checks test a size limit first, then walk the name list in order, so the first matching entry
 * wins.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace PSP_SAVEDATA_BANK
{
    public class UserDataSetting
    {
        public UserDataSetting()
        {
        }


        #region フィールド

        /// <summary>
        /// The default root lies under the program's startup folder, in a folder named for the
        /// logged-on user and then SAVEDATA_BACKUP, joined with backslashes.
        /// </summary>
        private string dataRoot = Application.StartupPath + "\\" + Environment.UserName + "\\" + "SAVEDATA_BACKUP";
        private int recentNum = 5;
        private string selectedNode = string.Empty;
        private int selectedGameNum = 0;
        private int selectedSdNum = 0;
        private bool isShownOnlyNewest = true;
        private bool autoBackup = false;
        /// <summary>
        /// A new search options object is created here, so SearchOption is not null unless it is
        /// set to null.
        /// </summary>
        private SearchOptFactory searchOption = new SearchOptFactory();
        private bool delEmptyBkInfo = true;
        private bool delRepetitionBkInfo = true;
        private bool delIncludeOtherBkInfo = false;
        /// <summary>
        /// Size limit in megabytes for hiding save data. Zero, the default, or any negative value
        /// turns it off, since IsMatchExceptedSaveData checks limitSize &gt; 0.
        /// </summary>
        private int limitSize = 0;
        /// <summary>
        /// Holds ExceptedSaveDataName items, and their order decides which entry is returned when
        /// several match.
        /// </summary>
        private ArrayList exceptedSaveData = new ArrayList();
        /// <summary>
        /// The position defaults to the top-left corner, (0, 0).
        /// </summary>
        private Point mainFormLocation = new Point(0, 0);
        /// <summary>
        /// Together with a stored Minimized state, this takes the form off the taskbar when it is
        /// restored.
        /// </summary>
        private bool hideInTaskbar = true;
        private FormWindowState mainFormWState = FormWindowState.Normal;
        /// <summary>
        /// This is Size.Empty until StoreFormProperties has run, so a first restore passes a 0 by 0
        /// size to the form.
        /// </summary>
        private Size mainFormSize = Size.Empty;
        private double hSplitterDistanceRatio1 = 0.0d;
        private double hSplitterDistanceRatio2 = 0.0d;
        private double vSplitterDistanceRatio = 0.0d;
        private bool psp_view = true;
        private bool auto_psp_view = true;
        private bool auto_hide_psp_view = false;
        private bool backupIsExpanded = true;
        private bool recentBackupIsExpanded = true;
        private bool allBackupIsExpanded = true;
        private bool importIsExpanded = true;
        private bool recentImportIsExpanded = true;
        private bool allImportIsExpanded = true;
        private bool categoryIsExpanded = true;
        private bool tagIsExpanded = true;
        /// <summary>
        /// The list layout defaults to tile view.
        /// </summary>
        private View listViewMode = View.Tile;
        private int columnTitleWidth = 168;
        private int columnSaveDateWidth = 103;
        private int columnSizeWidth = 59;
        private int columnInfoWidth = 96;
        private int columnDescWidth = 60;
        /// <summary>
        /// The ColumnP widths start at the same values as the five widths above and are kept apart
        /// from them.
        /// </summary>
        private int columnPTitleWidth = 168;
        private int columnPSaveDateWidth = 103;
        private int columnPSizeWidth = 59;
        private int columnPInfoWidth = 96;
        private int columnPDescWidth = 60;
        /// <summary>
        /// Each list keeps its own sort column index and order, and both start at the first column,
        /// ascending.
        /// </summary>
        private int sortColumnOfListView = 0;
        private SortOrder sortOrderOfListView = SortOrder.Ascending;
        private int sortColumnOfPspListView = 0;
        private SortOrder sortOrderOfPspListView = SortOrder.Ascending;
        #endregion


        #region プロパティ
        public string DataRoot
        {
            get { return dataRoot; }
            set { dataRoot = value; }
        }

        public int RecentNum
        {
            get { return recentNum; }
            set { recentNum = value; }
        }

        public string SelectedNode
        {
            get { return selectedNode; }
            set { selectedNode = value; }
        }

        public int SelectedGameNum
        {
            get { return selectedGameNum; }
            set { selectedGameNum = value; }
        }

        public int SelectedSdNum
        {
            get { return selectedSdNum; }
            set { selectedSdNum = value; }
        }

        public bool IsShownOnlyNewest
        {
            get { return isShownOnlyNewest; }
            set { isShownOnlyNewest = value; }
        }

        public bool AutoBackup
        {
            get { return autoBackup; }
            set { autoBackup = value; }
        }

        public SearchOptFactory SearchOption
        {
            get { return searchOption; }
            set { searchOption = value; }
        }

        public bool DelEmptyBkInfo
        {
            get { return delEmptyBkInfo; }
            set { delEmptyBkInfo = value; }
        }

        public bool DelRepetitionBkInfo
        {
            get { return delRepetitionBkInfo; }
            set { delRepetitionBkInfo = value; }
        }

        public bool DelIncludeOtherBkInfo
        {
            get { return delIncludeOtherBkInfo; }
            set { delIncludeOtherBkInfo = value; }
        }

        public int LimitSize
        {
            get { return limitSize; }
            set { limitSize = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(Type=typeof(ExceptedSaveDataName))]
        public ArrayList ExceptedSaveData
        {
            get { return exceptedSaveData; }
            set { exceptedSaveData = value;}
        }

        public Point MainFormLocation
        {
            get { return mainFormLocation; }
            set { mainFormLocation = value; }
        }

        public FormWindowState MainFormWState
        {
            get { return mainFormWState; }
            set { mainFormWState = value; }
        }

        public bool HideInTaskbar
        {
            get { return hideInTaskbar; }
            set { hideInTaskbar = value; }
        }

        public Size MainFormSize
        {
            get { return mainFormSize; }
            set { mainFormSize = value; }
        }

        public double HSplitterDistanceRatio1
        {
            get { return hSplitterDistanceRatio1; }
            set { hSplitterDistanceRatio1 = value; }
        }

        public double HSplitterDistanceRatio2
        {
            get { return hSplitterDistanceRatio2; }
            set { hSplitterDistanceRatio2 = value; }
        }

        public double VSplitterDistanceRatio
        {
            get { return vSplitterDistanceRatio; }
            set { vSplitterDistanceRatio = value; }
        }

        public bool Psp_view
        {
            get { return psp_view; }
            set { psp_view = value; }
        }

        public bool Auto_psp_view
        {
            get { return auto_psp_view; }
            set { auto_psp_view = value; }
        }

        public bool Auto_hide_psp_view
        {
            get { return auto_hide_psp_view; }
            set { auto_hide_psp_view = value; }
        }

        public bool BackupIsExpanded
        {
            get { return backupIsExpanded; }
            set { backupIsExpanded = value; }
        }

        public bool RecentBackupIsExpanded
        {
            get { return recentBackupIsExpanded; }
            set { recentBackupIsExpanded = value; }
        }

        public bool AllBackupIsExpanded
        {
            get { return allBackupIsExpanded; }
            set { allBackupIsExpanded = value; }
        }

        public bool ImportIsExpanded
        {
            get { return importIsExpanded; }
            set { importIsExpanded = value; }
        }

        public bool RecentImportIsExpanded
        {
            get { return recentImportIsExpanded; }
            set { recentImportIsExpanded = value; }
        }

        public bool AllImportIsExpanded
        {
            get { return allImportIsExpanded; }
            set { allImportIsExpanded = value; }
        }

        public bool CategoryIsExpanded
        {
            get { return categoryIsExpanded; }
            set { categoryIsExpanded = value; }
        }

        public bool TagIsExpanded
        {
            get { return tagIsExpanded; }
            set { tagIsExpanded = value; }
        }

        public View ListViewMode
        {
            get { return listViewMode; }
            set { listViewMode = value; }
        }

        public int ColumnTitleWidth
        {
            get { return columnTitleWidth; }
            set { columnTitleWidth = value; }
        }

        public int ColumnSaveDateWidth
        {
            get { return columnSaveDateWidth; }
            set { columnSaveDateWidth = value; }
        }

        public int ColumnSizeWidth
        {
            get { return columnSizeWidth; }
            set { columnSizeWidth = value; }
        }

        public int ColumnInfoWidth
        {
            get { return columnInfoWidth; }
            set { columnInfoWidth = value; }
        }

        public int ColumnDescWidth
        {
            get { return columnDescWidth; }
            set { columnDescWidth = value; }
        }

        public int ColumnPTitleWidth
        {
            get { return columnPTitleWidth; }
            set { columnPTitleWidth = value; }
        }

        public int ColumnPSaveDateWidth
        {
            get { return columnPSaveDateWidth; }
            set { columnPSaveDateWidth = value; }
        }

        public int ColumnPSizeWidth
        {
            get { return columnPSizeWidth; }
            set { columnPSizeWidth = value; }
        }

        public int ColumnPInfoWidth
        {
            get { return columnPInfoWidth; }
            set { columnPInfoWidth = value; }
        }

        public int ColumnPDescWidth
        {
            get { return columnPDescWidth; }
            set { columnPDescWidth = value; }
        }

        public int SortColumnOfListView
        {
            get { return sortColumnOfListView; }
            set { sortColumnOfListView = value; }
        }

        public SortOrder SortOrderOfListView
        {
            get { return sortOrderOfListView; }
            set { sortOrderOfListView = value; }
        }

        public int SortColumnOfPspListView
        {
            get { return sortColumnOfPspListView; }
            set { sortColumnOfPspListView = value; }
        }

        public SortOrder SortOrderOfPspListView
        {
            get { return sortOrderOfPspListView; }
            set { sortOrderOfPspListView = value; }
        }
        #endregion

        // FormLocationのプロパティ設定処理
        public void RestoreFormProperties(MainForm mForm)
        {
            // Works on local copies of the stored bounds, so the stored values stay as saved while
            // the copies are clamped.
            int x = mainFormLocation.X;
            int y = mainFormLocation.Y;
            int w = mainFormSize.Width;
            int h = mainFormSize.Height;
            // Width and height are capped first, so the later moves, screen size minus w or h,
            // never give a negative x or y. For example, screen 1920x1080 and stored 2000x900 at
            // (-50, 300) become 1920x900 at (0, 180).
            if (w > Screen.GetBounds(mForm).Width)
            {
                w = Screen.GetBounds(mForm).Width;
            }
            if (h > Screen.GetBounds(mForm).Height)
            {
                h = Screen.GetBounds(mForm).Height;
            }
            // xが負の場合は0とする
            if (x < 0)
            {
                x = 0;
            }
            // yが負の場合は0とする
            if (y < 0)
            {
                y = 0;
            }
            // フォームの右下座標がデスクトップをはみ出る場合は、x,yを調整してはみ出ないようにする
            if (x + w > Screen.GetBounds(mForm).Width)
            {
                // Only the screen's Width and Height are used, so these checks treat the screen's
                // left and top edges as 0.
                x = Screen.GetBounds(mForm).Width - w;
            }
            if (y + h > Screen.GetBounds(mForm).Height)
            {
                y = Screen.GetBounds(mForm).Height - h;
            }
            mForm.Size = new Size(w, h);
            mForm.Location = new Point(x, y);

            // The state and the taskbar entry are applied once Load has returned: Mono ignores a
            // state set while the form loads and never maps a handle re-created then. The taskbar
            // entry goes first, so its re-created handle is not made minimized.
            mForm.BeginInvoke((MethodInvoker)delegate
            {
                // WindowState=最小化でかつ、タスクトレイに最小化の場合はShowInTaskbar=falseとする
                if (mainFormWState == FormWindowState.Minimized && hideInTaskbar == true)
                {
                    mForm.ShowInTaskbar = false;
                }
                // GetCommandLineArgs includes the program path first. Array.IndexOf looks for an
                // argument exactly equal to Program.SMALL_OPTION, and when one is found it wins
                // over the stored state.
                if (Array.IndexOf<string>(Environment.GetCommandLineArgs(), Program.SMALL_OPTION) != -1)
                {// "-s"が指定された場合は最小化で起動する
                    mForm.WindowState = FormWindowState.Minimized;
                }
                else
                {
                    mForm.WindowState = mainFormWState;
                }
            });
        }

        // FormLocationのプロパティ格納処理
        public void StoreFormProperties(MainForm mForm)
        {
            // The state is taken as it is, so a minimized or maximized form comes back that way
            // next time.
            mainFormWState = mForm.WindowState;
            // 現在のWindowStateが通常の場合
            if (mForm.WindowState == System.Windows.Forms.FormWindowState.Normal)
            {
                mainFormLocation = mForm.Location;
                mainFormSize = mForm.Size;
            }
            else
            {
                // While the form is minimized or maximized, Location and Size describe that state,
                // so RestoreBounds gives the normal-window bounds that RestoreFormProperties later
                // clamps and applies.
                mainFormLocation = mForm.RestoreBounds.Location;
                mainFormSize = mForm.RestoreBounds.Size;
            }
        }

        // 指定したセーブ名がExceptedListに含まれているかチェック
        public bool IsMatchExceptedSaveData(string sdName)
        {
            // Any entry matching the name makes this true, and the first match found is enough.
            return (GetMatchingExceptedSaveData(sdName) != null);
        }

        // 指定したセーブデータが非表示対象化の判定
        public bool IsMatchExceptedSaveData(SaveData sd)
        {
            // Example: limitSize 10 hides sizes of 10485760 and up. The product is long, so any
            // limit stays in range.
            if ((limitSize > 0) && (sd.Size >= (limitSize * 1048576L)))
            {
                // A size hit returns here before any name is tested, so large save data is hidden
                // even with no matching entry.
                return true;
            }
            // Otherwise only the save data ID string is tested against the name list.
            return IsMatchExceptedSaveData(sd.SaveDataIDstr);
        }            

        // 指定したセーブ名に対応する非表示リスト内要素を返す
        public ExceptedSaveDataName GetMatchingExceptedSaveData(string sdName)
        {
            // Scans in list order and returns the first entry whose IsMatch holds, so an earlier
            // part-match entry is returned even if a later entry fully matches the same name. Each
            // item must be an ExceptedSaveDataName, because the foreach casts it.
            foreach (ExceptedSaveDataName sdn in exceptedSaveData)
            {
                if (sdn.IsMatch(sdName))
                {
                    return sdn;
                }
            }
            // A null result means no entry matched, including when the list is empty.
            return null;
        }

        // 指定したセーブデータに対応する非表示リスト内要素を返す
        public ExceptedSaveDataName GetMatchingExceptedSaveData(SaveData sd)
        {
            // Runs the same scan, using the save data ID string as the name.
            return GetMatchingExceptedSaveData(sd.SaveDataIDstr);
        }

        // 指定した非表示リスト要素が登録されているかをチェック
        public bool IsExist(ExceptedSaveDataName targetExSdn)
        {
            foreach (ExceptedSaveDataName sdn in exceptedSaveData)
            {
                // This compares references, as the class declares no == operator. An entry with
                // equal text and pattern held in another instance does not count, and an empty
                // list gives false.
                if (sdn == targetExSdn)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
