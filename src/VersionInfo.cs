/*
 * Wraps a save-data version DataRow with typed properties and a link to its parent save-data
 * entry, resolved through the SaveData2Version relation when SdID is set. It also builds the
 * version's storage folder path and reports whether this is the entry's current version. Delete
 * cascades by removing save-data rows with VerRefNum zero and then game rows with SdRefNum zero.
 * After a deletion, Commit accepts the whole DataSet so all of those deletions settle together.
 */
using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {
	/// <summary>
	/// セーブデータのバージョン情報を扱うクラス。
	/// </summary>
	public class VersionInfo : BaseInfo {
		private SaveDataInfo saveData;

	#region property

		public int VerID {
			get {
				return (int)base.GetData("VerID");
			}
		}

		public SaveDataInfo SaveData  {
			get {
				return this.saveData;
			}
			set {
				this.saveData = value;
				base.SetData("SdID", this.saveData.SdID);
			}
		}

		public bool FromPSP {
			get {
				return (bool)base.GetData("FromPSP");
			}
			set {
				base.SetData("FromPSP", value);
			}
		}

		public DateTime SaveDate {
			get {
				return (DateTime)base.GetData("SaveDate");
			}
			set {
				base.SetData("SaveDate", value);
			}
		}

		public long Size {
			get {
				return (long)base.GetData("Size");
			}
			set {
				base.SetData("Size", value);
			}
		}

		public string Info {
			get {
				return (string)base.GetData("Info");
			}
			set {
				base.SetData("Info", value);
			}
		}

		public string Description {
			get {
				return (string)base.GetData("Description");
			}
			set {
				base.SetData("Description", value);
			}
		}

		public string Memo {
			get {
				return (string)base.GetData("Memo");
			}
			set {
				base.SetData("Memo", value);
			}
		}

		/// <summary>
		/// 現在のバージョンかどうか。
		/// </summary>
		public bool IsCurrent {
			get {
				// Compares against the parent's CurVerID, which reads as -1 when that column is
				// unset.
				return this.VerID == this.SaveData.CurVerID;
			}
		}

		public int BkRefNum {
			get {
				return (int)base.GetData("BkRefNum");
			}
		}

		public int TagRefNum {
			get {
				return (int)base.GetData("TagRefNum");
			}
		}
	
	#endregion

	#region constructor

		/// <summary>
		/// Initializes a new instance of the VersionInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public VersionInfo(DataRow row)
			: base(row) {
			if (!row.IsNull("SdID")) {
				this.saveData = new SaveDataInfo(row.GetParentRow("SaveData2Version"));
			}
		}

		protected VersionInfo()
			: base() {
		}
	#endregion
	
		#region class method

		/// <summary>
		/// Builds a relative path from three parts: "backup" when FromPSP is true and "import"
		/// otherwise, then the parent FolderName, then SaveDate as 14 digits. For FromPSP false and
		/// FolderName "F1", the result is import\F1\ followed by the timestamp. With no parent
		/// entry it returns an empty string.
		/// </summary>
		public String GetDataFolder() {
			if (this.saveData != null) {
				return (this.FromPSP ? "backup" : "import")
					+ "\\" + this.SaveData.FolderName + "\\" + this.SaveDate.ToString("yyyyMMddHHmmss");
			}
			return string.Empty;
		}

		public override void Delete() {
			base.Delete();
			DataRow[] unRefs = this.row.Table.DataSet
				.Tables["T_SaveDataInfo"].Select("VerRefNum=0");
			if (unRefs.Length > 0) {
				foreach (DataRow row in unRefs) {
					row.Delete();
				}
			}
			// The game pass runs after the save-data pass, so it sees the rows deleted just above.
			unRefs = this.row.Table.DataSet
				.Tables["T_GameInfo"].Select("SdRefNum=0");
			if (unRefs.Length > 0) {
				foreach (DataRow row in unRefs) {
					row.Delete();
				}
			}
		}

		public override void Commit() {
			if (this.row.RowState == DataRowState.Deleted) {
				this.row.Table.DataSet.AcceptChanges();
			} else {
				base.Commit();
			}
		}
		#endregion

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by VerID only; null or another type is not equal.
			return (obj is VersionInfo) && this.VerID == ((VersionInfo)obj).VerID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			return this.VerID;
		}
		#endregion

	}
}
