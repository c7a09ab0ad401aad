using System;
using System.Data;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// TagData情報
	/// </summary>
	public class TagDataInfo : BaseInfo
	{
		private TagInfo tag;
		private VersionInfo version;

		public int TdID {
			get {
				return (int)base.GetData("TdID");
			}
		}

		public TagInfo Tag  {
			get {
				return this.tag;
			}
			set {
				this.tag = value;
				// The cached tag and the TagID column are kept in step; assigning null throws
				// before the column is written.
				base.SetData("TagID", this.tag.TagID);
			}
		}

		public VersionInfo Version  {
			get {
				return this.version;
			}
			set {
				this.version = value;
				// The cached version and the VerID column are kept in step; a null value throws.
				base.SetData("VerID", this.version.VerID);
			}
		}

		/// <summary>
		/// Initializes a new instance of the TagDataInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public TagDataInfo(DataRow row)
			: base(row) {
			// Tag and Version are loaded only when TagID is set, so a new link row needs both
			// setters.
			if (!row.IsNull("TagID")) {
				this.tag = new TagInfo(row.GetParentRow("Tag2TagData"));
				this.version = new VersionInfo(row.GetParentRow("Version2TagData"));
			}
		}

		protected TagDataInfo()
			: base() {
		}

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by TdID only; null or another type is not equal.
			return (obj is TagDataInfo) && this.TdID == ((TagDataInfo)obj).TdID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			return this.TdID;
		}
		#endregion
	}
}
