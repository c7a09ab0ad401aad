/*
 * Wraps a save-data DataRow, exposing its columns as typed properties and linking it to its parent
 * game row. Reads and writes go through BaseInfo, so edits stay pending in the row until Commit or
 * Cancel. Deleting an entry also deletes every game row whose SdRefNum is zero. Commit then
 * accepts changes across the whole DataSet, so those extra deletions are settled together.
 */
using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {
	/// <summary>
	/// SaveData Info
	/// </summary>
	public class SaveDataInfo : BaseInfo {
		private GameInfo game;

		public int SdID {
			get {
				return (int)base.GetData("SdID");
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

		public string FolderName {
			get {
				return (string)base.GetData("FolderName");
			}
			set {
				base.SetData("FolderName", value);
			}
		}

		/// <summary>
		/// 現在のバージョン。
		/// </summary>
		public int CurVerID {
			get {
				object o = base.GetData("CurVerID");
				// An empty CurVerID column reads as -1 instead of failing the int cast.
				if (o.GetType() == typeof(System.DBNull)) return -1;
				return (int)o;
			}
			set {
				base.SetData("CurVerID", value);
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

		public int VerRefNum {
			get {
				return (int)base.GetData("VerRefNum");
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the SaveDataInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public SaveDataInfo(DataRow row)
			: base(row) {
			// The parent game is resolved only when GameID is set; otherwise Game stays null until
			// it is assigned.
			if (row != null && !row.IsNull("GameID")) {
				game = new GameInfo(base.row.GetParentRow("Game2SaveData"));
			}
		}

		protected SaveDataInfo()
			: base() {
		}

		#region class method

		public override void Delete() {
			base.Delete();
			DataRow[] unRefs = this.row.Table.DataSet
				.Tables["T_GameInfo"].Select("SdRefNum=0");
			if (unRefs.Length > 0) {
				foreach (DataRow row in unRefs) {
					row.Delete();
				}
			}
		}

		public override void Commit() {
			// A deleted row and the game rows removed by Delete are accepted in one DataSet-wide
			// call; any other state accepts only this row.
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
			return (obj is SaveDataInfo) && this.SdID == ((SaveDataInfo)obj).SdID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			return this.SdID;
		}
		#endregion
	}
}
