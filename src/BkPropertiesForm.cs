/*
 * Shows one backup's details and lets the user edit its title and memo. The caller must set Sdm
 * and BkInfo before showing the form, because Load reads both straight away. Date, source and data
 * count are read-only; OK writes back only when the title or memo text differs, commits through
 * Sdm, and reports that through IsUpdated.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// バックアップのプロパティを表示するフォーム
	/// </summary>
	public class BkPropertiesForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label titleLabel;
		private TextBox titleTextBox;
		private Label bkDateLabel;
		private TextBox bkDateTextBox;
		private Label sourceLabel;
		private TextBox sourceTextBox;
		private Label verCountLabel;
		private TextBox verCountTextBox;
		private Label memoLabel;
		private TextBox memoTextBox;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;

		#region フィールド
		/// <summary>ユーザデータ</summary>
		private UserDataSetting _userData;
		/// <summary>セーブデータマネージャ</summary>
		private SaveDataManager _sdm;
		/// <summary>表示するバックアップ</summary>
		private BackupInfo _bkInfo;
		/// <summary>更新フラグ</summary>
		private bool _isUpdated;
		#endregion

		#region プロパティ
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
		/// 表示するバックアップ情報へのアクセサ
		/// </summary>
		public BackupInfo BkInfo
		{
			get { return _bkInfo; }
			set { _bkInfo = value; }
		}

		/// <summary>
		/// 変更があったとき用のアクセサ
		/// </summary>
		public bool IsUpdated
		{
			get { return _isUpdated; }
		}
		#endregion

		/// <summary>
		/// バックアッププロパティフォームのコンストラクタ
		/// </summary>
		public BkPropertiesForm()
		{
			InitializeComponent();
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BkPropertiesForm_Load(object sender, EventArgs e)
		{
			titleTextBox.Text = _bkInfo.Title;
			// "g" is the short date plus short time pattern of the current culture.
			bkDateTextBox.Text = _bkInfo.BkDate.ToString("g");
			// The source text comes from the message resources, choosing one of two keys by
			// FromPSP.
			sourceTextBox.Text = Utils.MsgRM.GetString(_bkInfo.FromPSP ? "BkFromPSPStr" : "BkFromImportStr");
			// "n0" gives a whole number with group separators, so 1234 prints as 1,234 under an
			// English culture.
			verCountTextBox.Text = _sdm.GetCountInBkDataInfo(_bkInfo.BkID).ToString("n0");
			memoTextBox.Text = _bkInfo.Memo;
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// An untitled backup shows its date as the title, so leaving that text as it is
			// writes nothing and the backup stays untitled.
			if (titleTextBox.Text != _bkInfo.Title || memoTextBox.Text != _bkInfo.Memo)
			{
				// Both fields are written even if only one changed; Update is called on the
				// backup, then AcceptChanges on Sdm, and IsUpdated becomes true only on this path.
				_bkInfo.Title = titleTextBox.Text;
				_bkInfo.Memo = memoTextBox.Text;
				_bkInfo.Update();
				_sdm.AcceptChanges();
				_isUpdated = true;
			}
			// OK closes with DialogResult.OK whether or not anything changed, so callers check
			// IsUpdated to know if data was written.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Cancelボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Cancel writes nothing, so IsUpdated stays false.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// ヘルプボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void helpButton_Click(object sender, EventArgs e)
		{
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_CMENUBK);
		}
		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BkPropertiesForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.titleTextBox = new System.Windows.Forms.TextBox();
			this.bkDateLabel = new System.Windows.Forms.Label();
			this.bkDateTextBox = new System.Windows.Forms.TextBox();
			this.sourceLabel = new System.Windows.Forms.Label();
			this.sourceTextBox = new System.Windows.Forms.TextBox();
			this.verCountLabel = new System.Windows.Forms.Label();
			this.verCountTextBox = new System.Windows.Forms.TextBox();
			this.memoLabel = new System.Windows.Forms.Label();
			this.memoTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// titleTextBox
			// 
			resources.ApplyResources(this.titleTextBox, "titleTextBox");
			this.titleTextBox.Name = "titleTextBox";
			// 
			// bkDateLabel
			// 
			resources.ApplyResources(this.bkDateLabel, "bkDateLabel");
			this.bkDateLabel.Name = "bkDateLabel";
			// 
			// bkDateTextBox
			// 
			this.bkDateTextBox.ReadOnly = true;
			this.bkDateTextBox.TabStop = false;
			resources.ApplyResources(this.bkDateTextBox, "bkDateTextBox");
			this.bkDateTextBox.Name = "bkDateTextBox";
			// 
			// sourceLabel
			// 
			resources.ApplyResources(this.sourceLabel, "sourceLabel");
			this.sourceLabel.Name = "sourceLabel";
			// 
			// sourceTextBox
			// 
			this.sourceTextBox.ReadOnly = true;
			this.sourceTextBox.TabStop = false;
			resources.ApplyResources(this.sourceTextBox, "sourceTextBox");
			this.sourceTextBox.Name = "sourceTextBox";
			// 
			// verCountLabel
			// 
			resources.ApplyResources(this.verCountLabel, "verCountLabel");
			this.verCountLabel.Name = "verCountLabel";
			// 
			// verCountTextBox
			// 
			this.verCountTextBox.ReadOnly = true;
			this.verCountTextBox.TabStop = false;
			resources.ApplyResources(this.verCountTextBox, "verCountTextBox");
			this.verCountTextBox.Name = "verCountTextBox";
			// 
			// memoLabel
			// 
			resources.ApplyResources(this.memoLabel, "memoLabel");
			this.memoLabel.Name = "memoLabel";
			// 
			// memoTextBox
			// 
			this.memoTextBox.AcceptsReturn = true;
			this.memoTextBox.Multiline = true;
			this.memoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			resources.ApplyResources(this.memoTextBox, "memoTextBox");
			this.memoTextBox.Name = "memoTextBox";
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
			// this
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.memoTextBox);
			this.Controls.Add(this.memoLabel);
			this.Controls.Add(this.verCountTextBox);
			this.Controls.Add(this.verCountLabel);
			this.Controls.Add(this.sourceTextBox);
			this.Controls.Add(this.sourceLabel);
			this.Controls.Add(this.bkDateTextBox);
			this.Controls.Add(this.bkDateLabel);
			this.Controls.Add(this.titleTextBox);
			this.Controls.Add(this.titleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BkPropertiesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.BkPropertiesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
