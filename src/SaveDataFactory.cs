/*
 * Builds lists of SaveData objects and keeps the save records held by SaveDataManager in step with
 * the folders on disk. CreateBackup registers a backup of every save folder under a path and
 * records new versions without committing. It copies their folders under the data root with
 * SaveDataCopyBGWorker inside a ProgressForm dialog, and accepts the changes only when that dialog
 * returns OK. CheckDBFromDataPath and RecoverFromDataPath compare the folders under the data root
 * that hold a PARAM.SFO with the rows of T_VersionInfo. The first only reports a mismatch; the
 * second deletes rows without folders, and registers and moves folders without rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
    /**
     * SaveDataリストを管理するためのクラス
     */
    public class SaveDataFactory
    {
        private SaveDataManager sdm;
        /// <summary>
        /// Supplies the data root and the exclusion check for PSP saves.
        /// </summary>
        private UserDataSetting userdata;

        public SaveDataFactory(SaveDataManager sdm, UserDataSetting userdata)
        {
            this.sdm = sdm;
            this.userdata = userdata;
        }

        /**
         * SaveDataListの全SaveDataをpathフォルダ以下にコピーを行う
         */
        public BackupInfo CreateBackup(string path, bool fromPSP)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                try
                {
                    // The backup row is inserted before the scan. It is rolled back with
                    // everything else when no new version is found or the copy does not succeed.
                    BackupInfo bkinfo = this.sdm.NewBackupInfo();
                    bkinfo.FromPSP = fromPSP;
                    bkinfo.BkDate = DateTime.Now;
                    bkinfo.Memo = String.Empty;
                    bkinfo.Insert();

                    SortedList folderList = new SortedList();
                    foreach (DirectoryInfo d in di.GetDirectories())
                    {
                        SaveData save;
                        // Folders without PARAM.SFO, or whose data cannot be read, are skipped.
                        try {
                            save = new SaveData(d.FullName, fromPSP); 
                        } catch { continue; }

                        if (fromPSP && this.userdata.IsMatchExceptedSaveData(save)) continue;
                        
                        //後でrejectするため途中でコミットしないように
                        save.AutoCommit = false;
                        // Looks up without creating first, so only versions not yet stored are
                        // copied; versions already stored are still linked to this backup.
                        VersionInfo ver = save.GetVersionInfo(this.sdm, false);
                        if (ver == null)
                        {
                            ver = save.GetVersionInfo(this.sdm, true);
                            // Maps the source full path to the version's folder under the data
                            // root.
                            folderList.Add(d.FullName, this.userdata.DataRoot + "\\" + ver.GetDataFolder());
                        }
                            
                        BkDataInfo bkdatainfo = this.sdm.NewBkDataInfo();
                        bkdatainfo.Backup = bkinfo;
                        bkdatainfo.Version = ver;
                        bkdatainfo.Insert();
                    }

                    // With nothing new to copy, the whole backup, including its links to existing
                    // versions, is rolled back and null is returned.
                    if (folderList.Count > 0)
                    {
                        BGWorkerBase worker = new SaveDataCopyBGWorker(
                            Utils.MsgRM.GetString("SdCopyProgressMsg"), folderList);
                        ProgressForm progress = new ProgressForm();
                        progress.BGWorkObj = worker;
                        // Any dialog result other than OK rejects the changes. The exception
                        // thrown here is caught by the handler below, so the caller receives the
                        // "Unknown Error" exception after a second rollback.
                        if (progress.ShowDialog() != DialogResult.OK)
                        {
                            progress.Dispose();
                            this.sdm.DataSet.RejectChanges();
                            throw new ApplicationException("File Copy Error");
                        }
                        else
                        {
                            progress.Dispose();
                            // Changes made with AutoCommit off are accepted only here, after the
                            // dialog has returned OK.
                            this.sdm.AcceptChanges();
                            return bkinfo;
                        }
                    }
                    else
                    {
                        this.sdm.DataSet.RejectChanges();
                        return null;
                    }
                }
                catch(Exception ex)
                {
                    Utils.OutputExceptionLog(ex);
                    this.sdm.DataSet.RejectChanges();
                    throw new ApplicationException("Unknown Error");
                }
            }
            else
            {
                throw new ApplicationException("Not found path");
            }
        }

        /// <summary>
        /// Export機能で使われているからSaveDataFactoryに存在している
        /// </summary>
        public int SearchUnstoredSaveData(string path, bool fromPSP)
        {
            // Returns the number of save folders whose version is not stored, or -1 when the path
            // does not exist, so 0 means every readable save there is already stored.
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                int count = 0;
                foreach (DirectoryInfo d in di.GetDirectories())
                {
                    SaveData save;
                    try
                    {
                        save = new SaveData(d.FullName, fromPSP);
                    } catch { continue; }

                    // Excluded PSP saves are not counted, as CreateBackup also skips them.
                    if (fromPSP && this.userdata.IsMatchExceptedSaveData(save)) continue;

                    //後でrejectするため途中でコミットしないように
                    save.AutoCommit = false;
                    VersionInfo ver = save.GetVersionInfo(this.sdm, false);
                    if (ver == null) count++;
                }
                return count;
            }
            return -1;
        }
        
        /// <summary>
        /// Each row is wrapped as a VersionInfo and turned into a SaveData with that record cached.
        /// </summary>
        public ArrayList GetSaveDataList(DataRow[] rows)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in rows)
            {
                list.Add(new SaveData(new VersionInfo(row)));
            }
            return list;
        }

        public ArrayList GetSaveDataList(DataRowView[] rowViews)
        {
            ArrayList list = new ArrayList();
            foreach (DataRowView rowView in rowViews)
            {
                list.Add(new SaveData(new VersionInfo(rowView.Row)));
            }
            return list;
        }

        public ArrayList GetSaveDataList(DataView view)
        {
            ArrayList list = new ArrayList();
            foreach (DataRowView rowView in view)
            {
                list.Add(new SaveData(new VersionInfo(rowView.Row)));
            }
            return list;
        }

        /// <summary>
        /// Export機能で使われているからSaveDataFactoryに存在している
        /// </summary>
        public ArrayList GetSaveDataList(string path, bool fromPSP)
        {
            // Returns an empty list when the path is missing; folders that fail to load are left
            // out without notice.
            ArrayList list = new ArrayList();
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                foreach (DirectoryInfo d in di.GetDirectories())
                {
                    try
                    {
                        list.Add(new SaveData(d.FullName, fromPSP));
                    }
                    catch { }
                }
            }
            return list;
        }

        /**
         * データルートパス以下のフォルダの整合性をチェックする
         * データベースに存在しないフォルダがあれば、trueを返す
         * あるいは、データベースにあるデータがフォルダに存在しなければ、trueを返す
         */
        public bool CheckDBFromDataPath()
        {
            // A missing data root counts as having no folders, so any stored version then makes
            // the result true.
            string[] paramList = Directory.Exists(this.userdata.DataRoot) ?
                Directory.GetFiles(this.userdata.DataRoot, "PARAM.SFO", SearchOption.AllDirectories) : new string[0];
            ArrayList pathList = new ArrayList();
            foreach (string s in paramList)
            {
                FileInfo fi = new FileInfo(s);
                // The folder holding each PARAM.SFO, at any depth, stands for one stored version.
                pathList.Add(NormalizePath(fi.DirectoryName));
            }

            foreach (DataRow dr in this.sdm.DataSet.Tables["T_VersionInfo"].Rows)
            {
                VersionInfo ver = new VersionInfo(dr);
                String path = NormalizePath(this.userdata.DataRoot + "\\" + ver.GetDataFolder());
                if (pathList.Contains(path))
                {
                    // Each row consumes at most one matching folder. For example, three folders
                    // and two matching rows leave one folder, so the result is true.
                    pathList.Remove(path);
                }
                else
                {
                    // Stops at the first record without a folder; the paths are compared as full
                    // paths with one kind of separator.
                    return true;
                }
            }

            if (pathList.Count > 0 )
            {
                return true;
            }
            return false;
        }


        /**
         * データルートパス以下のフォルダの整合性をチェックする
         * データベースに存在しないフォルダを検出した場合はデータベースに登録する
         * あるいは、データベースにあるデータがフォルダに存在しない場合はデータベースから削除する
         */
        public bool RecoverFromDataPath()
        {
            bool flag = false;

            string[] paramList = Directory.Exists(this.userdata.DataRoot) ?
                Directory.GetFiles(this.userdata.DataRoot, "PARAM.SFO", SearchOption.AllDirectories) : new string[0];
            ArrayList pathList = new ArrayList();
            foreach (string s in paramList)
            {
                FileInfo fi = new FileInfo(s);
                pathList.Add(NormalizePath(fi.DirectoryName));
            }

            // Rows whose folder is gone are deleted during the same pass that removes matched
            // folders from the list.
            foreach (DataRow dr in this.sdm.DataSet.Tables["T_VersionInfo"].Rows)
            {
                VersionInfo ver = new VersionInfo(dr);
                String path = NormalizePath(this.userdata.DataRoot + "\\" + ver.GetDataFolder());
                if (pathList.Contains(path))
                {
                    pathList.Remove(path);
                }
                else
                {
                    flag = true;
                    ver.Delete();
                }
            }

            if (pathList.Count > 0)
            {
                foreach (string p in pathList)
                {
                    // The source is inferred from the path: it is true when "backup" appears
                    // anywhere in it, case-sensitively, including in folders above the data root.
                    bool fromPSP = p.Contains("backup");
                    SaveData save;
                    try {
                        save = new SaveData(p, fromPSP);
                    } catch { continue; }
                    save.AutoCommit = false;
                    // Creates any missing game, save-data and version records without committing
                    // them.
                    VersionInfo ver = save.GetVersionInfo(this.sdm, true);
                    string target = NormalizePath(this.userdata.DataRoot + "\\" + ver.GetDataFolder());
                    // A folder that is not where its version expects is moved there. Its parent
                    // folder is created first because Directory.Move needs it.
                    if (p != target)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        Directory.Move(p, target);
                    }
                }
                // Set even when every leftover folder was skipped.
                flag = true;
            }

            if (flag)
            {
                // Changes are accepted only when a row was deleted or a leftover folder was found.
                this.sdm.AcceptChanges();
            }

            return flag;
        }

        /// <summary>
        /// 比較のため、区切り文字をそろえたフォルダのフルパスを返す
        /// </summary>
        private static string NormalizePath(string path)
        {
            // Turns backslashes into the platform separator and makes the path absolute, so paths
            // built with backslashes match those from Directory.GetFiles. ArrayList.Contains and
            // Remove then compare them with ordinal, case-sensitive string equality.
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
        }

    }
}
