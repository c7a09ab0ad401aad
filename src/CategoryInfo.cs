using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {
	/// <summary>
	/// カテゴリデータ情報
	/// </summary>
	public class CategoryInfo : BaseInfo {

		/// <summary>
		/// Read-only because the ID identifies the row and drives Equals and GetHashCode.
		/// </summary>
		public int CgID {
			get {
				return (int)base.GetData("CgID");
			}
		}

		public string Category {
			get {
				return (string)base.GetData("Category");
			}
			set {
				base.SetData("Category", value);
			}
		}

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

		/// <summary>
		/// Initializes a new instance of the CategoryInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public CategoryInfo(DataRow row)
			: base(row) {
		}

		protected CategoryInfo()
			: base() {
		}

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			// Equality is by CgID only; null or another type is not equal.
			return (obj is CategoryInfo) && this.CgID == ((CategoryInfo)obj).CgID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			// Uses the ID directly so equal objects always share a hash code.
			return this.CgID;
		}
		#endregion
	}
}
