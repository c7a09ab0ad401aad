/*
 * Edits the application settings held in a UserDataSetting, which the caller assigns to Userdata
 * before showing the dialog. Load copies each setting into its control, clamping the two numbers
 * into the control ranges, and copies the excluded-save list into a working list that the add and
 * delete buttons keep index-aligned with the list box. OK first moves the data folder if its path
 * changed and keeps the dialog open if that move fails; only after that are all values written
 * back. IsChangedExceptionSaveData then tells the caller whether the size limit or the exclusion
 * list differs from before, and Cancel writes nothing.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// アプリケーションの設定をするフォーム
	/// </summary>
	public class SettingForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GroupBox dataRootGroupBox;
		private TextBox dataRootTextBox;
		private Button browseButton;
		private GroupBox actionGroupBox;
		private Label recentNumLabel;
		private NumericUpDown recentNumNumericUpDown;
		private CheckBox autoBackupCheckBox;
		private CheckBox autoPspViewCheckBox;
		private CheckBox autoHidePspViewCheckBox;
		private CheckBox hideInTaskbarCheckBox;
		private GroupBox exceptGroupBox;
		private Label limitSizeLabel;
		private NumericUpDown limitSizeNumericUpDown;
		private Label limitSizeUnitLabel;
		private ListBox exceptListBox;
		private Label exceptNameLabel;
		private TextBox exceptNameTextBox;
		private RadioButton fullMatchRadioButton;
		private RadioButton partMatchRadioButton;
		private Button addExceptButton;
		private Button delExceptButton;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;
		private FolderBrowserDialog dataRootFolderBrowserDialog;

		#region フィールド
		/// <summary>ユーザデータ</summary>
		private UserDataSetting _userData;
		/// <summary>除外設定の変更フラグ</summary>
		private bool _isChangedExceptionSaveData;
		/// <summary>
		/// 編集中の除外リスト。exceptListBox の行と同じ順に並び、OK のときだけ設定に書き戻す
		/// </summary>
		private ArrayList _exceptedList = new ArrayList();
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
		/// OK のとき、除外リストかサイズの上限が変更されたか
		/// </summary>
		public bool IsChangedExceptionSaveData
		{
			// It is set only in okButton_Click, so it stays false after Cancel.
			get { return _isChangedExceptionSaveData; }
		}
		#endregion

		/// <summary>
		/// 設定フォームのコンストラクタ
		/// </summary>
		public SettingForm()
		{
			InitializeComponent();
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SettingForm_Load(object sender, EventArgs e)
		{
			dataRootTextBox.Text = _userData.DataRoot;
			// A stored RecentNum of 250 is shown as 100, the Maximum set in InitializeComponent,
			// and that clamped value is what OK saves.
			recentNumNumericUpDown.Value = ToRange(recentNumNumericUpDown, _userData.RecentNum);
			autoBackupCheckBox.Checked = _userData.AutoBackup;
			autoPspViewCheckBox.Checked = _userData.Auto_psp_view;
			autoHidePspViewCheckBox.Checked = _userData.Auto_hide_psp_view;
			hideInTaskbarCheckBox.Checked = _userData.HideInTaskbar;
			// A stored limit of 5000 is shown as 2047. On OK the clamped value differs from
			// LimitSize, so IsChangedExceptionSaveData becomes true even if the user touched
			// nothing.
			limitSizeNumericUpDown.Value = ToRange(limitSizeNumericUpDown, _userData.LimitSize);
			// The entries themselves are never changed, so a shallow copy is enough to leave the
			// settings' list untouched until OK.
			_exceptedList.AddRange(_userData.ExceptedSaveData);
			// Row i of the list box always shows _exceptedList[i]; the delete button relies on
			// that to remove the same index from both.
			foreach (ExceptedSaveDataName sdn in _exceptedList)
			{
				exceptListBox.Items.Add(sdn.DispText);
			}
		}

		/// <summary>
		/// データフォルダの参照ボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void browseButton_Click(object sender, EventArgs e)
		{
			// The browser starts at whatever the text box holds. The path can also be typed
			// straight into the box, and OK uses that text as it is.
			dataRootFolderBrowserDialog.SelectedPath = dataRootTextBox.Text;
			if (dataRootFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				dataRootTextBox.Text = dataRootFolderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// 除外リストへの追加ボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void addExceptButton_Click(object sender, EventArgs e)
		{
			// An empty partial entry would match every save, so an empty name is refused.
			if (exceptNameTextBox.Text == string.Empty)
			{
				Utils.ShowErrorMessageRes("ExceptedSdNameEmptyErrorMsg");
				exceptNameTextBox.Focus();
				return;
			}
			// The full-match radio starts checked, so an entry is PartMatch only when the partial
			// radio is chosen. No check for an identical existing entry is made, so duplicates
			// become separate rows.
			ExceptedSaveDataName sdn = new ExceptedSaveDataName(exceptNameTextBox.Text,
				partMatchRadioButton.Checked ? MatchPattern.PartMatch : MatchPattern.FullMatch);
			_exceptedList.Add(sdn);
			exceptListBox.Items.Add(sdn.DispText);
			// Only the name box is cleared; the chosen match radio is kept for the next entry.
			exceptNameTextBox.Text = string.Empty;
		}

		/// <summary>
		/// 除外リストからの削除ボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void delExceptButton_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when no row is selected, so the button does nothing in that
			// case.
			int index = exceptListBox.SelectedIndex;
			if (index >= 0)
			{
				_exceptedList.RemoveAt(index);
				exceptListBox.Items.RemoveAt(index);
			}
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// The folder is moved first. If that fails nothing is written and the dialog stays
			// open with the old root still in force.
			string newRoot = dataRootTextBox.Text;
			// This is an exact string comparison, so "C:\Bank" and "C:\Bank\" count as different
			// and start a move.
			if (newRoot != _userData.DataRoot)
			{
				if (!MoveDataRoot(_userData.DataRoot, newRoot))
				{
					Utils.ShowErrorMessageRes("MoveDataRootErrorMsg");
					dataRootTextBox.Focus();
					return;
				}
				// DataRoot takes the new path only after MoveDataRoot reports success.
				_userData.DataRoot = newRoot;
			}
			int limitSize = (int)limitSizeNumericUpDown.Value;
			// This must be computed before LimitSize and ExceptedSaveData are overwritten below,
			// or both sides would always be equal.
			_isChangedExceptionSaveData = (limitSize != _userData.LimitSize) ||
				!IsSameExceptedList(_exceptedList, _userData.ExceptedSaveData);
			_userData.RecentNum = (int)recentNumNumericUpDown.Value;
			_userData.AutoBackup = autoBackupCheckBox.Checked;
			_userData.Auto_psp_view = autoPspViewCheckBox.Checked;
			_userData.Auto_hide_psp_view = autoHidePspViewCheckBox.Checked;
			_userData.HideInTaskbar = hideInTaskbarCheckBox.Checked;
			_userData.LimitSize = limitSize;
			// The settings keep their own list object, which the main form adds to directly.
			_userData.ExceptedSaveData.Clear();
			_userData.ExceptedSaveData.AddRange(_exceptedList);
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
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_SETTING_VIEW);
		}
		#endregion

		/// <summary>
		/// データフォルダの中身（import と backup）を新しいフォルダへ移動する
		/// </summary>
		/// <param name="oldRoot">今のデータフォルダ</param>
		/// <param name="newRoot">新しいデータフォルダ</param>
		/// <returns>移動に成功したか、移動するものが無かったとき true</returns>
		private bool MoveDataRoot(string oldRoot, string newRoot)
		{
			// Nothing has been stored yet when the old folder is missing, so the new path is just
			// taken.
			if (!Directory.Exists(oldRoot))
			{
				// Returning true lets okButton_Click take the new path without moving anything.
				return true;
			}
			try
			{
				// The worker copies and then deletes both import and backup, so a bank that has
				// only one of them gets an empty other one first.
				Directory.CreateDirectory(oldRoot + "\\import");
				Directory.CreateDirectory(oldRoot + "\\backup");
			}
			catch (Exception ex)
			{
				// A failure to create either folder is logged, and false makes OK show the move
				// error and keep the dialog open.
				Utils.OutputExceptionLog(ex);
				return false;
			}
			ProgressForm pForm = new ProgressForm();
			pForm.BGWorkObj = new MoveDataRootBGWorker(
				Utils.MsgRM.GetString("MoveDataRootProgressMsg"), oldRoot, newRoot);
			// The move runs inside the modal progress dialog, and the result is true only when
			// that dialog closes with OK.
			bool result = (pForm.ShowDialog() == DialogResult.OK);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			pForm.Dispose();
			return result;
		}

		/// <summary>
		/// 二つの除外リストが同じ項目を同じ順に持つか
		/// </summary>
		private static bool IsSameExceptedList(ArrayList a, ArrayList b)
		{
			// Add always appends, so deleting an entry and adding the same name again moves it to
			// the end. The list then differs by position and counts as changed.
			if (a.Count != b.Count)
			{
				return false;
			}
			for (int i = 0; i < a.Count; i++)
			{
				// Entries carried over from Load are the very objects held in the settings list,
				// so each of them matches its counterpart at the same index.
				if (!a[i].Equals(b[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 値を NumericUpDown の範囲に収める
		/// </summary>
		private static decimal ToRange(NumericUpDown nud, int value)
		{
			// A value edited by hand in the settings file could lie outside the range, and Value
			// throws for that.
			return Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
			this.dataRootGroupBox = new System.Windows.Forms.GroupBox();
			this.dataRootTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.actionGroupBox = new System.Windows.Forms.GroupBox();
			this.recentNumLabel = new System.Windows.Forms.Label();
			this.recentNumNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.autoBackupCheckBox = new System.Windows.Forms.CheckBox();
			this.autoPspViewCheckBox = new System.Windows.Forms.CheckBox();
			this.autoHidePspViewCheckBox = new System.Windows.Forms.CheckBox();
			this.hideInTaskbarCheckBox = new System.Windows.Forms.CheckBox();
			this.exceptGroupBox = new System.Windows.Forms.GroupBox();
			this.limitSizeLabel = new System.Windows.Forms.Label();
			this.limitSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.limitSizeUnitLabel = new System.Windows.Forms.Label();
			this.exceptListBox = new System.Windows.Forms.ListBox();
			this.exceptNameLabel = new System.Windows.Forms.Label();
			this.exceptNameTextBox = new System.Windows.Forms.TextBox();
			this.fullMatchRadioButton = new System.Windows.Forms.RadioButton();
			this.partMatchRadioButton = new System.Windows.Forms.RadioButton();
			this.addExceptButton = new System.Windows.Forms.Button();
			this.delExceptButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.dataRootFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.dataRootGroupBox.SuspendLayout();
			this.actionGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.recentNumNumericUpDown)).BeginInit();
			this.exceptGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.limitSizeNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// dataRootGroupBox
			// 
			resources.ApplyResources(this.dataRootGroupBox, "dataRootGroupBox");
			this.dataRootGroupBox.Controls.Add(this.dataRootTextBox);
			this.dataRootGroupBox.Controls.Add(this.browseButton);
			this.dataRootGroupBox.Name = "dataRootGroupBox";
			this.dataRootGroupBox.TabStop = false;
			// 
			// dataRootTextBox
			// 
			resources.ApplyResources(this.dataRootTextBox, "dataRootTextBox");
			this.dataRootTextBox.Name = "dataRootTextBox";
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.Name = "browseButton";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// actionGroupBox
			// 
			resources.ApplyResources(this.actionGroupBox, "actionGroupBox");
			this.actionGroupBox.Controls.Add(this.recentNumLabel);
			this.actionGroupBox.Controls.Add(this.recentNumNumericUpDown);
			this.actionGroupBox.Controls.Add(this.autoBackupCheckBox);
			this.actionGroupBox.Controls.Add(this.autoPspViewCheckBox);
			this.actionGroupBox.Controls.Add(this.autoHidePspViewCheckBox);
			this.actionGroupBox.Controls.Add(this.hideInTaskbarCheckBox);
			this.actionGroupBox.Name = "actionGroupBox";
			this.actionGroupBox.TabStop = false;
			// 
			// recentNumLabel
			// 
			resources.ApplyResources(this.recentNumLabel, "recentNumLabel");
			this.recentNumLabel.Name = "recentNumLabel";
			// 
			// recentNumNumericUpDown
			// 
			resources.ApplyResources(this.recentNumNumericUpDown, "recentNumNumericUpDown");
			this.recentNumNumericUpDown.Maximum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.recentNumNumericUpDown.Name = "recentNumNumericUpDown";
			// 
			// autoBackupCheckBox
			// 
			resources.ApplyResources(this.autoBackupCheckBox, "autoBackupCheckBox");
			this.autoBackupCheckBox.Name = "autoBackupCheckBox";
			this.autoBackupCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoPspViewCheckBox
			// 
			resources.ApplyResources(this.autoPspViewCheckBox, "autoPspViewCheckBox");
			this.autoPspViewCheckBox.Name = "autoPspViewCheckBox";
			this.autoPspViewCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoHidePspViewCheckBox
			// 
			resources.ApplyResources(this.autoHidePspViewCheckBox, "autoHidePspViewCheckBox");
			this.autoHidePspViewCheckBox.Name = "autoHidePspViewCheckBox";
			this.autoHidePspViewCheckBox.UseVisualStyleBackColor = true;
			// 
			// hideInTaskbarCheckBox
			// 
			resources.ApplyResources(this.hideInTaskbarCheckBox, "hideInTaskbarCheckBox");
			this.hideInTaskbarCheckBox.Name = "hideInTaskbarCheckBox";
			this.hideInTaskbarCheckBox.UseVisualStyleBackColor = true;
			// 
			// exceptGroupBox
			// 
			resources.ApplyResources(this.exceptGroupBox, "exceptGroupBox");
			this.exceptGroupBox.Controls.Add(this.limitSizeLabel);
			this.exceptGroupBox.Controls.Add(this.limitSizeNumericUpDown);
			this.exceptGroupBox.Controls.Add(this.limitSizeUnitLabel);
			this.exceptGroupBox.Controls.Add(this.exceptListBox);
			this.exceptGroupBox.Controls.Add(this.exceptNameLabel);
			this.exceptGroupBox.Controls.Add(this.exceptNameTextBox);
			this.exceptGroupBox.Controls.Add(this.fullMatchRadioButton);
			this.exceptGroupBox.Controls.Add(this.partMatchRadioButton);
			this.exceptGroupBox.Controls.Add(this.addExceptButton);
			this.exceptGroupBox.Controls.Add(this.delExceptButton);
			this.exceptGroupBox.Name = "exceptGroupBox";
			this.exceptGroupBox.TabStop = false;
			// 
			// limitSizeLabel
			// 
			resources.ApplyResources(this.limitSizeLabel, "limitSizeLabel");
			this.limitSizeLabel.Name = "limitSizeLabel";
			// 
			// limitSizeNumericUpDown
			// 
			resources.ApplyResources(this.limitSizeNumericUpDown, "limitSizeNumericUpDown");
			// UserDataSetting multiplies the limit by 1048576 in int, which stays in range only up
			// to 2047.
			this.limitSizeNumericUpDown.Maximum = new decimal(new int[] {
			2047,
			0,
			0,
			0});
			this.limitSizeNumericUpDown.Name = "limitSizeNumericUpDown";
			// 
			// limitSizeUnitLabel
			// 
			resources.ApplyResources(this.limitSizeUnitLabel, "limitSizeUnitLabel");
			this.limitSizeUnitLabel.Name = "limitSizeUnitLabel";
			// 
			// exceptListBox
			// 
			resources.ApplyResources(this.exceptListBox, "exceptListBox");
			this.exceptListBox.FormattingEnabled = true;
			this.exceptListBox.Name = "exceptListBox";
			// 
			// exceptNameLabel
			// 
			resources.ApplyResources(this.exceptNameLabel, "exceptNameLabel");
			this.exceptNameLabel.Name = "exceptNameLabel";
			// 
			// exceptNameTextBox
			// 
			resources.ApplyResources(this.exceptNameTextBox, "exceptNameTextBox");
			this.exceptNameTextBox.Name = "exceptNameTextBox";
			// 
			// fullMatchRadioButton
			// 
			resources.ApplyResources(this.fullMatchRadioButton, "fullMatchRadioButton");
			this.fullMatchRadioButton.Checked = true;
			this.fullMatchRadioButton.Name = "fullMatchRadioButton";
			this.fullMatchRadioButton.TabStop = true;
			this.fullMatchRadioButton.UseVisualStyleBackColor = true;
			// 
			// partMatchRadioButton
			// 
			resources.ApplyResources(this.partMatchRadioButton, "partMatchRadioButton");
			this.partMatchRadioButton.Name = "partMatchRadioButton";
			this.partMatchRadioButton.UseVisualStyleBackColor = true;
			// 
			// addExceptButton
			// 
			resources.ApplyResources(this.addExceptButton, "addExceptButton");
			this.addExceptButton.Name = "addExceptButton";
			this.addExceptButton.UseVisualStyleBackColor = true;
			this.addExceptButton.Click += new System.EventHandler(this.addExceptButton_Click);
			// 
			// delExceptButton
			// 
			resources.ApplyResources(this.delExceptButton, "delExceptButton");
			this.delExceptButton.Name = "delExceptButton";
			this.delExceptButton.UseVisualStyleBackColor = true;
			this.delExceptButton.Click += new System.EventHandler(this.delExceptButton_Click);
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
			// dataRootFolderBrowserDialog
			// 
			resources.ApplyResources(this.dataRootFolderBrowserDialog, "dataRootFolderBrowserDialog");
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
			this.Controls.Add(this.exceptGroupBox);
			this.Controls.Add(this.actionGroupBox);
			this.Controls.Add(this.dataRootGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.SettingForm_Load);
			this.dataRootGroupBox.ResumeLayout(false);
			this.dataRootGroupBox.PerformLayout();
			this.actionGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.recentNumNumericUpDown)).EndInit();
			this.exceptGroupBox.ResumeLayout(false);
			this.exceptGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.limitSizeNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
