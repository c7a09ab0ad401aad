using System;
using System.Data;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// BkData情報
	/// </summary>
	public class BkDataInfo : BaseInfo
	{
		private BackupInfo backup;
		private VersionInfo version;

		public int BdID {
			get {
				return (int)base.GetData("BdID");
			}
		}

		public BackupInfo Backup  {
			get {
				return this.backup;
			}
			set {
				this.backup = value;
				// The cached parent and the BkID column are updated together; a null value throws
				// before the column is written.
				base.SetData("BkID", this.backup.BkID);
			}
		}

		public VersionInfo Version  {
			get {
				return this.version;
			}
			set {
				this.version = value;
				// The cached version and the VerID column are updated together; assigning null
				// throws.
				base.SetData("VerID", this.version.VerID);
			}
		}

		/// <summary>
		/// Initializes a new instance of the BkDataInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public BkDataInfo(DataRow row)
			: base(row) {
			// Both parents are loaded only when BkID is set; new link rows start with null Backup
			// and Version.
			if (!row.IsNull("BkID")) {
				this.backup = new BackupInfo(row.GetParentRow("Backup2BkData"));
				this.version = new VersionInfo(row.GetParentRow("Version2BkData"));
			}
		}

		protected BkDataInfo()
			: base() {
		}

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by BdID only; null or another type is not equal.
			return (obj is BkDataInfo) && this.BdID == ((BkDataInfo)obj).BdID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			return this.BdID;
		}
		#endregion
	}
}
