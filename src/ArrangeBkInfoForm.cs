/*
 * Collects backups that could be removed, per three check boxes, and deletes nothing itself. The
 * caller sets Userdata and Sdm before showing it: Load copies the saved choices into the boxes,
 * and OK asks Sdm for every backup, runs up to three passes that add matches to BkIDList and
 * BkInfoList, then saves the boxes to Userdata. Each pass skips backups already collected, so
 * earlier passes limit later ones, and the containment pass runs only when the duplicate pass is
 * on.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// バックアップの整理をするフォーム
	/// </summary>
	public class ArrangeBkInfoForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private CheckBox delEmptyBkInfoCheckBox;
		private CheckBox delRepetitionBkInfoCheckBox;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;
		private CheckBox delIncludeOtherBkInfoCheckBox;

		private UserDataSetting _userData;
		private SaveDataManager _sdm;

		/// <summary>
		/// UserData (アプリケーションの設定) へのアクセサ
		/// </summary>
		public UserDataSetting Userdata
		{
			get { return _userData; }
			set { _userData = value; }
		}

		/// <summary>
		/// SaveDataManager (セーブデータを管理するクラス) へのアクセサ
		/// </summary>
		public SaveDataManager Sdm
		{
			get { return _sdm; }
			set { _sdm = value; }
		}

		/// <summary>
		/// True once any backup has been collected.
		/// </summary>
		private bool _isUpdated;

		/// <summary>
		/// 変更があったとき用のアクセサ
		/// </summary>
		public bool IsUpdated
		{
			get { return _isUpdated; }
		}

		/// <summary>
		/// Grows in step with _bkInfoList, so one index names one backup, and doubles as the set of
		/// IDs already collected.
		/// </summary>
		private ArrayList _bkIDList = new ArrayList();

		/// <summary>
		/// 削除対象となったBackupInfoのBkIDのリスト
		/// </summary>
		public ArrayList BkIDList
		{
			get { return _bkIDList; }
		}

		private ArrayList _bkInfoList = new ArrayList();

		/// <summary>
		/// Backupを入れているリストへのアクセサ
		/// </summary>
		public ArrayList BkInfoList
		{
			get { return _bkInfoList; }
		}


		/// <summary>
		/// 整理公開メソッドのコンストラクタ。
		/// </summary>
		public ArrangeBkInfoForm()
		{
			InitializeComponent();
		}


		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				//カーソルを砂時計にする
				this.Cursor = Cursors.WaitCursor;
				// Every pass walks this one list in Sdm's order, which decides which copy of a
				// duplicate is kept.
				ArrayList bkInfos = _sdm.GetAllBackupInfo();
				if (delEmptyBkInfoCheckBox.Checked)
				{
					// Empty means GetCountInBkDataInfo returns zero for the BkID.
					foreach (BackupInfo bi in bkInfos)
					{
						//削除対象とするBackupInfoが まだBkIDListに追加さていないか
						if (!_bkIDList.Contains(bi.BkID))
						{
							//BackupInfoに登録されているデータが一件もないか
							if (_sdm.GetCountInBkDataInfo(bi.BkID) == 0)
							{
								_bkIDList.Add(bi.BkID);
								_bkInfoList.Add(bi);
								_isUpdated = true;
							}
						}
					}
				}
				// Each entry is compared only with later ones, so the last entry is never a base.
				// Example: for identical PSP backups A, B, C, A matches B and is collected, B
				// matches C and is collected, and C is kept.
				if (delRepetitionBkInfoCheckBox.Checked)
				{
					//全くの同一なデータを除外
					for (int compareNum = 0; compareNum < bkInfos.Count - 1; compareNum++)
					{
						BackupInfo baseBkInfo = (BackupInfo)bkInfos[compareNum];
						if (!_bkIDList.Contains(baseBkInfo.BkID))
						{
							if (CompareBkInfoForCompleteSameData(compareNum, bkInfos))
							{
								_bkIDList.Add(baseBkInfo.BkID);
								_bkInfoList.Add(baseBkInfo);
								_isUpdated = true;
							}
						}
					}
					// A backup is collected when an uncollected backup with a strictly larger
					// count holds all of its VerIDs, so two equal backups never remove each other
					// here.
					if (delIncludeOtherBkInfoCheckBox.Checked)
					{
						//他のBkInfoを包含するデータを除外
						foreach (BackupInfo baseBkInfo in bkInfos)
						{
							if (!_bkIDList.Contains(baseBkInfo.BkID))
							{
								if (CompareBkInfoForIncludeInOtherBkInfo(baseBkInfo, bkInfos))
								{
									_bkIDList.Add(baseBkInfo.BkID);
									_bkInfoList.Add(baseBkInfo);
									_isUpdated = true;
								}
							}
						}
					}
				}
				_userData.DelEmptyBkInfo = delEmptyBkInfoCheckBox.Checked;
				_userData.DelRepetitionBkInfo = delRepetitionBkInfoCheckBox.Checked;
				_userData.DelIncludeOtherBkInfo = delIncludeOtherBkInfoCheckBox.Checked;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception oe)
			{
				// On failure the dialog closes with Abort and Userdata is not saved; anything
				// collected so far stays in the lists.
				Program.ShowErrorMessage(oe, true);
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
			finally
			{
				this.Cursor = this.DefaultCursor;
			}
		}

		/// <summary>
		/// Cancelボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// すべて同じデータのBkInfoを削除対象に追加する
		/// </summary>
		/// <param name="num">比較元のBkinfo番号</param>
		/// <param name="bkInfoList">比較を行うBkinfoのリスト</param>
		/// <returns></returns>
		private bool CompareBkInfoForCompleteSameData(int num, ArrayList bkInfoList)
		{
			// Both sides must be FromPSP, so an imported backup is never collected or kept as a
			// duplicate here.
			BackupInfo baseBkInfo = (BackupInfo)bkInfoList[num];
			if (!baseBkInfo.FromPSP)
			{
				return false;
			}
			for (int compareNum = num + 1; compareNum < bkInfoList.Count; compareNum++)
			{
				BackupInfo targetBkInfo = (BackupInfo)bkInfoList[compareNum];
				// Counts from Sdm must match before the VerID lists are compared; the first match
				// ends the search.
				int baseBkInfoCount = _sdm.GetCountInBkDataInfo(baseBkInfo.BkID);
				int targetBkInfoCount = _sdm.GetCountInBkDataInfo(targetBkInfo.BkID);
				if (targetBkInfo.FromPSP && baseBkInfoCount == targetBkInfoCount)
				{
					if (CompareBkInfoContents(baseBkInfo, targetBkInfo, true))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 他のBkInfoのデータを包含するBkInfoを削除対象に追加する
		/// </summary>
		/// <param name="bkInfo">比較元のBkinfo</param>
		/// <param name="bkInfoList">比較を行うBkinfoのリスト</param>
		/// <returns></returns>
		private bool CompareBkInfoForIncludeInOtherBkInfo(BackupInfo bkInfo, ArrayList bkInfoList)
		{
			int baseBkInfoCount = _sdm.GetCountInBkDataInfo(bkInfo.BkID);
			foreach (BackupInfo targetBkInfo in bkInfoList)
			{
				int targetBkInfoCount = _sdm.GetCountInBkDataInfo(targetBkInfo.BkID);
				// A collected backup cannot be the container, so nothing is removed in favour of a
				// backup that is itself being removed.
				if (!_bkIDList.Contains(targetBkInfo.BkID) && baseBkInfoCount < targetBkInfoCount)
				{
					if (CompareBkInfoContents(bkInfo, targetBkInfo, false))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// BkInfoが持っている中身を比較
		/// </summary>
		/// <param name="baseBkInfo">元のBkInfo</param>
		/// <param name="targetBkInfo">比較対象のBkInfo</param>
		/// <param name="isSame">完全に一致するか</param>
		/// <returns>isSameパラメータに基づき baseBkInfoが targetBkInfoの中身と等しいか baseBkInfoが targetBkInfoに包含されているか</returns>
		private bool CompareBkInfoContents(BackupInfo baseBkInfo, BackupInfo targetBkInfo, bool isSame)
		{
			ArrayList baseVerIDList = _sdm.GetVerIdListByBkID(baseBkInfo.BkID);
			ArrayList targetVerIDList = _sdm.GetVerIdListByBkID(targetBkInfo.BkID);
			// The base cannot equal or fit in a target with fewer VerIDs. Example: with base {1,
			// 2} and target {1, 2, 3}, isSame false gives true, while isSame true fails because 2
			// and 3 differ. A base with no VerIDs passes the loop.
			if (baseVerIDList.Count <= targetVerIDList.Count)
			{
				if (isSame)
				{
					//VerIDの数が違うとダメなので VerIDの数が等しいか比較して違うならfalse
					if (baseVerIDList.Count != targetVerIDList.Count)
					{
						return false;
					}
				}
				bool result = true;
				// Elements are unboxed as int; one missing ID makes the result false.
				foreach (int verID in baseVerIDList)
				{
					if (!targetVerIDList.Contains(verID))
					{
						//一つでも含まれていないファイルがあるとダメなのでfalse
						result = false;
					}
				}
				return result;
			}
			return false;
		}

		/// <summary>
		/// ヘルプボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void helpButton_Click(object sender, EventArgs e)
		{
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_ARRANGE_BK_VIEW);
		}

		/// <summary>
		/// 重複BUの除外のチェックボックスのチェックが変更されたら
		/// 内部包含の削除のチェックボックスの有効、無効を変更する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void delRepetitionBkInfoCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Containment runs inside the duplicate pass, so switching duplicates off also clears
			// and disables it.
			if (delRepetitionBkInfoCheckBox.Checked)
			{
				delIncludeOtherBkInfoCheckBox.Enabled = true;
			}
			else
			{
				delIncludeOtherBkInfoCheckBox.Enabled = false;
				delIncludeOtherBkInfoCheckBox.Checked = false;
			}
		}

		private void ArrangeBkInfoForm_Load(object sender, EventArgs e)
		{
			delEmptyBkInfoCheckBox.Checked = _userData.DelEmptyBkInfo;
			// This raises CheckedChanged when the saved value differs from the designer default of
			// checked, disabling the containment box before it is set; that box is checked only
			// when both settings are true.
			delRepetitionBkInfoCheckBox.Checked = _userData.DelRepetitionBkInfo;
			delIncludeOtherBkInfoCheckBox.Checked =
				(_userData.DelRepetitionBkInfo && _userData.DelIncludeOtherBkInfo);
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows フォーム デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArrangeBkInfoForm));
			this.delEmptyBkInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.delRepetitionBkInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.delIncludeOtherBkInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// delEmptyBkInfoCheckBox
			// 
			resources.ApplyResources(this.delEmptyBkInfoCheckBox, "delEmptyBkInfoCheckBox");
			this.delEmptyBkInfoCheckBox.Checked = true;
			this.delEmptyBkInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.delEmptyBkInfoCheckBox.Name = "delEmptyBkInfoCheckBox";
			this.delEmptyBkInfoCheckBox.UseVisualStyleBackColor = true;
			// 
			// delRepetitionBkInfoCheckBox
			// 
			resources.ApplyResources(this.delRepetitionBkInfoCheckBox, "delRepetitionBkInfoCheckBox");
			this.delRepetitionBkInfoCheckBox.Checked = true;
			this.delRepetitionBkInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.delRepetitionBkInfoCheckBox.Name = "delRepetitionBkInfoCheckBox";
			this.delRepetitionBkInfoCheckBox.UseVisualStyleBackColor = true;
			this.delRepetitionBkInfoCheckBox.CheckedChanged += new System.EventHandler(this.delRepetitionBkInfoCheckBox_CheckedChanged);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// delIncludeOtherBkInfoCheckBox
			// 
			resources.ApplyResources(this.delIncludeOtherBkInfoCheckBox, "delIncludeOtherBkInfoCheckBox");
			this.delIncludeOtherBkInfoCheckBox.Name = "delIncludeOtherBkInfoCheckBox";
			this.delIncludeOtherBkInfoCheckBox.UseVisualStyleBackColor = true;
			// 
			// this
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.delIncludeOtherBkInfoCheckBox);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.delRepetitionBkInfoCheckBox);
			this.Controls.Add(this.delEmptyBkInfoCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ArrangeBkInfoForm";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.ArrangeBkInfoForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
