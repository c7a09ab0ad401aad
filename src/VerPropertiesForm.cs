/*
 * Shows the properties of one save data version, either one stored in the bank or one found only
 * on the memory stick, and for a stored version lets its memo and tag links be edited. The caller
 * sets Userdata, Sdm, Sd and DriveStr before showing the dialog. Load asks the manager for the
 * stored version, and whether one exists decides where the icon is read from, which kind string is
 * shown, and whether the memo and tags can be edited. OK writes only the memo and tag differences,
 * commits once through AcceptChanges if anything changed, and reports through IsUpdated and
 * IsUpdatedTag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// セーブデータの一つのバージョンのプロパティを表示するフォーム
	/// </summary>
	public class VerPropertiesForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private PictureBox iconPictureBox;
		private Label titleValueLabel;
		private Label kindLabel;
		private Label kindValueLabel;
		private Label folderLabel;
		private TextBox folderTextBox;
		private Label dateLabel;
		private TextBox dateTextBox;
		private Label sizeLabel;
		private TextBox sizeTextBox;
		private Label infoLabel;
		private TextBox infoTextBox;
		private Label descLabel;
		private TextBox descTextBox;
		private Label memoLabel;
		private TextBox memoTextBox;
		private Label tagLabel;
		private ListView tagListView;
		private Button okButton;
		private Button cancelButton;
		private Button helpButton;

		#region フィールド
		/// <summary>ユーザデータ</summary>
		private UserDataSetting _userData;
		/// <summary>セーブデータマネージャ</summary>
		private SaveDataManager _sdm;
		/// <summary>表示するセーブデータ</summary>
		private SaveData _sd;
		/// <summary>メモリースティックのドライブ（例 "E:\"）</summary>
		private string _driveStr;
		/// <summary>バンクにあるバージョン（メモリースティックにしか無いときは null）</summary>
		private VersionInfo _ver;
		/// <summary>メモの更新フラグ</summary>
		private bool _isUpdated;
		/// <summary>タグの更新フラグ</summary>
		private bool _isUpdatedTag;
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
		/// 表示するセーブデータへのアクセサ
		/// </summary>
		public SaveData Sd
		{
			get { return _sd; }
			set { _sd = value; }
		}

		/// <summary>
		/// メモリースティックのドライブ（区切り文字で終わるルート）へのアクセサ
		/// </summary>
		public string DriveStr
		{
			get { return _driveStr; }
			set { _driveStr = value; }
		}

		/// <summary>
		/// メモが変更されたか
		/// </summary>
		public bool IsUpdated
		{
			get { return _isUpdated; }
		}

		/// <summary>
		/// タグの付け外しがあったか
		/// </summary>
		public bool IsUpdatedTag
		{
			get { return _isUpdatedTag; }
		}
		#endregion

		/// <summary>
		/// バージョンプロパティフォームのコンストラクタ
		/// </summary>
		public VerPropertiesForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// バージョンの種類を一覧のツールチップと同じ名前で返す
		/// </summary>
		/// <param name="userdata">アプリケーションの設定</param>
		/// <param name="sd">セーブデータ</param>
		/// <param name="ver">バンクにあるバージョン（無いときは null）</param>
		/// <returns>VerInfoTypeOf* の文字列</returns>
		internal static string GetVerInfoTypeStr(UserDataSetting userdata, SaveData sd, VersionInfo ver)
		{
			// Same order as the list: not stored (excluded or not), current, import, older.
			if (ver == null)
			{
				return Utils.MsgRM.GetString(userdata.IsMatchExceptedSaveData(sd)
					? "VerInfoTypeOfExceptedStr" : "VerInfoTypeOfPSPStr");
			}
			// The current check comes before FromPSP, so a current version that was imported is
			// shown as newest, not as import.
			if (ver.VerID == ver.SaveData.CurVerID)
			{
				return Utils.MsgRM.GetString("VerInfoTypeOfNewestStr");
			}
			if (!ver.FromPSP)
			{
				return Utils.MsgRM.GetString("VerInfoTypeOfImportStr");
			}
			return Utils.MsgRM.GetString("VerInfoTypeOfOldStr");
		}

		#region イベントハンドラ
		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VerPropertiesForm_Load(object sender, EventArgs e)
		{
			// A null result means the bank has no stored version, and every later step in this
			// handler and in OK branches on _ver.
			_ver = _sd.GetVersionInfo(_sdm, false);
			// A stored version is read from its bank folder, anything else from the stick.
			string folder = (_ver != null
				? _userData.DataRoot + "\\" + _ver.GetDataFolder()
				: _driveStr + "PSP\\SAVEDATA\\" + _sd.SaveDataIDstr);
			// DriveStr must end with a separator: "E:\" gives "E:\PSP\SAVEDATA\" followed by the
			// ID and "\ICON0.PNG". If LoadIcon returns null, the picture stays empty.
			iconPictureBox.Image = LoadIcon(folder + "\\ICON0.PNG");
			titleValueLabel.Text = _sd.Title;
			kindValueLabel.Text = GetVerInfoTypeStr(_userData, _sd, _ver);
			folderTextBox.Text = _sd.SaveDataIDstr;
			// The "g" format is the current culture's short date with short time.
			dateTextBox.Text = _sd.SaveDate.ToString("g");
			// Integer division truncates, so a Size of 5000 bytes is passed as 4 and 5000 to the
			// format string.
			sizeTextBox.Text = string.Format(Utils.MsgRM.GetString("SizeFormatStr"), _sd.Size / 1024, _sd.Size);
			infoTextBox.Text = _sd.Info;
			descTextBox.Text = _sd.Description;
			if (_ver == null)
			{
				// Only a stored version has a memo and tags, so the dialog is read-only.
				memoTextBox.Text = _sd.Memo;
				// Returning here leaves the tag list empty and disabled, and OK then writes
				// nothing because _ver is null.
				memoTextBox.ReadOnly = true;
				tagListView.Enabled = false;
				return;
			}
			memoTextBox.Text = _ver.Memo;
			foreach (TagInfo tag in _sdm.GetAllTagInfo())
			{
				// Each item carries its TagInfo in Tag so that OK can read it back, and starts
				// checked when a link to this version already exists.
				ListViewItem lvi = new ListViewItem(tag.TagName);
				lvi.Tag = tag;
				lvi.Checked = _sdm.ExistInTagDataInfo(tag.TagID, _ver.VerID);
				tagListView.Items.Add(lvi);
			}
		}

		/// <summary>
		/// OK のクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			if (_ver != null)
			{
				if (memoTextBox.Text != _ver.Memo)
				{
					_ver.Memo = memoTextBox.Text;
					_ver.Update();
					_isUpdated = true;
				}
				// Each item is compared with the stored link, so only real changes are written.
				foreach (ListViewItem lvi in tagListView.Items)
				{
					TagInfo tag = (TagInfo)lvi.Tag;
					// The link state is queried again at OK rather than remembered from Load, so
					// the change is judged against the current data.
					bool linked = _sdm.ExistInTagDataInfo(tag.TagID, _ver.VerID);
					if (lvi.Checked && !linked)
					{
						// Checking an unlinked tag creates a new link record joining this tag to
						// this version.
						TagDataInfo td = _sdm.NewTagDataInfo();
						td.Tag = tag;
						td.Version = _ver;
						td.Insert();
						_isUpdatedTag = true;
					}
					else if (!lvi.Checked && linked)
					{
						// Unchecking a linked tag deletes the existing link record found by tag
						// and version ID.
						_sdm.GetTagDataInfoByTagIDAndVerID(tag.TagID, _ver.VerID).Delete();
						_isUpdatedTag = true;
					}
				}
				// One commit covers the memo update and every tag insert or delete; when nothing
				// changed, nothing is committed.
				if (_isUpdated || _isUpdatedTag)
				{
					_sdm.AcceptChanges();
				}
			}
			// When there is no stored version, OK just closes with OK and both flags stay false.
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
			Utils.ShowHelp(this, HelpTopicID.HLP_IDH_CMENUVER);
		}
		#endregion

		/// <summary>
		/// アイコン画像をファイルをロックせずに読み込む
		/// </summary>
		/// <param name="path">画像ファイルのパス</param>
		/// <returns>読み込んだ画像の複製（無いときは null）</returns>
		private static Image LoadIcon(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			try
			{
				// The stream is closed as soon as the copy is made, so the save folder can still
				// be copied or deleted while the dialog is open.
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
				using (Image img = Image.FromStream(fs))
				{
					// Image.FromStream needs its stream for the image's whole lifetime, so an
					// independent Bitmap copy is returned and the file can be closed.
					return new Bitmap(img);
				}
			}
			catch (Exception ex)
			{
				// Any read or decode error is logged, and null leaves the picture box empty
				// instead of failing Load.
				Utils.OutputExceptionLog(ex);
				return null;
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The picture box does not own its image, so the loaded copy is released here.
				if (iconPictureBox.Image != null)
				{
					iconPictureBox.Image.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows フォーム デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerPropertiesForm));
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.titleValueLabel = new System.Windows.Forms.Label();
			this.kindLabel = new System.Windows.Forms.Label();
			this.kindValueLabel = new System.Windows.Forms.Label();
			this.folderLabel = new System.Windows.Forms.Label();
			this.folderTextBox = new System.Windows.Forms.TextBox();
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateTextBox = new System.Windows.Forms.TextBox();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.sizeTextBox = new System.Windows.Forms.TextBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.infoTextBox = new System.Windows.Forms.TextBox();
			this.descLabel = new System.Windows.Forms.Label();
			this.descTextBox = new System.Windows.Forms.TextBox();
			this.memoLabel = new System.Windows.Forms.Label();
			this.memoTextBox = new System.Windows.Forms.TextBox();
			this.tagLabel = new System.Windows.Forms.Label();
			this.tagListView = new System.Windows.Forms.ListView();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			resources.ApplyResources(this.iconPictureBox, "iconPictureBox");
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.TabStop = false;
			// 
			// titleValueLabel
			// 
			this.titleValueLabel.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			resources.ApplyResources(this.titleValueLabel, "titleValueLabel");
			this.titleValueLabel.Name = "titleValueLabel";
			// 
			// kindLabel
			// 
			resources.ApplyResources(this.kindLabel, "kindLabel");
			this.kindLabel.Name = "kindLabel";
			// 
			// kindValueLabel
			// 
			resources.ApplyResources(this.kindValueLabel, "kindValueLabel");
			this.kindValueLabel.Name = "kindValueLabel";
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
			// dateLabel
			// 
			resources.ApplyResources(this.dateLabel, "dateLabel");
			this.dateLabel.Name = "dateLabel";
			// 
			// dateTextBox
			// 
			this.dateTextBox.ReadOnly = true;
			this.dateTextBox.TabStop = false;
			resources.ApplyResources(this.dateTextBox, "dateTextBox");
			this.dateTextBox.Name = "dateTextBox";
			// 
			// sizeLabel
			// 
			resources.ApplyResources(this.sizeLabel, "sizeLabel");
			this.sizeLabel.Name = "sizeLabel";
			// 
			// sizeTextBox
			// 
			this.sizeTextBox.ReadOnly = true;
			this.sizeTextBox.TabStop = false;
			resources.ApplyResources(this.sizeTextBox, "sizeTextBox");
			this.sizeTextBox.Name = "sizeTextBox";
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.Name = "infoLabel";
			// 
			// infoTextBox
			// 
			this.infoTextBox.ReadOnly = true;
			this.infoTextBox.TabStop = false;
			resources.ApplyResources(this.infoTextBox, "infoTextBox");
			this.infoTextBox.Name = "infoTextBox";
			// 
			// descLabel
			// 
			resources.ApplyResources(this.descLabel, "descLabel");
			this.descLabel.Name = "descLabel";
			// 
			// descTextBox
			// 
			this.descTextBox.Multiline = true;
			this.descTextBox.ReadOnly = true;
			this.descTextBox.TabStop = false;
			this.descTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			resources.ApplyResources(this.descTextBox, "descTextBox");
			this.descTextBox.Name = "descTextBox";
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
			// tagLabel
			// 
			resources.ApplyResources(this.tagLabel, "tagLabel");
			this.tagLabel.Name = "tagLabel";
			// 
			// tagListView
			// 
			this.tagListView.CheckBoxes = true;
			this.tagListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.tagListView, "tagListView");
			this.tagListView.Name = "tagListView";
			this.tagListView.UseCompatibleStateImageBehavior = false;
			this.tagListView.View = System.Windows.Forms.View.List;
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
			this.Controls.Add(this.tagListView);
			this.Controls.Add(this.tagLabel);
			this.Controls.Add(this.memoTextBox);
			this.Controls.Add(this.memoLabel);
			this.Controls.Add(this.descTextBox);
			this.Controls.Add(this.descLabel);
			this.Controls.Add(this.infoTextBox);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.sizeTextBox);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.dateTextBox);
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this.folderTextBox);
			this.Controls.Add(this.folderLabel);
			this.Controls.Add(this.kindValueLabel);
			this.Controls.Add(this.kindLabel);
			this.Controls.Add(this.titleValueLabel);
			this.Controls.Add(this.iconPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VerPropertiesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.VerPropertiesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
