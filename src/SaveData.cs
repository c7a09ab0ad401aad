/*
 * Holds one save-data version, built either from a save folder on disk or from an existing
 * VersionInfo record, and links it to the records kept by SaveDataManager. The folder constructor
 * reads the description, folder name, info and title from fixed offsets in PARAM.SFO. It takes the
 * game ID from the folder name and sets the size and a date cut to whole seconds. GetVersionInfo
 * then looks up, and on request creates, the GameInfo, SaveDataInfo and VersionInfo records in
 * that order of dependency, caching the version it finds. With AutoCommit off, new records are
 * inserted but not committed, so a caller can reject them later.
 */
using System;
using System.Text;
using System.IO;
using System.Data;

namespace PSP_SAVEDATA_BANK
{
    /**
     * Saveデータのバージョン情報
     */
    public class SaveData
    {
        /**
         * プロパティフィールド
         */
        private bool fromPSP = true;
        /// <summary>
        /// Stays MinValue until it is read from the folder or copied from a VersionInfo.
        /// </summary>
        private DateTime saveDate = DateTime.MinValue;
        private long size;
        private string title = String.Empty;
        private string gameID = String.Empty;
        private string saveDataIDstr = String.Empty;
        private string info = String.Empty;
        private string description = String.Empty;
        private string memo = String.Empty;
        /// <summary>
        /// Set by GetVersionInfo. GetGameInfo and GetSaveDataInfo read it, so they only work after
        /// that call.
        /// </summary>
        private SaveDataManager sdm;
        /// <summary>
        /// Cached record; once it is set, GetVersionInfo returns it without any lookup.
        /// </summary>
        private VersionInfo versionInfo;
        private bool autoCommit = true;

        /**
         * プロパティ設定
         */
        public bool FromPSP
        {
            get { return fromPSP; }
            set { fromPSP = value; }
        }

        public DateTime SaveDate
        {
            get { return saveDate; }
            set { saveDate = value; }
        }

