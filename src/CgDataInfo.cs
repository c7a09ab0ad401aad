using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {
	/// <summary>
	/// CgData info
	/// </summary>
	public class CgDataInfo : BaseInfo {
		private CategoryInfo category;
		private GameInfo game;

		/// <summary>
		/// The column read here is "CdID", not "CgDataID".
		/// </summary>
		public int CgDataID {
			get {
				return (int)base.GetData("CdID");
			}
		}

		public CategoryInfo Category {
			get {
				return this.category;
			}
			set {
				this.category = value;
				// Keeps the cached parent object and the foreign key column in step; a null value
				// throws before the column is written.
				base.SetData("CgID", this.category.CgID);
			}
		}

		public GameInfo Game {
			get {
				return this.game;
			}
			set {
				this.game = value;
				base.SetData("GameID", this.game.GameID);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the CgDataInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public CgDataInfo(DataRow row)
			: base(row) {
			// Both parents are loaded only when CgID is set, so a new link row leaves Category and
			// Game null until both setters are called.
			if (!row.IsNull("CgID")) {
				this.category = new CategoryInfo(base.row.GetParentRow("Category2CgData"));
				this.game = new GameInfo(base.row.GetParentRow("Game2CgData"));
			}
		}

		protected CgDataInfo()
			: base() {
		}

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			return (obj is CgDataInfo) && this.CgDataID == ((CgDataInfo)obj).CgDataID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			return this.CgDataID;
		}
		#endregion
	}
}
