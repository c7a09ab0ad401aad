using System;
using System.Data;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// Tag情報を扱うクラス。
	/// </summary>
	public class TagInfo : BaseInfo
	{
		#region property

		/// <summary>
		/// Tag ID is read-only because it is the row's identity for Equals and GetHashCode.
		/// </summary>
		public int TagID {
			get {
				return (int)base.GetData("TagID");
			}
		}

		public string TagName {
			get {
				return (string)base.GetData("TagName");
			}
			set {
				base.SetData("TagName", value);
			}
		}

		/// <summary>
		/// Display order is stored as given; no check for duplicates or range is made here.
		/// </summary>
		public int DispOrder {
			get {
				return (int)base.GetData("DispOrder");
			}
			set {
				base.SetData("DispOrder", value);
			}
		}

		public int IconNo {
			get {
				return (int)base.GetData("IconNo");
			}
			set {
				base.SetData("IconNo", value);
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
		/// Initializes a new instance of the TagInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public TagInfo(DataRow row)
			: base(row) {
		}

		protected TagInfo()
			: base() {
		}
		#endregion

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by TagID only; null or another type is not equal.
			return (obj is TagInfo) && this.TagID == ((TagInfo)obj).TagID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			// Returning the ID keeps the hash code consistent with Equals.
			return this.TagID;
		}
		#endregion
	}
}
