using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {

	public class GameInfo : BaseInfo {

		/// <summary>
		/// GameID is the key and is settable, so changing it changes Equals and GetHashCode for
		/// this object.
		/// </summary>
		public string GameID {
            get {
                return (string)base.GetData("GameID");
            }
            set {
				base.SetData("GameID", value);
            }
		}

		public string Title {
			get {
				return (string)base.GetData("Title");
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

		/// <summary>
		/// Reference count columns are read-only here; the orphan cleanup in SaveDataInfo and
		/// VersionInfo deletes games whose SdRefNum is 0.
		/// </summary>
		public int CgRefNum {
			get {
				return (int)base.GetData("CgRefNum");
			}
		}

		public int SdRefNum {
			get {
				return (int)base.GetData("SdRefNum");
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the GameInfo.
		/// </summary>
		/// <param name="row">対応するDataRow情報</param>
		public GameInfo(DataRow row)
			: base(row) {
		}

		protected GameInfo()
			: base() {
		}

		#region Object methods
		/// <summary>
		/// The base equality method is replaced.
		/// </summary>
		/// <param name="obj">比較</param>
		public override bool Equals(object obj) {
			return (obj is GameInfo) && this.GameID == ((GameInfo)obj).GameID;
		}

		/// <summary>
		/// The base GetHashCode is replaced.
		/// </summary>
		public override int GetHashCode() {
			// Throws when GameID is DBNull, because the cast in GameID fails.
			return this.GameID.GetHashCode();
		}
		#endregion
	}
}