        public long Size
        {
            get { return size; }
            set { size = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string GameID
        {
            get { return gameID; }
            set { gameID = value; }
        }

        public string SaveDataIDstr
        {
            get { return saveDataIDstr; }
            set { saveDataIDstr = value; }
        }

        public string Info
        {
            get { return info; }
            set { info = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Memo
        {
            get { return memo; }
            set { memo = value; }
        }

        public string DataPathSubStr
        {
            // Relative folder of the version: the folder name, a backslash, and the date as
            // fourteen digits from year to second.
            get { return saveDataIDstr + "\\" + saveDate.ToString("yyyyMMddHHmmss"); }
        }
        public bool AutoCommit
        {
            get { return autoCommit; }
            set { autoCommit = value; }
        }

        /**
         * コンストラクタ
         */
        public SaveData(string path, bool fromPSP)
        {
            // Both the folder and its PARAM.SFO must exist; otherwise an ApplicationException is
            // thrown, which the scans in SaveDataFactory catch in order to skip the folder.
            if (Directory.Exists(path) && File.Exists(path + "\\PARAM.SFO"))
            {
                this.fromPSP = fromPSP;
                this.ReadSaveData(path);
                this.ReadSaveDataFileInfo(path);
            }
            else
            {
                throw new ApplicationException("don't find path:" + path);
            }
        }

        /// <summary>
        /// Copies every field from the record and keeps the record as the cached version;
        /// verInfo.SaveData and its Game must be non-null.
        /// </summary>
        public SaveData(VersionInfo verInfo)
        {
            this.versionInfo = verInfo;
            this.fromPSP = this.versionInfo.FromPSP;
            this.saveDate = this.versionInfo.SaveDate;
            this.size = this.versionInfo.Size;
            this.title = this.versionInfo.SaveData.Game.Title;
            this.gameID = this.versionInfo.SaveData.Game.GameID;
            this.saveDataIDstr = this.versionInfo.SaveData.FolderName;
            this.info = this.versionInfo.Info;
            this.description = this.versionInfo.Description;
            this.memo = this.versionInfo.Memo;
        }

        /**
         * Saveデータから必要な情報を読み込む
         */
        private void ReadSaveData(string path)
        {
            try
            {
                using (FileStream fs = File.Open(path + "\\PARAM.SFO", FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // Save description
                    br.BaseStream.Seek(272, SeekOrigin.Begin);
                    // Each field has a fixed length and its trailing NUL characters are trimmed. A
                    // file that ends early yields fewer bytes instead of an error.
                    this.description = Encoding.UTF8.GetString(br.ReadBytes(1024)).TrimEnd(new char[] { '\0' });

                    // Save foldername
                    br.BaseStream.Seek(1296, SeekOrigin.Begin);
                    this.saveDataIDstr = Encoding.UTF8.GetString(br.ReadBytes(64)).TrimEnd(new char[] { '\0' });
                    // The game ID is the first 9 characters of the folder name. A name shorter
                    // than 9 makes Substring throw, which makes the constructor fail.
                    this.gameID = saveDataIDstr.Substring(0, 9);

                    // Save info
                    br.BaseStream.Seek(4656, SeekOrigin.Begin);
                    this.info = Encoding.UTF8.GetString(br.ReadBytes(128)).TrimEnd(new char[] { '\0' });

                    // Save title
                    br.BaseStream.Seek(4784, SeekOrigin.Begin);
                    this.title = Encoding.UTF8.GetString(br.ReadBytes(128)).TrimEnd(new char[] { '\0' });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /**
         * Saveデータのサイズと日付を調べる
         */
        public void ReadSaveDataFileInfo(string path)
        {
            try
            {
                this.size = Utils.GetFolderSize(path);
                // The version date is PARAM.SFO's write time, not the folder's, so copying the
                // folder elsewhere keeps the same version key. It is cut to the whole second, the
                // precision of the version folder name and of the version lookup.
                DateTime writeTime = File.GetLastWriteTime(path + "\\PARAM.SFO");
                // With 10,000,000 ticks per second, a write time of 25,004,567,890 ticks loses its
                // remainder of 4,567,890 and becomes 25,000,000,000.
                this.saveDate = writeTime.AddTicks(-(writeTime.Ticks % TimeSpan.TicksPerSecond));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resolves the version in steps: the cached record, then the SaveDataInfo for this folder
        /// name, then the version by SdID, source and date. With doCreate false it returns null as
        /// soon as one level is missing, and it creates nothing.
        /// </summary>
        public VersionInfo GetVersionInfo(SaveDataManager sdm, bool doCreate)
        {
            // Stored on every call because the helper lookups below read this.sdm.
            this.sdm = sdm;

            if (this.versionInfo != null) return this.versionInfo;

            SaveDataInfo saveDataInfo = GetSaveDataInfo(doCreate);
            if (saveDataInfo == null) return null;

            this.versionInfo = sdm.GetVersionInfoByKeys(saveDataInfo.SdID, this.fromPSP, this.saveDate);
            if (this.versionInfo != null) return this.versionInfo;

            if (doCreate)
            {
                this.versionInfo = sdm.NewVersionInfo();
                this.versionInfo.SaveData = saveDataInfo;
                this.versionInfo.FromPSP = this.fromPSP;
                this.versionInfo.SaveDate = this.saveDate;
                this.versionInfo.Size = this.size;
                this.versionInfo.Info = this.info;
                this.versionInfo.Description = this.description;
                this.versionInfo.Memo = this.memo;
                // Inserted first and committed only when AutoCommit is on; otherwise the new row
                // is left uncommitted.
                this.versionInfo.Insert();

                if (this.autoCommit) this.versionInfo.Commit();

                // Only versions from the PSP can become the current version. One takes over when
                // none is set (-1) or when it is newer than the current one; other versions never
                // change CurVerID.
                if (fromPSP)
                {
                    if(this.versionInfo.SaveData.CurVerID == -1
                        || this.sdm.GetVersionInfoByVerID(this.versionInfo.SaveData.CurVerID).SaveDate < this.versionInfo.SaveDate)
                    {
                        this.versionInfo.SaveData.CurVerID = this.versionInfo.VerID;
                        this.versionInfo.SaveData.Update();
                        if (this.autoCommit) this.versionInfo.SaveData.Commit();
                    }
                }

                return this.versionInfo;
            }
            else
            {
                return null;
            }
        }

        private GameInfo GetGameInfo(bool doCreate)
        {
            // Uses the game already reachable from the cached version before searching by game ID.
            if(this.versionInfo != null && this.versionInfo.SaveData != null && 
                this.versionInfo.SaveData.Game != null)
            {
                return this.versionInfo.SaveData.Game;
            }

            GameInfo gameInfo = this.sdm.GetGameInfoByGameID(this.gameID);
            if (gameInfo != null) return gameInfo;

            if(doCreate)
            {
                // A new game takes its title from PARAM.SFO and gets an empty memo.
                gameInfo = this.sdm.NewGameInfo();
                gameInfo.GameID = this.gameID;
                gameInfo.Title = this.title;
                gameInfo.Memo = String.Empty;
                gameInfo.Insert();

                if (this.autoCommit) gameInfo.Commit();
                return gameInfo;
            }
            else
            {
                return null;
            }
        }

        private SaveDataInfo GetSaveDataInfo(bool doCreate)
        {
            if(this.versionInfo != null && this.versionInfo.SaveData != null)
            {
                return this.versionInfo.SaveData;
            }

            SaveDataInfo saveDataInfo = this.sdm.GetSaveDataInfoByFolderName(this.saveDataIDstr);
            if (saveDataInfo != null) return saveDataInfo;

            if(doCreate)
            {
                // A new save-data record needs its game, so the game is found or created before
                // it.
                GameInfo gameInfo = this.GetGameInfo(doCreate);
                if (gameInfo == null) return null;

                saveDataInfo = this.sdm.NewSaveDataInfo();
                saveDataInfo.Game = gameInfo;
                saveDataInfo.FolderName = this.saveDataIDstr;
                saveDataInfo.Memo = String.Empty;
                saveDataInfo.Insert();

                if (this.autoCommit) saveDataInfo.Commit();
                return saveDataInfo;
            }
            else
            {
                return null;
            }
        }

    }
}
