/*
 * Finds removable drives that look like a PSP memory stick and keeps them in a SortedList keyed by
 * drive root name, along with one selected drive and its DriveInfo. Add scans DriveInfo.GetDrives,
 * filters each drive through CheckPSPDrive and adds only names not yet listed, selecting the first
 * hit when nothing is selected. Reload empties everything and rescans; Delete rescans while
 * keeping the current selection if it is still present. The constants are the Windows
 * device-change message and its arrival and removal codes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// PSP のあるドライブを格納するクラス
	/// </summary>
	public class PSPDrives
	{
		#region 定数
		/// <summary>デバイス変更通知のWindowsメッセージ</summary>
		public const int WM_DEVICECHANGE = 0x0219;
		/// <summary>デバイスが追加された</summary>
		public const int DBT_DEVICEARRIVAL = 0x8000;
		/// <summary>デバイスが取り外された</summary>
		public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
		#endregion

		#region プロパティ
		/// <summary>
		/// PSPドライブのリスト
		/// </summary>
		public SortedList Drivelist
		{
			get
			{
				return this.drivelist;
			}
		}
		/// <summary>
		/// 選択中のドライブ
		/// </summary>
		public string Selected_drive
		{
			get
			{
				return this.selected_drive;
			}
			set
			{
				this.selected_drive = value;
                // Every assignment builds a fresh DriveInfo from the new name, so the two fields
                // stay in step; DriveInfo rejects an empty name, so Reload and Delete clear both
                // backing fields directly instead of using this setter.
                this.selected_driveinfo = new DriveInfo(this.Selected_drive);
			}
		}
        /// <summary>
        /// 選択中のドライブ用のDriveInfo
        /// </summary>
        public DriveInfo Selected_driveinfo
        {
            get
            {
                return this.selected_driveinfo;
            }
        }
		#endregion
		#region フィールド
		/// <summary>
		/// psp ドライブリスト。一度検出したドライブを一通り記録
		/// </summary>
		private SortedList drivelist = new SortedList();
		/// <summary>
		/// 選択中のドライブ
		/// </summary>
		private string selected_drive = "";
        /// <summary>
        /// 選択中のドライブ用のDriveInfo
        /// </summary>
        private DriveInfo selected_driveinfo= null;
		#endregion
		#region メソッド
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSPDrives() : base()
		{
			this.Add();
		}

		/// <summary>
		/// ドライブリストにPSPドライブを追加する
		/// </summary>
		/// <returns>新しいドライブが見つかったかどうか</returns>
		public bool Add()
		{
			bool flag_found_newdrive = false;

			System.IO.DriveInfo[] alldrives = System.IO.DriveInfo.GetDrives();
            // If any drive check throws, the result is false, even though drives added before the
            // failure stay in the list and one may already be selected.
            try
            {
                foreach (System.IO.DriveInfo nowdrive in alldrives)
                {
                    // Root names such as "E:\" are the keys, so a drive already recorded is
                    // skipped and only newly seen drives count as found.
                    if (this.CheckPSPDrive(nowdrive) && !this.drivelist.Contains(nowdrive.Name))
                    {
                        this.drivelist.Add(nowdrive.Name, nowdrive);
                        if (this.selected_drive == "")
                        {
                            // Goes through the property so the DriveInfo is built too; only the
                            // first new drive is selected, and only when nothing was selected.
                            this.Selected_drive = nowdrive.Name;
                        }
                        flag_found_newdrive = true;
                    }
                }
                return flag_found_newdrive;
            }
            catch
            {
                //ドライブは検索できたが、アクセスはできない
                return false;
            }
		}

		/// <summary>
		/// リロード
		/// </summary>
		public bool Reload()
		{
			this.drivelist.Clear();
			this.selected_drive = "";
			this.selected_driveinfo = null;
			return this.Add();
		}
		/// <summary>
		/// ドライブ情報のパージ
		/// </summary>
		/// <returns>パージ出来たかどうか</returns>
		public bool Delete()
		{
			try
			{
				// Count taken before the rescan; with E:\ and F:\ listed and F:\ removed, 2
				// becomes 1, so a purge is reported.
				int drivecount = this.drivelist.Count;
				this.drivelist.Clear();
				// Add leaves a non-empty selection alone, so a selection that has vanished is
				// handled by the block below.
				this.Add();
				// A change in the drive count, or the loss of the selected drive, counts as a purge.
				if (drivecount != this.drivelist.Count ||
					(this.selected_drive != "" && !this.drivelist.Contains(this.selected_drive)))
				{
					if (!this.drivelist.Contains(this.selected_drive))
					{
						if (this.drivelist.Count > 0)
						{
							// SortedList keeps its keys in order, so index 0 is the lowest root
							// name, e.g. E:\ before F:\.
							this.Selected_drive = (string)this.drivelist.GetKey(0);
						}
						else
						{
							this.selected_drive = "";
							this.selected_driveinfo = null;
						}
					}
					return true;
				}
				return false;
			}
			catch
			{
				// Any exception is reported as true, the same as a purge.
				return true;
			}
		}

		/// <summary>
		/// PSPドライブの検出
		/// </summary>
		/// <param name="drive"></param>
		/// <returns></returns>
		private bool CheckPSPDrive(DriveInfo drive)
		{
			// Only removable drives qualify, so other drive types are rejected before any file
			// system access.
			if (drive.DriveType != DriveType.Removable)
			{
				return false;
			}
			//標準のPSPの場合はpspなMSを示す固有ディレクトリがあるので見ておこう
			if (Directory.Exists(drive.Name + "PSP") ||
                Directory.Exists(drive.Name + "MP_ROOT"))
			{
				return true;
			}
			else if (File.Exists(drive.Name + "MEMSTICK.IND") ||
                     File.Exists(drive.Name + "MSTK_PRO.IND"))
			{
				return true;
			}
			return false;
		}
		#endregion

	}
}
