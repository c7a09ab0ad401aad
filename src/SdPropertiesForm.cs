/*
 * A modal dialog that shows one save data entry's folder name, game title, VerRefNum value and
 * memo, and lets only the memo be edited. The caller must set Sdm and SdInfo before showing it,
 * because the Load handler reads SdInfo straight away. On OK, a changed memo is written to the
 * record through Update and then committed through the manager's AcceptChanges, and IsUpdated
 * tells the caller that this happened. An unchanged memo, or Cancel, writes nothing.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// セーブデータのプロパティを表示するフォーム
	/// </summary>
	public class SdPropertiesForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label folderLabel;
		private TextBox folderTextBox;
		private Label gameTitleLabel;
		private TextBox gameTitleTextBox;
		private Label verCountLabel;
		private TextBox verCountTextBox;
		private Label memoLabel;
		private TextBox memoTextBox;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;

		#region フィールド
		/// <summary>セーブデータマネージャ</summary>
		private SaveDataManager _sdm;
		/// <summary>表示するセーブデータ</summary>
		private SaveDataInfo _sdInfo;
		/// <summary>更新フラグ</summary>
		private bool _isUpdated;
		#endregion

		#region プロパティ
		/// <summary>
		/// SaveDataManager (セーブデータを管理するクラス) へのアクセサ
		/// </summary>
		public SaveDataManager Sdm
		{
			get { return _sdm; }
			set { _sdm = value; }
		}

		/// <summary>
		/// 表示するセーブデータ情報へのアクセサ
		/// </summary>
		public SaveDataInfo SdInfo
		{
			get { return _sdInfo; }
			set { _sdInfo = value; }
		}

		/// <summary>
		/// 変更があったとき用のアクセサ
		/// </summary>
		public bool IsUpdated
		{
			// There is no setter: it becomes true only on the OK path that writes a changed memo,
			// and it stays false after Cancel.
			get { return _isUpdated; }
		}
		#endregion

		/// <summary>
		/// セーブデータプロパティフォームのコンストラクタ
		/// </summary>
		public SdPropertiesForm()
		{
			InitializeComponent();
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SdPropertiesForm_Load(object sender, EventArgs e)
		{
			folderTextBox.Text = _sdInfo.FolderName;
			gameTitleTextBox.Text = _sdInfo.Game.Title;
			// The "n0" format adds digit grouping and drops decimals, so 1234 shows as "1,234" in
			// a culture that groups with commas.
			verCountTextBox.Text = _sdInfo.VerRefNum.ToString("n0");
			memoTextBox.Text = _sdInfo.Memo;
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Comparing first means an untouched memo causes no record update and no commit, and
			// the caller sees IsUpdated as false.
			if (memoTextBox.Text != _sdInfo.Memo)
			{
				_sdInfo.Memo = memoTextBox.Text;
				// Update is called before AcceptChanges so that the memo edit is among the pending
				// changes that the manager then commits.
				_sdInfo.Update();
				_sdm.AcceptChanges();
				_isUpdated = true;
			}
			// OK is also the form's AcceptButton, so pressing Enter follows this same path.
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
			// cancelButton is also the form's CancelButton, so Esc ends here too and nothing is
			// written.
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
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_CMENUSD);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SdPropertiesForm));
			this.folderLabel = new System.Windows.Forms.Label();
			this.folderTextBox = new System.Windows.Forms.TextBox();
			this.gameTitleLabel = new System.Windows.Forms.Label();
			this.gameTitleTextBox = new System.Windows.Forms.TextBox();
			this.verCountLabel = new System.Windows.Forms.Label();
			this.verCountTextBox = new System.Windows.Forms.TextBox();
			this.memoLabel = new System.Windows.Forms.Label();
			this.memoTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// folderLabel
			// 
			resources.ApplyResources(this.folderLabel, "folderLabel");
			this.folderLabel.Name = "folderLabel";
			// 
			// folderTextBox
			// 
			this.folderTextBox.ReadOnly = true;
			this.folderTextBox.TabStop = false;
			resources.ApplyResources(this.folderTextBox, "folderTextBox");
			this.folderTextBox.Name = "folderTextBox";
			// 
			// gameTitleLabel
			// 
			resources.ApplyResources(this.gameTitleLabel, "gameTitleLabel");
			this.gameTitleLabel.Name = "gameTitleLabel";
			// 
			// gameTitleTextBox
			// 
			this.gameTitleTextBox.ReadOnly = true;
			this.gameTitleTextBox.TabStop = false;
			resources.ApplyResources(this.gameTitleTextBox, "gameTitleTextBox");
			this.gameTitleTextBox.Name = "gameTitleTextBox";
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
			this.Controls.Add(this.gameTitleTextBox);
			this.Controls.Add(this.gameTitleLabel);
			this.Controls.Add(this.folderTextBox);
			this.Controls.Add(this.folderLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SdPropertiesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.SdPropertiesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
