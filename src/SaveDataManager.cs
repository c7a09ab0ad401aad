using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Globalization;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK {
/// <summary>
/// the class for managing SaveDataBank's data.
/// 
/// note: this class manages Read/Write of Aplication Settings.
/// </summary>
public class SaveDataManager {
    // Database File Name
    //// change user ID depend by user environment
    //
    private string dbFile = Application.StartupPath + @"\pspsdb_data." + Environment.UserName + ".xml";

    // Root of DataSet
    //
    private DataSet dataSet = new DataSet("PspSaveDataBankV1");

    // DataView for T_GameInfo Table
    //
    private DataView gameView;
    /// <summary>
    /// The root DataSet is exposed directly, so callers can change any table; WriteDiffGram only
    /// journals changes that are still pending when AcceptChanges runs.
    /// </summary>
    public DataSet DataSet { get { return dataSet;} }
    public DataView GameView { get { return gameView;} }
    /// <summary>
    /// GameView keeps whatever filter the view last got; InitGameView first puts back the stored
    /// base filter, dropping any narrowing added since. The view object is shared, so every holder
    /// sees the change.
    /// </summary>
    public DataView InitGameView {
        get {
            gameView.RowFilter = defFilterForGameView;
            return gameView;
        }
    }

    // DataView for T_SaveDataInfo Table
    //
    private DataView sdView;
    public DataView SdView { get { return sdView;} }
    public DataView InitSdView {
        get {
            // Save data have no current-version wrapping, so the base filter is applied as stored.
            sdView.RowFilter = defFilterForSdView;
            return sdView;
        }
    }

    // DataView for T_VersionInfo Table
    //
    private DataView verView;
    /// <summary>
    /// When true, every filter given to the version view goes through GetVerFilterStr, which limits
    /// it to each save data's current version.
    /// </summary>
    private bool isOnlyCurVer = false;
    public DataView VerView { get { return verView;} }
    public DataView InitVerView {
        get {
            // Passing the base filter through GetVerFilterStr keeps the current-version limit, if
            // it is on, after the reset.
            verView.RowFilter = GetVerFilterStr(defFilterForVerView);
            return verView;
        }
    }
    public bool IsOnlyCurVer {
        get { return isOnlyCurVer; }
        set {
            // The filter is rebuilt only on a real change, from nowFilterForVerView, the last
            // unwrapped filter given to the version view, so narrowing from AddFilterByGameID or
            // AddFilterBySdID survives the switch.
            if (isOnlyCurVer != value) {
                isOnlyCurVer = value;
                verView.RowFilter = GetVerFilterStr(nowFilterForVerView);
            }
        }
    }

    // others
    //
    private UserDataSetting userdata;
    /// <summary>
    /// The def strings hold each view's base filter from the last ResetViewFilter call; the
    /// AddFilterBy methods combine with them without changing them, and an empty string means no
    /// filter.
    /// </summary>
    private string defFilterForGameView = string.Empty;
    private string defFilterForSdView = string.Empty;
    private string defFilterForVerView = string.Empty;
    /// <summary>
    /// Holds the last filter passed to GetVerFilterStr before any current-version wrapping, so the
    /// version view can be rebuilt when IsOnlyCurVer changes.
    /// </summary>
    private string nowFilterForVerView = string.Empty;

    // ===========================================================
    // Constructor/Destructor
    // ===========================================================
    public SaveDataManager(UserDataSetting userdata) {
        // Used only by the version deletion handler, for the root folder that version data lives
        // under.
        this.userdata = userdata;

        // ====
        if (File.Exists(dbFile)) {
            // The file name carries Environment.UserName, so each account keeps its own database
            // in the startup folder. OutputXml writes the schema inline, so reading it back brings
            // the tables from the file rather than from MakeSchema.
            dataSet.ReadXml(dbFile);
            // Accepting right after loading marks every loaded row unchanged, so GetChanges and
            // the next journal file hold only edits made in this session.
            dataSet.AcceptChanges();
        } else {
            // Only when no database file exists is the schema built in code.
            MakeSchema();
        }

        // With constraints enforced, unique keys and the foreign keys created by the relations are
        // checked on each change, and a violating edit throws.
        dataSet.EnforceConstraints = true;

        // ====
        DataViewManager vManager = dataSet.DefaultViewManager;

        // create view with schema
        //
        vManager.DataViewSettings["T_CategoryInfo"].Sort = "DispOrder ASC";
        // These per-table settings are copied into each view that CreateDataView makes from this
        // manager, so they must be set before the views below are created.
        vManager.DataViewSettings["T_CgDataInfo"].Sort = "CgID ASC, GameID ASC";
        // Games sort by title, then those in the most categories and with the most save data
        // first; CgRefNum and SdRefNum are counts computed in MakeSchema.
        vManager.DataViewSettings["T_GameInfo"].Sort = "Title ASC, CgRefNum DESC, SdRefNum DESC";
        vManager.DataViewSettings["T_SaveDataInfo"].Sort = "GameID ASC, FolderName ASC, VerRefNum DESC";
        // Versions not from the PSP come first, since false sorts before true, then higher save
        // data ids, newest save first and most backups first.
        vManager.DataViewSettings["T_VersionInfo"].Sort = "FromPSP ASC, SdID DESC, SaveDate DESC, BkRefNum DESC";
        vManager.DataViewSettings["T_BackupInfo"].Sort = "FromPSP ASC, BkDate DESC";
        vManager.DataViewSettings["T_BkDataInfo"].Sort = "BkID ASC";
        vManager.DataViewSettings["T_TagInfo"].Sort = "DispOrder ASC";
        vManager.DataViewSettings["T_TagDataInfo"].Sort = "TagID ACS";

        // Only these three views are kept and filtered here; the other sort settings only matter
        // to other views made from this manager.
        gameView = vManager.CreateDataView(dataSet.Tables["T_GameInfo"]);
        sdView = vManager.CreateDataView(dataSet.Tables["T_SaveDataInfo"]);
        // The handler hooked below runs for each version row deletion, including those made by
        // DeleteOtherVersionInfoes.
        verView = vManager.CreateDataView(dataSet.Tables["T_VersionInfo"]);

        // ==== Event Handler
        dataSet.Tables["T_VersionInfo"].RowDeleting += new DataRowChangeEventHandler(VersionInfo_RowDeleting);
    }

    /// <summary>
    /// Runs before a version row is removed, while the row and its parent are still readable. It
    /// hands the version's data folder, DataRoot plus the folder VersionInfo reports, to the
    /// recycle-bin helper and, if the row was its save data's current version, points CurVerID at
    /// the version GetNextCurrentVersionInfo picks. Any exception is logged and swallowed, so the
    /// row deletion goes ahead even when the folder or update step fails.
    /// </summary>
    protected void VersionInfo_RowDeleting(Object sender, DataRowChangeEventArgs e) {
        VersionInfo verInfo = new VersionInfo(e.Row);
        // Without a save data row the handler returns before deleting any folder or changing save
        // data.
        if (verInfo.SaveData == null) { return; }

        // 1. delete folder of saving version data
        try {
            Utils.DeleteFolderToRecycleBin(userdata.DataRoot + @"\" + verInfo.GetDataFolder(), true);

        // 2. update SaveDataInfo
            if (verInfo.IsCurrent) {
                SaveDataInfo sdInfo = verInfo.SaveData;
                // The deleting row is still in the table at this point, so it takes part in the
                // lookup, which skips the newest PSP version and takes the second newest. Example:
                // PSP versions saved at times 30, 20 and 10 give the one from 20.
                VersionInfo nextVer = GetNextCurrentVersionInfo(sdInfo.SdID);

                // With fewer than two PSP versions there is no replacement, and CurVerID keeps its
                // old value.
                if (nextVer != null) {
                    sdInfo.CurVerID = nextVer.VerID;
                    sdInfo.Commit();
                }
            }

        } catch (Exception err) {
            Utils.OutputExceptionLog(err);
        }
    }

    /// <summary>
    /// Writes the full database when the caller asks for it or when journal files are still on
    /// disk, so journaled edits are folded into the main file; exceptions from OutputXml pass back
    /// to the caller.
    /// </summary>
    public void Dispose(bool doOutput) {
        try {
            if (doOutput || CheckDiffGram()) {
                OutputXml();
            }
        } catch (Exception e) { throw e; }
    }

    // ===========================================================
    // General Methods
    // ===========================================================
    public void OutputXml() {
        // Writes the whole DataSet over the database file, then deletes this user's journal files,
        // whose changes the new file now holds. The order matters: if the write throws, the
        // journals stay for RecoverByDiffGram.
        try {
            // ==== make backup file
            //
            if (File.Exists(dbFile)) {
                try {
                    // The previous database is copied to a .bak file beside it, overwriting any
                    // older copy; a failed copy only shows a message and the write still goes
                    // ahead.
                    File.Copy(dbFile, dbFile + ".bak", true);
                } catch {
                    Utils.ShowFormattedErrorMessage("WriteFileErrorMsgFormat", dbFile + ".bak");
                }
            }

            // ==== output xml
            //
            dataSet.WriteXml(dbFile, XmlWriteMode.WriteSchema);

            // ==== delete diff_data files
            //
            foreach (string pathName in Directory.GetFiles(Application.StartupPath, "diff_data_*." + Environment.UserName + ".xml")) {
                // The pattern diff_data_*.<user>.xml matches the names WriteDiffGram gives, so
                // other users' journals in the same folder are left alone.
                File.Delete(pathName);
            }

        } catch (Exception err) {
            throw err;
        }
    }

    /// <summary>
    /// True when any journal file of this user is still on disk, whether from this session or an
    /// earlier run.
    /// </summary>
    public bool CheckDiffGram() {
        string[] pathList = Directory.GetFiles(Application.StartupPath, "diff_data_*." + Environment.UserName + ".xml");
        return (pathList.Length > 0);
    }

    /// <summary>
    /// The order is required: WriteDiffGram reads the pending changes with GetChanges, and the
    /// DataSet's AcceptChanges then clears them, so swapping the two would journal nothing. If the
    /// journal write throws, the changes stay pending.
    /// </summary>
    public void AcceptChanges() {
        try {
            WriteDiffGram();
            dataSet.AcceptChanges();
        } catch (Exception err) {
            throw err;
        }
    }

    /// <summary>
    /// Writes only rows added, changed or deleted since the last accept, as a DiffGram that keeps
    /// both original and current values. GetChanges returns null when nothing is pending, and then
    /// no file is made.
    /// </summary>
    public void WriteDiffGram() {
        try {
            DataSet subDS = dataSet.GetChanges();

            if (subDS != null) {
                // The name carries UtcNow.Ticks padded to 19 digits, the full width of a long, so
                // names and parsed stamps order by time; for user u, ticks 42 give
                // diff_data_0000000000000000042.u.xml.
                string pathName = Application.StartupPath + @"\" +
                    string.Format("diff_data_{0:d19}.{1}.xml", DateTime.UtcNow.Ticks, Environment.UserName);
                subDS.WriteXml(pathName, XmlWriteMode.DiffGram);
            }
        } catch (Exception err) {
            // Failures are logged here and still passed to the caller.
            Utils.OutputExceptionLog(err);
            throw err;
        }
    }

    /// <summary>
    /// Replays journal files onto the loaded DataSet. Only journals whose creation time is later
    /// than the database file's are replayed; if any are, the closing OutputXml writes the merged
    /// database and deletes all of this user's journals, replayed or not.
    /// </summary>
    public void RecoverByDiffGram() {
        try {
            string[] pathList =
                Directory.GetFiles(Application.StartupPath, "diff_data_*." + Environment.UserName + ".xml");
            if (pathList.Length > 0) {
                // sort filename
                SortedList xmlList = new SortedList();
                DateTime dbFileLTime = File.GetCreationTime(dbFile);

                foreach (string pathName in pathList) {
                    // compare creation time to the database file
                    //
                    if (File.GetCreationTime(pathName) > dbFileLTime) {
                        // This takes the time stamp between "diff_data_" (10 characters) and
                        // ".<user>.xml" (5 plus the user name). Two files with the same stamp
                        // would make Add throw.
                        string fileName = Path.GetFileName(pathName);
                        // Example: for user u, diff_data_0000000000000000042.u.xml is 35
                        // characters, so Substring(10, 35 - 15 - 1) takes the 19 digits and parses
                        // 42.
                        xmlList.Add(long.Parse(fileName.Substring(10, fileName.Length - 15 - Environment.UserName.Length)), pathName);
                    }
                }

                // Update DataSet by DiffGram.
                //
                if (xmlList.Count > 0) {
                    foreach (string pathName in xmlList.Values) {
                        // Accepting after each file leaves its merged rows unchanged before the
                        // next file is read, and nothing pending once all are applied.
                        dataSet.ReadXml(pathName, XmlReadMode.DiffGram);
                        dataSet.AcceptChanges();
                    }
                    // Writing the full file makes the replayed changes permanent and removes the
                    // journals, so a second call finds nothing to replay.
                    OutputXml();
                }
            }
        } catch (Exception err) {
            Utils.OutputExceptionLog(err);
            throw err;
        }
    }

    // ===========================================================
    // methods for getting ArrayList of inner data
    // ===========================================================
    public ArrayList GetAllBackupInfo() {
        // Wraps each row of the table's default view in a BackupInfo through GetAllInfo; any
        // failure is logged and an empty list returned, so an error looks the same as an empty
        // table to the caller.
        try {
            return GetAllInfo(typeof(BackupInfo), (dataSet.Tables["T_BackupInfo"]).DefaultView);
        } catch (Exception err) {
            Utils.OutputExceptionLog(err);
            return new ArrayList();
        }
    }

    /// <summary>
    /// Same pattern as GetAllBackupInfo, for categories.
    /// </summary>
    public ArrayList GetAllCategoryInfo() {
        try {
            return GetAllInfo(typeof(CategoryInfo), (dataSet.Tables["T_CategoryInfo"]).DefaultView);
        } catch (Exception err) {
            Utils.OutputExceptionLog(err);
            return new ArrayList();
        }
    }

    /// <summary>
    /// Same pattern as GetAllBackupInfo, for tags.
    /// </summary>
    public ArrayList GetAllTagInfo() {
        try {
            return GetAllInfo(typeof(TagInfo), (dataSet.Tables["T_TagInfo"]).DefaultView);
        } catch (Exception err) {
            Utils.OutputExceptionLog(err);
            return new ArrayList();
        }
    }

    // ===========================================================
    // methods for searching T_xxxInfo tables
    // ===========================================================
    public bool ExistInCgDataInfo(int cgID, string gameID) {
        // The game id is quote-escaped for the filter, while the int id goes in as is. Example:
        // cgID 3 and game id A'B give CgID=3 AND GameID='A''B'.
        DataTable table = dataSet.Tables["T_CgDataInfo"];
        DataRow[] rows = table.Select("CgID=" + cgID + " AND GameID='" + EscapeFilterValue(gameID) + "'");

        return (rows.Length > 0);
    }

    /// <summary>
    /// True when the tag is linked to the version by at least one link row.
    /// </summary>
    public bool ExistInTagDataInfo(int tagID, int verID) {
        DataRow[] rows = (dataSet.Tables["T_TagDataInfo"]).Select("TagID=" + tagID + " AND VerID=" + verID);
        return (rows.Length > 0);
    }

    /// <summary>
    /// Each count is the number of link rows matching the id, and 0 when none match.
    /// </summary>
    public int GetCountInBkDataInfo(int bkID) {
        DataRow[] rows = (dataSet.Tables["T_BkDataInfo"]).Select("BkID=" + bkID);
        return rows.Length;
    }

    public int GetCountInCgDataInfo(int cgID) {
        DataRow[] rows = (dataSet.Tables["T_CgDataInfo"]).Select("CgID=" + cgID);
        return rows.Length;
    }

    /// <summary>
    /// CgRefNum is the computed count of the game's category links, so 0 selects games in no
    /// category.
    /// </summary>
    public int GetCountUnsetCg() {
        DataRow[] rows = (dataSet.Tables["T_GameInfo"]).Select("CgRefNum=0");
        return rows.Length;
    }

    public int GetCountInTagDataInfo(int tagID) {
        DataRow[] rows = (dataSet.Tables["T_TagDataInfo"]).Select("TagID=" + tagID);
        return rows.Length;
    }

    // ===========================================================
    // methods for Filtering View-Data
    // ===========================================================
    public void ResetViewFilter() {
        // Clears all three base filters so the views show every row; the version view still passes
        // through GetVerFilterStr, so the current-version limit stays if it is on.
        defFilterForGameView = string.Empty;
        defFilterForSdView = string.Empty;
        defFilterForVerView = string.Empty;

        gameView.RowFilter = defFilterForGameView;
        sdView.RowFilter = defFilterForSdView;
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Limits the views to the versions linked to backup bkID, plus their save data and games. Each
    /// link row leads to its version through Version2BkData, and the version's save data and game
    /// ids are gathered into duplicate-free lists that become OR filters. Example: links to
    /// versions 5 and 6 of save data 2 in game X give VerID=5 OR VerID=6, SdID=2 and GameID='X'.
    /// </summary>
    public void ResetViewFilterByBkID(int bkID) {
        ArrayList arrFilterG = new ArrayList();
        ArrayList arrFilterS = new ArrayList();
        ArrayList arrFilterV = new ArrayList();

        foreach (DataRow row1 in (dataSet.Tables["T_BkDataInfo"]).Select("BkID=" + bkID)) {
            VersionInfo verInfo = new VersionInfo(row1.GetParentRow("Version2BkData"));
            string filterStrV = "VerID=" + ((int)row1["VerID"]);
            string filterStrS = "SdID=" + verInfo.SaveData.SdID;
            string filterStrG = "GameID='" + verInfo.SaveData.Game.GameID + "'";

            // Contains compares whole filter strings, so each id appears once however many link
            // rows share it.
            if (!arrFilterV.Contains(filterStrV)) { arrFilterV.Add(filterStrV); }
            if (!arrFilterS.Contains(filterStrS)) { arrFilterS.Add(filterStrS); }
            if (!arrFilterG.Contains(filterStrG)) { arrFilterG.Add(filterStrG); }
        }

        // Without any link row, each view gets a filter on an empty GameID instead of no filter,
        // so the views are not left showing everything.
        if (arrFilterV.Count > 0) {
            defFilterForGameView = string.Join(" OR ", (string[])arrFilterG.ToArray(typeof(string)));
            defFilterForSdView = string.Join(" OR ", (string[])arrFilterS.ToArray(typeof(string)));
            defFilterForVerView = string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string)));
        } else {
            defFilterForGameView = "GameID=''";
            defFilterForSdView = defFilterForGameView;
            // Versions have no GameID column of their own; Parent reaches the save data row
            // through SaveData2Version, the only parent relation MakeSchema gives the version
            // table.
            defFilterForVerView = "Parent.GameID=''";
        }

        gameView.RowFilter = defFilterForGameView;
        sdView.RowFilter = defFilterForSdView;
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Limits the views to games linked to category cgID. Save data use the same game filter, and
    /// versions test their parent's GameID. Example: games A and B in category 3 give GameID='A' OR
    /// GameID='B' for games and save data, and Parent.GameID='A' OR Parent.GameID='B' for versions.
    /// </summary>
    public void ResetViewFilterByCgID(int cgID) {
        ArrayList arrFilterG = new ArrayList();
        ArrayList arrFilterV = new ArrayList();

        foreach (DataRow row in (dataSet.Tables["T_CgDataInfo"]).Select("CgID=" + cgID)) {
            string filterStrG = "GameID='" + (string)row["GameID"] + "'";

            // Both lists grow together, so they hold the same games in the same order.
            if (!arrFilterG.Contains(filterStrG)) {
                arrFilterG.Add(filterStrG);
                arrFilterV.Add("Parent." + filterStrG);
            }
        }

        if (arrFilterG.Count > 0) {
            defFilterForGameView = string.Join(" OR ", (string[])arrFilterG.ToArray(typeof(string)));
            defFilterForSdView = defFilterForGameView;
            defFilterForVerView = string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string)));
        } else {
            defFilterForGameView = "GameID=''";
            defFilterForSdView = defFilterForGameView;
            defFilterForVerView = "Parent.GameID=''";
        }

        gameView.RowFilter = defFilterForGameView;
        sdView.RowFilter = defFilterForSdView;
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Works like ResetViewFilterByBkID, but starts from the tag's link rows and reaches versions
    /// through Version2TagData.
    /// </summary>
    public void ResetViewFilterByTagID(int tagID) {
        ArrayList arrFilterG = new ArrayList();
        ArrayList arrFilterS = new ArrayList();
        ArrayList arrFilterV = new ArrayList();

        foreach (DataRow row1 in (dataSet.Tables["T_TagDataInfo"]).Select("TagID=" + tagID)) {
            VersionInfo verInfo = new VersionInfo(row1.GetParentRow("Version2TagData"));
            string filterStrV = "VerID=" + ((int)row1["VerID"]);
            string filterStrS = "SdID=" + verInfo.SaveData.SdID;
            string filterStrG = "GameID='" + verInfo.SaveData.Game.GameID + "'";

            if (!arrFilterV.Contains(filterStrV)) { arrFilterV.Add(filterStrV); }
            if (!arrFilterS.Contains(filterStrS)) { arrFilterS.Add(filterStrS); }
            if (!arrFilterG.Contains(filterStrG)) { arrFilterG.Add(filterStrG); }
        }

        if (arrFilterV.Count > 0) {
            defFilterForGameView = string.Join(" OR ", (string[])arrFilterG.ToArray(typeof(string)));
            defFilterForSdView = string.Join(" OR ", (string[])arrFilterS.ToArray(typeof(string)));
            defFilterForVerView = string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string)));
        } else {
            defFilterForGameView = "GameID=''";
            defFilterForSdView = defFilterForGameView;
            defFilterForVerView = "Parent.GameID=''";
        }

        gameView.RowFilter = defFilterForGameView;
        sdView.RowFilter = defFilterForSdView;
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Shows games in no category, with their save data and versions. The game filter is set first
    /// because the loop then reads the filtered game view to collect those games' ids.
    /// </summary>
    public void ResetViewFilterByUnsetCg() {
        defFilterForGameView = "CgRefNum=0";
        gameView.RowFilter = defFilterForGameView;

        // create filter strings for DataView of SaveData & Version
        ArrayList arrFilterS = new ArrayList();
        ArrayList arrFilterV = new ArrayList();

        foreach (DataRowView gRow in gameView) {
            string filterString = "GameID='" + (string)gRow.Row["GameID"] + "'";
            arrFilterS.Add(filterString);
            arrFilterV.Add("Parent." + filterString);
        }

        // With no such game, save data and versions get the empty-GameID filter rather than none.
        defFilterForSdView = ((arrFilterS.Count > 0) ? string.Join(" OR ", (string[])arrFilterS.ToArray(typeof(string))) : "GameID=''");
        defFilterForVerView = ((arrFilterV.Count > 0) ? string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string))) : "Parent.GameID=''");

        sdView.RowFilter = defFilterForSdView;
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Narrows the save data and version views to one game inside their stored base filters, which
    /// stay unchanged, so a second call replaces the first rather than stacking. Example: base
    /// SdID=4 OR SdID=7 and game X give (SdID=4 OR SdID=7) AND GameID='X'.
    /// </summary>
    public void AddFilterByGameID(string gameID) {
        string str;

        // The parentheses keep the base OR list together; without them AND would bind only to its
        // last term.
        str = (defFilterForSdView == string.Empty) ? string.Empty : "(" + defFilterForSdView + ") AND ";
        sdView.RowFilter = str + "GameID='" + EscapeFilterValue(gameID) + "'";

        str = (defFilterForVerView == string.Empty) ? string.Empty : "(" + defFilterForVerView + ") AND ";
        verView.RowFilter = GetVerFilterStr(str + "Parent.GameID='" + EscapeFilterValue(gameID) + "'");
    }

    /// <summary>
    /// Narrows only the version view to one save data, built the same way on the version base
    /// filter.
    /// </summary>
    public void AddFilterBySdID(int sdID) {
        string str = (defFilterForVerView == string.Empty) ? string.Empty : "(" + defFilterForVerView + ") AND ";

        verView.RowFilter = GetVerFilterStr(str + "Parent.SdID=" + sdID);
    }

    /// <summary>
    /// Builds one version-view filter from the search options: the date, category, tag and keyword
    /// sections each add a condition, joined by AND. The result becomes the version base filter, so
    /// later AddFilterBy calls narrow within the search; the game and save data views keep their
    /// filters.
    /// </summary>
    public void ResetViewFilterBySearchOption(SearchOptFactory sOpt) {
        ArrayList arrFilterV = new ArrayList();
        string strFilter = string.Empty;

        arrFilterV.Clear();

        // RadioButton of Date Section
        //  note: ignore case SearchDateType.All
        if (sOpt.DateType != SearchDateType.All) {
            string strDate = string.Empty;

            switch (sOpt.DateType) {
                case SearchDateType.Term:
                    // The dates use an invariant M/d/yy literal between # signs, so the filter
                    // parses the same whatever the culture. Only the date part is written, so the
                    // end is the midnight after the last day, which keeps that day's saves.
                    strDate += "SaveDate >= " + sOpt.FromDate.ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    strDate += " AND SaveDate < " + sOpt.ToDate.AddDays(1d).ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    break;

                case SearchDateType.Before:
                    // Like the term's end, the bound is the midnight after the chosen day.
                    strDate += "SaveDate < " + sOpt.FromDate.AddDays(1d).ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    break;

                case SearchDateType.After:
                    strDate += "SaveDate >= " + sOpt.FromDate.ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    break;

                case SearchDateType.Recent:
                    // Only the date part is written, so the range runs from the start of the day
                    // RecentDays before today to the midnight after today. Example: RecentDays 7
                    // covers the last seven days plus today.
                    DateTime nowdt = DateTime.Now;
                    DateTime mdt = nowdt.AddDays(-1d * sOpt.RecentDays);
                    strDate += "SaveDate >= " + mdt.ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    strDate += " AND SaveDate < " + nowdt.AddDays(1d).ToString("#M/d/yy#", DateTimeFormatInfo.InvariantInfo);
                    break;
            }
            strFilter += (strFilter == string.Empty ? string.Empty : " AND ") + "(" + strDate + ")";
        }

        // Section of CategoryData
        if (sOpt.EnableCgSearch) {
            // initialize
            arrFilterV.Clear();

            // Chosen categories become CgID=a OR CgID=b, and each linked game is added once as a
            // Parent.GameID test; with no category chosen, the section selects games in no
            // category instead.
            if (sOpt.CgIdList.Count > 0) {
                string strCond = string.Empty;
                foreach (int cgID in sOpt.CgIdList) {
                    strCond += (strCond == string.Empty ? string.Empty : " OR ") + "CgID=" + cgID;
                }

                foreach (DataRow row in (dataSet.Tables["T_CgDataInfo"]).Select(strCond)) {
                    string strFlt = "Parent.GameID='" + (string)row["GameID"] + "'";

                    if (!arrFilterV.Contains(strFlt)) { arrFilterV.Add(strFlt); }
                }
            } else {    /* display all unset game */
                foreach (DataRow row in (dataSet.Tables["T_GameInfo"]).Select("CgRefNum=0")) {
                    string strFlt = "Parent.GameID='" + (string)row["GameID"] + "'";

                    if (!arrFilterV.Contains(strFlt)) { arrFilterV.Add(strFlt); }
                }
            }

            // If no game matches, this section adds no condition to the filter.
            if (arrFilterV.Count > 0) {
                strFilter += (strFilter == string.Empty ? string.Empty : " AND ") + "(" + string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string))) + ")";
            }
        }

        // Section of VersionTagData
        if (sOpt.EnableTagSearch) {
            // initialize
            arrFilterV.Clear();

            // Chosen tags select the versions linked to them by VerID; with no tag chosen,
            // versions with no tag link match through TagRefNum=0.
            if (sOpt.TagIdList.Count > 0) {
                string strCond = string.Empty;
                foreach (int tagID in sOpt.TagIdList) {
                    strCond += (strCond == string.Empty ? string.Empty : " OR ") + "TagID=" + tagID;
                }

                foreach (DataRow row in (dataSet.Tables["T_TagDataInfo"]).Select(strCond)) {
                    string strFlt = "VerID=" + (int)row["VerID"];

                    if (!arrFilterV.Contains(strFlt)) { arrFilterV.Add(strFlt); }
                }

                // If no version carries a chosen tag, this section adds no condition.
                if (arrFilterV.Count > 0) {
                    strFilter += (strFilter == string.Empty ? string.Empty : " AND ") + "(" + string.Join(" OR ", (string[])arrFilterV.ToArray(typeof(string))) + ")";
                }
            } else {    /* display only TagRefNum == 0 */
                strFilter += (strFilter == string.Empty ? string.Empty : " AND ") + "TagRefNum=0";
            }
        }

        // Section of Keyword Search
        if (sOpt.SearchWord != string.Empty) {
            // Splits on any whitespace, dropping the empty words that runs of it leave. Every word
            // is ORed across every checked field.
            string[] wordList = sOpt.SearchWord.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string strFilterK = string.Empty;

            if (sOpt.ChkTitle) {
                foreach (string w in wordList) {
                    // The title check tests each word against the parent save data's GameID
                    // column. Example: words ab and c* with title and memo checked give
                    // Parent.GameID LIKE '*ab*' OR Parent.GameID LIKE '*c[*]*' OR Memo LIKE '*ab*'
                    // OR Memo LIKE '*c[*]*'.
                    strFilterK += (strFilterK == string.Empty ? string.Empty : " OR ") + "Parent.GameID LIKE '*" + EscapeLikeValue(w) + "*'";
                }
            }

            if (sOpt.ChkInfo) {
                foreach (string w in wordList) {
                    strFilterK += (strFilterK == string.Empty ? string.Empty : " OR ") + "Info LIKE '*" + EscapeLikeValue(w) + "*'";
                }
            }

            if (sOpt.ChkDesc) {
                foreach (string w in wordList) {
                    strFilterK += (strFilterK == string.Empty ? string.Empty : " OR ") + "Description LIKE '*" + EscapeLikeValue(w) + "*'";
                }
            }

            if (sOpt.ChkMemo) {
                foreach (string w in wordList) {
                    strFilterK += (strFilterK == string.Empty ? string.Empty : " OR ") + "Memo LIKE '*" + EscapeLikeValue(w) + "*'";
                }
            }

            // If no field is checked, the words add nothing.
            if (strFilterK != string.Empty) {
                strFilter += (strFilter == string.Empty ? string.Empty : " AND ") + "(" + strFilterK + ")";
            }
        }

        // execute searching for Version
        defFilterForVerView = ((strFilter != string.Empty) ? strFilter : "Parent.GameID=''");
        // With every section empty, the version view gets the empty-GameID filter instead of
        // showing all versions.
        verView.RowFilter = GetVerFilterStr(defFilterForVerView);
    }

    /// <summary>
    /// Records the unwrapped filter for the IsOnlyCurVer setter and returns what the version view
    /// should use. When only current versions are wanted it adds VerID=Parent.CurVerID, comparing
    /// each version with its save data's current version. Example: Parent.SdID=4 becomes
    /// VerID=Parent.CurVerID AND (Parent.SdID=4).
    /// </summary>
    private string GetVerFilterStr(string str) {
        this.nowFilterForVerView = str;

        if (isOnlyCurVer) {
            return (str == string.Empty
                ? @"VerID=Parent.CurVerID"
                : @"VerID=Parent.CurVerID AND (" + str + ")");
        } else {
            return nowFilterForVerView;
        }
    }

    // ===========================================================
    // etc.
    // ===========================================================
    private ArrayList GetAllInfo(Type type, DataView view) {
        // Uses reflection to find the type's public constructor taking one DataRow, and throws
        // when there is none. Each row of the view, in view order, is wrapped in a new instance;
        // the one argument array is reused, with only its element changing per row.
        ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(DataRow) });
        if (ci == null) {
            throw new ApplicationException("Fatal Error in GetAllInfo");
        }

        ArrayList arr = new ArrayList();
        object[] initArgs = new object[1];
        foreach (DataRowView drv in view) {
            initArgs[0] = drv.Row;
            arr.Add(ci.Invoke(initArgs));
        }

        return arr;
    }

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted filter literal; A'B becomes A''B,
    /// and null comes back as null.
    /// </summary>
    private static string EscapeFilterValue(string value) {
        return (value == null) ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// For LIKE patterns, * and % are put in brackets so they match literally, brackets are
    /// bracketed the same way, and quotes are doubled. Example: 5*[x]'s becomes 5[*][[]x[]]''s.
    /// </summary>
    private static string EscapeLikeValue(string value) {
        if (value == null) { return value; }

        StringBuilder sb = new StringBuilder();
        foreach (char ch in value) {
            if (ch == '*' || ch == '%' || ch == '[' || ch == ']') {
                sb.Append('[').Append(ch).Append(']');
            } else if (ch == '\'') {
                sb.Append("''");
            } else {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }

    // ===========================================================
    // methods for generating Info-Objects
    // ===========================================================
    public CategoryInfo NewCategoryInfo() {
        // Each factory wraps a row from NewRow, which has the table's columns, defaults and next
        // auto-increment id but is not in the table until it is added.
        return new CategoryInfo(dataSet.Tables["T_CategoryInfo"].NewRow());
    }

    public CgDataInfo NewCgDataInfo() {
        return new CgDataInfo(dataSet.Tables["T_CgDataInfo"].NewRow());
    }

    public GameInfo NewGameInfo() {
        return new GameInfo(dataSet.Tables["T_GameInfo"].NewRow());
    }

    public SaveDataInfo NewSaveDataInfo() {
        return new SaveDataInfo(dataSet.Tables["T_SaveDataInfo"].NewRow());
    }

    public VersionInfo NewVersionInfo() {
        return new VersionInfo(dataSet.Tables["T_VersionInfo"].NewRow());
    }

    public BackupInfo NewBackupInfo() {
        return new BackupInfo(dataSet.Tables["T_BackupInfo"].NewRow());
    }

    public BkDataInfo NewBkDataInfo() {
        return new BkDataInfo(dataSet.Tables["T_BkDataInfo"].NewRow());
    }

    public TagInfo NewTagInfo() {
        return new TagInfo(dataSet.Tables["T_TagInfo"].NewRow());
    }

    public TagDataInfo NewTagDataInfo() {
        return new TagDataInfo(dataSet.Tables["T_TagDataInfo"].NewRow());
    }

    /// <summary>
    /// GameID is the primary key, so more than one match breaks the schema; it is logged and
    /// treated like no match.
    /// </summary>
    public GameInfo GetGameInfoByGameID(string gameID) {
        DataRow[] rows = (dataSet.Tables["T_GameInfo"]).Select("GameID = '" + EscapeFilterValue(gameID) + "'");

        if (rows.Length > 1) {
            Utils.OutputLog(
                Utils.MsgRM.GetString("UnExpectedMsgTitle"),
                "DataSet Error. GameID=" + gameID
            );
            return null;

        } else if (rows.Length == 1) {
            return new GameInfo(rows[0]);

        } else {
            return null;
        }
    }

    /// <summary>
    /// FolderName has no unique constraint, so duplicates can exist; more than one match is logged
    /// and returns null, the same as none.
    /// </summary>
    public SaveDataInfo GetSaveDataInfoByFolderName(string folderName) {
        DataRow[] rows = (dataSet.Tables["T_SaveDataInfo"]).Select("FolderName = '" + EscapeFilterValue(folderName) + "'");

        if (rows.Length > 1) {
            Utils.OutputLog(
                Utils.MsgRM.GetString("UnExpectedMsgTitle"),
                "DataSet Error. FolderName=" + folderName
            );
            return null;

        } else if (rows.Length == 1) {
            return new SaveDataInfo(rows[0]);
        } else {
            return null;
        }
    }

    /// <summary>
    /// Returns the first version matching save data, source and save date, or null. fromPSP is
    /// written as True or False, and the date as its default current-culture text in quotes.
    /// </summary>
    public VersionInfo GetVersionInfoByKeys(int sdID, bool fromPSP, DateTime saveDate) {
        DataTable table = dataSet.Tables["T_VersionInfo"];
        DataRow[] rows = table.Select("SdID=" + sdID + " AND FromPSP=" + fromPSP + " AND SaveDate='" + saveDate +"'");

        return (rows.Length == 0 ? null : new VersionInfo(rows[0]));
    }

    public VersionInfo GetVersionInfoByVerID(int verID) {
        DataRow[] rows = (dataSet.Tables["T_VersionInfo"]).Select("VerID=" + verID);
        return (rows.Length == 0 ? null : new VersionInfo(rows[0]));
    }

    /// <summary>
    /// Ids come back in link-row order, each once; Contains compares the boxed ints by value.
    /// </summary>
    public ArrayList GetVerIdListByBkID(int bkID) {
        ArrayList arr = new ArrayList();
        DataRow[] rows = (dataSet.Tables["T_BkDataInfo"]).Select("BkID=" + bkID);

        if (rows.Length > 0) {
            foreach (DataRow row in rows) {
                int verID = (int)row["VerID"];
                if (!arr.Contains(verID)) { arr.Add(verID); }
            }
        }

        return arr;
    }

    /// <summary>
    /// Takes the save data's PSP versions, newest first, and returns the second; fewer than two
    /// give null. Example: saves at times 30, 20 and 10 return the one at 20.
    /// </summary>
    public VersionInfo GetNextCurrentVersionInfo(int sdID) {
        DataRow[] rows = (dataSet.Tables["T_VersionInfo"]).Select("FromPSP=true AND SdID=" + sdID, "SaveDate DESC");
        return (rows.Length >= 2 ? new VersionInfo(rows[1]) : null);
    }

    /// <summary>
    /// Returns the first link row for the pair, or null when the game is not in that category.
    /// </summary>
    public CgDataInfo GetCgDataInfoByCgIDAndGameID(int cgID, string gameID) {
        DataTable table = dataSet.Tables["T_CgDataInfo"];
        DataRow[] rows = table.Select("CgID=" + cgID + " AND GameID='" + EscapeFilterValue(gameID) + "'");

        return (rows.Length == 0 ? null : new CgDataInfo(rows[0]));
    }

    public TagDataInfo GetTagDataInfoByTagIDAndVerID(int tagID, int verID) {
        DataRow[] rows = (dataSet.Tables["T_TagDataInfo"]).Select("TagID=" + tagID + " AND VerID=" + verID);
        return (rows.Length == 0 ? null : new TagDataInfo(rows[0]));
    }

    /// <summary>
    /// Deletes every version of the same save data except the one given. Each delete fires
    /// VersionInfo_RowDeleting, which removes its folder.
    /// </summary>
    public bool DeleteOtherVersionInfoes(VersionInfo verInfo) {

        // Select returns an array, so deleting rows while looping over it leaves the loop
        // undisturbed, unlike looping over the table's own rows. The method only ever returns
        // true; failures come out as exceptions.
        try {
            // ==== find T_VersionInfo's row
            DataRow[] delList = (dataSet.Tables["T_VersionInfo"]).Select(
                "SdID=" + verInfo.SaveData.SdID + " AND VerID<>" + verInfo.VerID
            );


            // ==== note: can't delete table in any loop like of count, each
            if (delList.Length > 0) {
                foreach (DataRow row in delList) {
                    row.Delete();
                }
            }

            return true;

        } catch (Exception err) {
            throw err;
        }
    }

    // ===========================================================
    // other methods
    // ===========================================================
    private void MakeSchema() {
        // for T_CategoryInfo Table
        MakeCategoryInfoTableSchema();

        // for T_CgData Table
        MakeCgDataInfoTableSchema();

        // for T_GameInfo Table
        MakeGameInfoTableSchema();

        // for T_SaveDataInfo Table
        MakeSaveDataInfoTableSchema();

        // for T_VersionInfo Table
        MakeVersionInfoTableSchema();

        // for T_Backup Table
        MakeBackupInfoTableSchema();

        // for T_BkData Table
        MakeBkDataInfoTableSchema();

        // for T_TagInfo Table
        MakeTagInfoTableSchema();

        // for T_TagData Table
        MakeTagDataInfoTableSchema();

        // Relation
        MakeDataRelation("Category2CgData", "T_CategoryInfo", "CgID", "T_CgDataInfo", "CgID");
        // Each relation also adds a foreign key on the child column with the default Cascade rule,
        // so deleting a category, game, save data, version, backup or tag deletes its child rows
        // too.
        MakeDataRelation("Game2CgData", "T_GameInfo", "GameID", "T_CgDataInfo", "GameID");
        MakeDataRelation("Game2SaveData", "T_GameInfo", "GameID", "T_SaveDataInfo", "GameID");
        MakeDataRelation("SaveData2Version", "T_SaveDataInfo", "SdID", "T_VersionInfo", "SdID");
        // This relation runs opposite to SaveData2Version: a version is the parent of the save
        // data rows whose CurVerID holds its VerID, so CurVerID must name an existing version or
        // be null.
        MakeDataRelation("Version2SaveData", "T_VersionInfo", "VerID", "T_SaveDataInfo", "CurVerID");
        MakeDataRelation("Version2BkData", "T_VersionInfo", "VerID", "T_BkDataInfo", "VerID");
        MakeDataRelation("Version2TagData", "T_VersionInfo", "VerID", "T_TagDataInfo", "VerID");
        // This is the only rule changed: deleting a version sets CurVerID to null in save data
        // naming it instead of deleting them. The lookup by name works because adding a relation
        // to ParentRelations also adds it to dataSet.Relations.
        dataSet.Relations["Version2SaveData"].ChildKeyConstraint.DeleteRule = Rule.SetNull;
        MakeDataRelation("Backup2BkData", "T_BackupInfo", "BkID", "T_BkDataInfo", "BkID");
        // The count expressions set next name these relations through Child(...), so they can only
        // be added after every relation exists.
        MakeDataRelation("Tag2TagData", "T_TagInfo", "TagID", "T_TagDataInfo", "TagID");

        // add Expression
        (dataSet.Tables["T_GameInfo"]).Columns["CgRefNum"].Expression = "Count(Child(Game2CgData).CdID)";
        (dataSet.Tables["T_GameInfo"]).Columns["SdRefNum"].Expression = "Count(Child(Game2SaveData).SdID)";
        (dataSet.Tables["T_VersionInfo"]).Columns["BkRefNum"].Expression = "Count(Child(Version2BkData).BdID)";
        (dataSet.Tables["T_VersionInfo"]).Columns["TagRefNum"].Expression = "Count(Child(Version2TagData).TdID)";
        (dataSet.Tables["T_SaveDataInfo"]).Columns["VerRefNum"].Expression = "Count(Child(SaveData2Version).VerID)";
    }

    /// <summary>
    /// Builds the category table: auto-numbered CgID as primary key, name, display order, icon
    /// number and memo. Each table is added to dataSet at the end, so the relations in MakeSchema
    /// can find it by name.
    /// </summary>
    private void MakeCategoryInfoTableSchema() {

        DataColumn col;
        DataTable table = new DataTable("T_CategoryInfo");

        // CgID (entry No)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "CgID";
        // The auto-increment keeps the default seed and step, so ids come out 0, 1, 2 and so on;
        // ReadOnly stops an id from changing once the row is in the table.
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // Category
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Category";
        table.Columns.Add(col);

        // DispOrder
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "DispOrder";
        table.Columns.Add(col);

        // IconNo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "IconNo";
        col.DefaultValue = 0;
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["CgID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Link table between categories and games, one row per pairing under its own CdID key; neither
    /// link column is unique, so the same pair can be stored twice unless callers check with
    /// ExistInCgDataInfo first.
    /// </summary>
    private void MakeCgDataInfoTableSchema() {

        DataColumn col;
        DataTable table = new DataTable("T_CgDataInfo");

        // CdID (entry No)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "CdID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // CgID (as FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "CgID";
        table.Columns.Add(col);

        // GameID (as FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "GameID";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["CdID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// GameID is a caller-set string, not auto-numbered, and is both unique and the primary key.
    /// </summary>
    private void MakeGameInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_GameInfo");

        // GameID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "GameID";
        col.Unique = true;
        table.Columns.Add(col);

        // Title
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Title";
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // CgRefNum (caluclated field)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        // MakeSchema turns this into a read-only count of the game's category links; a game in two
        // categories reads 2.
        col.ColumnName = "CgRefNum";
        table.Columns.Add(col);

        // SdRefNum (caluclated field)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        // Becomes the count of the game's save data rows, through Game2SaveData.
        col.ColumnName = "SdRefNum";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["GameID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Save data rows get an auto-numbered SdID, point at a game through GameID and at their
    /// current version through CurVerID; FolderName carries no unique constraint.
    /// </summary>
    private void MakeSaveDataInfoTableSchema() {

        DataColumn col;
        DataTable table = new DataTable("T_SaveDataInfo");

        // SdID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "SdID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // GameID (FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "GameID";
        table.Columns.Add(col);

        // FolderName
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "FolderName";
        table.Columns.Add(col);

        // CurVerID (PK of Version)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "CurVerID";
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // VerRefNum (caluclated field)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        // Becomes the count of the save data's versions, through SaveData2Version.
        col.ColumnName = "VerRefNum";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["SdID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Version rows point at their save data through SdID; FromPSP defaults to true, and the
    /// version view and searches use SaveDate, Info, Description and Memo.
    /// </summary>
    private void MakeVersionInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_VersionInfo");

        // VerID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "VerID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // SdID (FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "SdID";
        table.Columns.Add(col);

        // FromPSP
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Boolean");
        col.ColumnName = "FromPSP";
        col.DefaultValue = true;
        table.Columns.Add(col);

        // SaveDate
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.DateTime");
        col.ColumnName = "SaveDate";
        table.Columns.Add(col);

        // Size
        col = new DataColumn();
        // Int64 lets sizes go beyond the Int32 range.
        col.DataType = System.Type.GetType("System.Int64");
        col.ColumnName = "Size";
        table.Columns.Add(col);

        // Info
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Info";
        table.Columns.Add(col);

        // Description
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Description";
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // BkRefNum (caluclated field)
        col = new DataColumn();
        // Becomes the count of backups holding this version, through Version2BkData.
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "BkRefNum";
        table.Columns.Add(col);

        // TagRefNum (caluclated field)
        col = new DataColumn();
        // Becomes the count of the version's tag links; the search uses TagRefNum=0 for untagged
        // versions.
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "TagRefNum";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["VerID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Backup rows get an auto-numbered BkID, a date, title, memo and FromPSP, which defaults to
    /// true.
    /// </summary>
    private void MakeBackupInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_BackupInfo");

        // BkID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "BkID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // BkDate
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.DateTime");
        col.ColumnName = "BkDate";
        table.Columns.Add(col);

        // Title
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Title";
        table.Columns.Add(col);

        // FromPSP
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Boolean");
        col.ColumnName = "FromPSP";
        col.DefaultValue = true;
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["BkID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Link table between backups and versions, one row per pairing under its own BdID key; BkID
    /// and VerID are not unique here.
    /// </summary>
    private void MakeBkDataInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_BkDataInfo");

        // BdID (entry No)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "BdID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // BkID (PK of Backup, FK as AppInfo)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "BkID";
        table.Columns.Add(col);

        // VerID (as FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "VerID";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["BdID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// The tag table has the same layout as the category table: auto-numbered id, name, display
    /// order, icon number defaulting to 0 and memo.
    /// </summary>
    private void MakeTagInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_TagInfo");

        // TagID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "TagID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // TagName
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "TagName";
        table.Columns.Add(col);

        // DispOrder
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "DispOrder";
        table.Columns.Add(col);

        // IconNo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "IconNo";
        col.DefaultValue = 0;
        table.Columns.Add(col);

        // Memo
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.String");
        col.ColumnName = "Memo";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["TagID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Link table between tags and versions, one row per pairing under its own TdID key, like
    /// T_CgDataInfo.
    /// </summary>
    private void MakeTagDataInfoTableSchema() {
        DataColumn col;
        DataTable table = new DataTable("T_TagDataInfo");

        // TdID (PRIMARY KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "TdID";
        col.AutoIncrement = true;
        col.ReadOnly = true;
        col.Unique = true;
        table.Columns.Add(col);

        // TagID (as FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "TagID";
        table.Columns.Add(col);

        // VerID (as FOREIGN KEY)
        col = new DataColumn();
        col.DataType = System.Type.GetType("System.Int32");
        col.ColumnName = "VerID";
        table.Columns.Add(col);

        // create Primary Key
        DataColumn[] pk = new DataColumn[1];
        pk[0] = table.Columns["TdID"];
        table.PrimaryKey = pk;

        // register
        dataSet.Tables.Add(table);
    }

    /// <summary>
    /// Builds a relation from table and column names, so both tables must already be registered in
    /// dataSet. The parent column must be unique for the foreign key the relation creates, and each
    /// parent column used in MakeSchema is.
    /// </summary>
    private void MakeDataRelation(string rName, string pTable, string pColumn,
                                  string cTable, string cColumn) {
        DataColumn pc = dataSet.Tables[pTable].Columns[pColumn];
        DataColumn cc = dataSet.Tables[cTable].Columns[cColumn];
        DataRelation rel = new DataRelation(rName, pc, cc);
        dataSet.Tables[cTable].ParentRelations.Add(rel);
    }
}
}
