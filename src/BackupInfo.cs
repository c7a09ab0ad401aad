using System;
using System.Data;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// バックアップタグ情報を扱うクラス。
	/// </summary>
	public class BackupInfo : BaseInfo
	{
		#region property

		/// <summary>
		/// Backup ID is read-only and is the identity used by Equals and GetHashCode.
		/// </summary>
		public int BkID {
			get {
				return (int)base.GetData("BkID");
			}
		}

		public DateTime BkDate {
			get {
				return (DateTime)base.GetData("BkDate");
			}
			set {
				base.SetData("BkDate", value);
			}
		}

		public Boolean FromPSP {
			get {
				return (bool)base.GetData("FromPSP");
			}
			set {
				base.SetData("FromPSP", value);
			}
		}

		public string Title {
			get {
				object o = base.GetData("Title");
				// A missing title falls back to the backup date, for example "2010/03/05
				// 14:07:09". The date format follows the current culture's date separator.
				if (o.GetType() == typeof(System.DBNull))
					return BkDate.ToString("yyyy/MM/dd HH:mm:ss");
				return (string)o;
			}
			set {
				base.SetData("Title", value);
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
	
		#endregion

		#region constructor

		/// <summary>
		/// Initializes a new instance of the BackupInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public BackupInfo(DataRow row)
			: base(row) {
		}

		protected BackupInfo()
			: base() {
		}
		#endregion

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by BkID only; null or another type is not equal.
			return (obj is BackupInfo) && this.BkID == ((BackupInfo)obj).BkID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			// The hash code is the ID, consistent with Equals.
			return this.BkID;
		}
		#endregion
	}
}
