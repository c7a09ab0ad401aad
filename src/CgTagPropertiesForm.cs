/*
 * Shows and edits the name and memo of either a category or a tag in one dialog. The caller sets
 * Sdm and one of CgInfo or TagInfo; a non-null CgInfo selects category mode for the caption, the
 * fields, the save and the help topic, and otherwise TagInfo is used, so leaving both null fails
 * on Load. OK saves only changed text and commits through Sdm once.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// カテゴリかタグのプロパティを表示するフォーム
	/// </summary>
	public class CgTagPropertiesForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label nameLabel;
		private TextBox nameTextBox;
		private Label memoLabel;
		private TextBox memoTextBox;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;

		#region フィールド
		/// <summary>セーブデータマネージャ</summary>
		private SaveDataManager _sdm;
		/// <summary>表示するカテゴリ（タグのときは null）</summary>
		private CategoryInfo _cgInfo;
		/// <summary>表示するタグ（カテゴリのときは null）</summary>
		private TagInfo _tagInfo;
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
		/// 表示するカテゴリ情報へのアクセサ（タグを表示するときは設定しない）
		/// </summary>
		public CategoryInfo CgInfo
		{
			// Takes priority over TagInfo in every method that checks it.
			get { return _cgInfo; }
			set { _cgInfo = value; }
		}

		/// <summary>
		/// 表示するタグ情報へのアクセサ（カテゴリを表示するときは設定しない）
		/// </summary>
		public TagInfo TagInfo
		{
			get { return _tagInfo; }
			set { _tagInfo = value; }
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
		/// カテゴリ・タグプロパティフォームのコンストラクタ
		/// </summary>
		public CgTagPropertiesForm()
		{
			InitializeComponent();
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CgTagPropertiesForm_Load(object sender, EventArgs e)
		{
			// A set category wins; otherwise the dialog shows the tag.
			if (_cgInfo != null)
			{
				// The window caption comes from the message resources so the same form reads as a
				// category or a tag dialog.
				this.Text = Utils.MsgRM.GetString("CgPropertiesFormTitle");
				nameTextBox.Text = _cgInfo.Category;
				memoTextBox.Text = _cgInfo.Memo;
			}
			else
			{
				this.Text = Utils.MsgRM.GetString("TagPropertiesFormTitle");
				nameTextBox.Text = _tagInfo.TagName;
				memoTextBox.Text = _tagInfo.Memo;
			}
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Only the object picked at Load is compared and written; if CgInfo is set, a TagInfo
			// also set is never touched.
			if (_cgInfo != null)
			{
				if (nameTextBox.Text != _cgInfo.Category || memoTextBox.Text != _cgInfo.Memo)
				{
					_cgInfo.Category = nameTextBox.Text;
					_cgInfo.Memo = memoTextBox.Text;
					_cgInfo.Update();
					_isUpdated = true;
				}
			}
			else if (nameTextBox.Text != _tagInfo.TagName || memoTextBox.Text != _tagInfo.Memo)
			{
				_tagInfo.TagName = nameTextBox.Text;
				_tagInfo.Memo = memoTextBox.Text;
				_tagInfo.Update();
				_isUpdated = true;
			}
			// AcceptChanges runs once, after whichever object was updated, and is skipped when
			// neither name nor memo changed.
			if (_isUpdated)
			{
				_sdm.AcceptChanges();
			}
			// OK is returned even with no change; IsUpdated tells the caller whether anything was
			// committed.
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
			// The help topic follows the same category-or-tag test as Load.
			Utils.ShowHelp(this, _cgInfo != null ? HelpTopicID.HLP_IDH_CMENUCG : HelpTopicID.HLP_IDH_CMENUTAG);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CgTagPropertiesForm));
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.memoLabel = new System.Windows.Forms.Label();
			this.memoTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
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
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CgTagPropertiesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.CgTagPropertiesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
