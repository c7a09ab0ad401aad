/*
 * Shows one game's details and edits its title, memo and category links. The caller sets Sdm and
 * GameInfo before showing it; Load fills the text boxes and builds a checked list of every
 * category, with each item carrying its CategoryInfo in Tag and checked when a link already
 * exists. OK refuses an empty title, saves changed text, adds or deletes links to match the check
 * marks, and commits all of it with one AcceptChanges.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// ゲームのプロパティを表示するフォーム
	/// </summary>
	public class GamePropertiesForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label gameIDLabel;
		private TextBox gameIDTextBox;
		private Label titleLabel;
		private TextBox titleTextBox;
		private Label memoLabel;
		private TextBox memoTextBox;
		private Label cgLabel;
		private ListView cgListView;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;

		#region フィールド
		/// <summary>セーブデータマネージャ</summary>
		private SaveDataManager _sdm;
		/// <summary>表示するゲーム</summary>
		private GameInfo _gameInfo;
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
		/// 表示するゲーム情報へのアクセサ
		/// </summary>
		public GameInfo GameInfo
		{
			get { return _gameInfo; }
			set { _gameInfo = value; }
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
		/// ゲームプロパティフォームのコンストラクタ
		/// </summary>
		public GamePropertiesForm()
		{
			InitializeComponent();
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GamePropertiesForm_Load(object sender, EventArgs e)
		{
			gameIDTextBox.Text = _gameInfo.GameID;
			titleTextBox.Text = _gameInfo.Title;
			memoTextBox.Text = _gameInfo.Memo;
			foreach (CategoryInfo cg in _sdm.GetAllCategoryInfo())
			{
				ListViewItem lvi = new ListViewItem(cg.Category);
				lvi.Tag = cg;
				// The check mark mirrors an existing link between this category and the game's
				// GameID.
				lvi.Checked = _sdm.ExistInCgDataInfo(cg.CgID, _gameInfo.GameID);
				cgListView.Items.Add(lvi);
			}
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// A blank title would sort before the game list's "all" row, which the main window
			// expects at index 0, so it is refused.
			if (titleTextBox.Text == string.Empty)
			{
				// Returning here leaves the dialog open with nothing written; only an exactly
				// empty string is refused, so a title of spaces passes.
				Utils.ShowErrorMessageRes("GameTitleEmptyErrorMsg");
				titleTextBox.Focus();
				return;
			}
			if (titleTextBox.Text != _gameInfo.Title || memoTextBox.Text != _gameInfo.Memo)
			{
				_gameInfo.Title = titleTextBox.Text;
				_gameInfo.Memo = memoTextBox.Text;
				_gameInfo.Update();
				_isUpdated = true;
			}
			// Each item is compared with the stored link, so only real changes are written.
			foreach (ListViewItem lvi in cgListView.Items)
			{
				CategoryInfo cg = (CategoryInfo)lvi.Tag;
				bool linked = _sdm.ExistInCgDataInfo(cg.CgID, _gameInfo.GameID);
				// Example: category A is linked and B is not; if the user unchecks A and checks B,
				// A's link is deleted and a new link for B is inserted, while unchanged items
				// cause no writes.
				if (lvi.Checked && !linked)
				{
					// A new link gets the game and the category set before Insert.
					CgDataInfo cd = _sdm.NewCgDataInfo();
					cd.Game = _gameInfo;
					cd.Category = cg;
					cd.Insert();
					_isUpdated = true;
				}
				else if (!lvi.Checked && linked)
				{
					_sdm.GetCgDataInfoByCgIDAndGameID(cg.CgID, _gameInfo.GameID).Delete();
					_isUpdated = true;
				}
			}
			// All title, memo and link changes are committed together in one call, and none is
			// made when nothing changed.
			if (_isUpdated)
			{
				_sdm.AcceptChanges();
			}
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
			// Cancel leaves the game and its links untouched.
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
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_CMENUGAME);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GamePropertiesForm));
			this.gameIDLabel = new System.Windows.Forms.Label();
			this.gameIDTextBox = new System.Windows.Forms.TextBox();
			this.titleLabel = new System.Windows.Forms.Label();
			this.titleTextBox = new System.Windows.Forms.TextBox();
			this.memoLabel = new System.Windows.Forms.Label();
			this.memoTextBox = new System.Windows.Forms.TextBox();
			this.cgLabel = new System.Windows.Forms.Label();
			this.cgListView = new System.Windows.Forms.ListView();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// gameIDLabel
			// 
			resources.ApplyResources(this.gameIDLabel, "gameIDLabel");
			this.gameIDLabel.Name = "gameIDLabel";
			// 
			// gameIDTextBox
			// 
			this.gameIDTextBox.ReadOnly = true;
			this.gameIDTextBox.TabStop = false;
			resources.ApplyResources(this.gameIDTextBox, "gameIDTextBox");
			this.gameIDTextBox.Name = "gameIDTextBox";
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
			// cgLabel
			// 
			resources.ApplyResources(this.cgLabel, "cgLabel");
			this.cgLabel.Name = "cgLabel";
			// 
			// cgListView
			// 
			this.cgListView.CheckBoxes = true;
			this.cgListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.cgListView, "cgListView");
			this.cgListView.Name = "cgListView";
			this.cgListView.UseCompatibleStateImageBehavior = false;
			this.cgListView.View = System.Windows.Forms.View.List;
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
			this.Controls.Add(this.cgListView);
			this.Controls.Add(this.cgLabel);
			this.Controls.Add(this.memoTextBox);
			this.Controls.Add(this.memoLabel);
			this.Controls.Add(this.titleTextBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.gameIDTextBox);
			this.Controls.Add(this.gameIDLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GamePropertiesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.GamePropertiesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
