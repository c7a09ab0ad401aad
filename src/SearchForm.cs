/*
 * A modal dialog that edits the filter settings in Userdata.SearchOption, taking the category and
 * tag lists from Sdm. Both properties must be set before the form is shown, because
 * SearchForm_Load reads them to fill the word history, field checkboxes, date mode, dates and the
 * checked category and tag lists. The search button validates the input, writes every control back
 * into SearchOption and sets DoSearch. The clear button only resets DoSearch. Both then set
 * IsUpdated and close with OK, while the close button leaves IsUpdated false and closes with
 * Cancel. The remaining handlers only show, hide, enable or check the controls of each filter.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
    public partial class SearchForm : Form
    {
        #region フィールド
        /// <summary>ユーザデータ</summary>
        private UserDataSetting userdata;
        /// <summary>セーブデータマネージャ</summary>
        private SaveDataManager sdm;
        /// <summary>設定更新フラグ</summary>
        private bool isUpdated = false;
        #endregion

        #region プロパティ
        /// <summary>ユーザデータ</summary>
        public UserDataSetting Userdata
        {
            get { return userdata; }
            set { userdata = value; }
        }

        /// <summary>セーブデータマネージャ</summary>
        public SaveDataManager Sdm
        {
            get { return sdm; }
            set { sdm = value; }
        }

        /// <summary>設定更新フラグ</summary>
        public bool IsUpdated
        {
            get { return isUpdated; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SearchForm()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// フォームロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchForm_Load(object sender, EventArgs e)
        {
            // The word filter counts as on whenever a word was saved, even if DoSearch is false.
            this.wordSearchCheckBox.Checked = this.userdata.SearchOption.SearchWord != string.Empty;
            foreach (string word in this.userdata.SearchOption.WordHist)
            {
                this.wordComboBox.Items.Add(word);
            }
            // searchButton_Click writes the current word as the first history entry, so index 0
            // puts the last searched word back in the box; this happens only while a filter is
            // active and has a word.
            if (this.userdata.SearchOption.DoSearch &&
                this.userdata.SearchOption.SearchWord != string.Empty)
                this.wordComboBox.SelectedIndex = 0;
            this.titleCheckBox.Checked = this.userdata.SearchOption.ChkTitle;
            this.infoCheckBox.Checked = this.userdata.SearchOption.ChkInfo;
            this.descCheckBox.Checked = this.userdata.SearchOption.ChkDesc;
            this.memoCheckBox.Checked = this.userdata.SearchOption.ChkMemo;

            // SearchDateType values serve as item indexes, so the enum order must match the five
            // combo items; the list starts with no selection, so a valid index raises
            // SelectedIndexChanged, which shows the inputs for that mode.
            this.dateStypeComboBox.SelectedIndex = (int)userdata.SearchOption.DateType;
            // Saved dates are restored only while a filter is active; otherwise both pickers start
            // at today.
            if (this.userdata.SearchOption.DoSearch)
            {
                this.fromDateTimePicker.Value = this.userdata.SearchOption.FromDate;
                this.toDateTimePicker.Value = this.userdata.SearchOption.ToDate;
            }
            else
            {
                this.fromDateTimePicker.Value = System.DateTime.Today;
                this.toDateTimePicker.Value = this.fromDateTimePicker.Value;
            }
            // NumericUpDown throws if the value lies outside its range, whose minimum is 1, so
            // RecentDays must be at least 1 here.
            this.numericUpDown.Value = this.userdata.SearchOption.RecentDays;

            //カテゴリ一覧設定
            ListViewItem lvi;
            foreach (CategoryInfo info in this.sdm.GetAllCategoryInfo())
            {
                lvi = new ListViewItem(info.Category);
                // The CategoryInfo kept in Tag lets searchButton_Click read CgID back from the
                // checked items.
                lvi.Tag = info;
                // Checked only when the category filter was enabled and its ID was saved; with the
                // filter off every item starts unchecked.
                lvi.Checked = 
                    this.userdata.SearchOption.EnableCgSearch && 
                    this.userdata.SearchOption.CgIdList.Contains(info.CgID);
                this.cgListView.Items.Add(lvi);
            }
            this.enableCgCheckBox.Checked = this.userdata.SearchOption.EnableCgSearch;

            //タグ一覧設定
            foreach (TagInfo info in this.sdm.GetAllTagInfo())
            {
                lvi = new ListViewItem(info.TagName);
                lvi.Tag = info;
                // Same rule as categories: checked only when the tag filter was on and the TagID
                // is in the saved list.
                lvi.Checked = 
                    this.userdata.SearchOption.EnableTagSearch && 
                    this.userdata.SearchOption.TagIdList.Contains(info.TagID);
                this.tagListView.Items.Add(lvi);
            }
            this.enableTagCheckBox.Checked = this.userdata.SearchOption.EnableTagSearch;

            //初期状態のボタン無効
            this.clearButton.Enabled = this.userdata.SearchOption.DoSearch;
        }

        /// <summary>
        /// 日付検索タイプ選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateStypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each mode shows only the inputs it uses: All shows none, Term both pickers with the
            // range label, Before and After only the start picker, Recent the day count and its
            // label; an index with no case, such as -1, changes nothing.
            switch ((SearchDateType)this.dateStypeComboBox.SelectedIndex)
            {
                default:
                    break;
                case SearchDateType.All:
                    this.fromDateTimePicker.Visible = false;
                    this.toDateTimePicker.Visible = false;
                    this.numericUpDown.Visible = false;
                    this.fromToLabel.Visible = false;
                    this.nearDaysLabel.Visible = false;
                    break;
                case SearchDateType.Term:
                    this.fromDateTimePicker.Visible = true;
                    this.toDateTimePicker.Visible = true;
                    this.numericUpDown.Visible = false;
                    this.fromToLabel.Visible = true;
                    this.nearDaysLabel.Visible = false;
                    break;
                // Before and After share one layout; the two are told apart only by the DateType
                // saved on search.
                case SearchDateType.Before:
                    this.fromDateTimePicker.Visible = true;
                    this.toDateTimePicker.Visible = false;
                    this.numericUpDown.Visible = false;
                    this.fromToLabel.Visible = false;
                    this.nearDaysLabel.Visible = false;
                    break;
                case SearchDateType.After:
                    this.fromDateTimePicker.Visible = true;
                    this.toDateTimePicker.Visible = false;
                    this.numericUpDown.Visible = false;
                    this.fromToLabel.Visible = false;
                    this.nearDaysLabel.Visible = false;
                    break;
                case SearchDateType.Recent:
                    this.fromDateTimePicker.Visible = false;
                    this.toDateTimePicker.Visible = false;
                    this.numericUpDown.Visible = true;
                    this.fromToLabel.Visible = false;
                    this.nearDaysLabel.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // SearchOption and IsUpdated stay untouched; the designer also makes this the
            // CancelButton, so Esc ends the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 絞込解除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearButton_Click(object sender, EventArgs e)
        {
            // Only DoSearch is turned off; the word, history and ID lists stay, so reopening
            // restores the word checkbox and the checked lists, while the dates reset to today.
            this.userdata.SearchOption.DoSearch = false;
            // IsUpdated is true even though no filter is in force now.
            this.isUpdated = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// ヘルプ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // Opens the search view help topic, passing this form.
            Utils.ShowHelp(this, HelpTopicID.HLP_IDH_SEARCH_VIEW);
        }

        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchButton_Click(object sender, EventArgs e)
        {
            //エラーチェック
            if (this.wordSearchCheckBox.Checked &&
                this.wordComboBox.Text == string.Empty)
            {
                // An enabled word filter with an empty box is rejected; the message is looked up
                // by resource key and focus returns to the box without closing the form.
                Utils.ShowErrorMessageRes("SearchWordEmptyErrorMSg");
                this.wordComboBox.Focus();
                return;
            }

            // In Term mode the start may not be later than the end; equal values pass, and the
            // comparison uses full DateTime values, times included.
            if (this.dateStypeComboBox.SelectedIndex == (int)SearchDateType.Term &&
                this.fromDateTimePicker.Value > this.toDateTimePicker.Value)
            {
                Utils.ShowErrorMessageRes("SearchTermErrorMsg");
                this.fromDateTimePicker.Focus();
                return;
            }

            if (this.wordSearchCheckBox.Checked)
            {
                //検索文字列履歴
                this.userdata.SearchOption.SearchWord = this.wordComboBox.Text;
                // History is rebuilt with the current word first, then older combo items in their
                // shown order, skipping duplicates; e.g. items b, a with a typed gives a, b.
                this.userdata.SearchOption.WordHist.Clear();
                if (this.userdata.SearchOption.SearchWord != string.Empty)
                    this.userdata.SearchOption.WordHist.Add(this.userdata.SearchOption.SearchWord);
                // count already includes the current word; with a MaxDropDownItems of 8, seven
                // older words are added and the loop stops when count reaches 8, giving at most 8
                // entries.
                int count = 1;
                foreach (string word in this.wordComboBox.Items)
                {
                    if (!this.userdata.SearchOption.WordHist.Contains(word))
                    {
                        this.userdata.SearchOption.WordHist.Add(word);
                        ++count;
                        if (count >= this.wordComboBox.MaxDropDownItems)
                            break;
                    }
                }
            }
            else
            {
                // Turning the word filter off clears the saved word but keeps the history list.
                this.userdata.SearchOption.SearchWord = String.Empty;
            }
            // The four field checkboxes are stored even when the word filter is off, so their
            // state comes back on the next Load.
            this.userdata.SearchOption.ChkTitle = this.titleCheckBox.Checked;
            this.userdata.SearchOption.ChkInfo = this.infoCheckBox.Checked;
            this.userdata.SearchOption.ChkDesc = this.descCheckBox.Checked;
            this.userdata.SearchOption.ChkMemo = this.memoCheckBox.Checked;

            //日付検索
            this.userdata.SearchOption.DateType = (SearchDateType)this.dateStypeComboBox.SelectedIndex;
            // Dates and the day count are saved whatever the mode, so switching modes later still
            // finds the last values; DateType records which mode was chosen.
            this.userdata.SearchOption.FromDate = this.fromDateTimePicker.Value;
            this.userdata.SearchOption.ToDate = this.toDateTimePicker.Value;
            this.userdata.SearchOption.RecentDays = (int)this.numericUpDown.Value;

            //カテゴリ検索
            this.userdata.SearchOption.EnableCgSearch = this.enableCgCheckBox.Checked;
            // The list is emptied before filling, so with the filter off it is saved empty and no
            // IDs carry over from an earlier search.
            this.userdata.SearchOption.CgIdList.Clear();
            if (this.enableCgCheckBox.Checked)
            {
                foreach (ListViewItem lvi in this.cgListView.CheckedItems)
                {
                    // Tag holds the CategoryInfo set in SearchForm_Load; only checked items
                    // contribute their CgID.
                    this.userdata.SearchOption.CgIdList.Add(((CategoryInfo)lvi.Tag).CgID);
                }
            }
            //タグ検索
            this.userdata.SearchOption.EnableTagSearch = this.enableTagCheckBox.Checked;
            // Tags follow the same clear-then-fill rule as categories.
            this.userdata.SearchOption.TagIdList.Clear();
            if (this.enableTagCheckBox.Checked)
            {
                foreach (ListViewItem lvi in this.tagListView.CheckedItems)
                {
                    this.userdata.SearchOption.TagIdList.Add(((TagInfo)lvi.Tag).TagID);
                }
            }

            //絞込状態
            this.userdata.SearchOption.DoSearch = true;
            // The filter is now marked active; IsUpdated turns true and the dialog closes with OK.
            this.isUpdated = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 検索文字列チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wordSearchCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The text box and the four field checkboxes are usable only while the word filter is
            // on; their values are still saved on search.
            this.wordComboBox.Enabled = this.wordSearchCheckBox.Checked;
            this.titleCheckBox.Enabled = this.wordSearchCheckBox.Checked;
            this.infoCheckBox.Enabled = this.wordSearchCheckBox.Checked;
            this.descCheckBox.Enabled = this.wordSearchCheckBox.Checked;
            this.memoCheckBox.Enabled = this.wordSearchCheckBox.Checked;
        }

        /// <summary>
        /// カテゴリフィルタ全チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cgAllchkButton_Click(object sender, EventArgs e)
        {
            // Checks every item in the list, visible or not.
            foreach (ListViewItem lvi in this.cgListView.Items)
            {
                lvi.Checked = true;
            }
        }

        /// <summary>
        /// カテゴリフィルタ全チェック解除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cgAllunchkButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.cgListView.Items)
            {
                lvi.Checked = false;
            }
        }

        /// <summary>
        /// タグフィルタ全チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tagAllchkButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.tagListView.Items)
            {
                lvi.Checked = true;
            }
        }

        /// <summary>
        /// タグフィルタ全チェック解除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tagAllunchkButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.tagListView.Items)
            {
                lvi.Checked = false;
            }
        }

        /// <summary>
        /// カテゴリフィルタ有効チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void enableCgCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The list and both bulk buttons follow the checkbox; checked items in a disabled list
            // keep their marks but are not saved, since searchButton_Click reads them only when
            // this box is checked.
            this.cgListView.Enabled = this.enableCgCheckBox.Checked;
            this.cgAllchkButton.Enabled = this.enableCgCheckBox.Checked;
            this.cgAllunchkButton.Enabled = this.enableCgCheckBox.Checked;
        }

        /// <summary>
        /// タグフィルタ有効チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void enableTagCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Same as the category handler, for the tag list and its buttons.
            this.tagListView.Enabled = this.enableTagCheckBox.Checked;
            this.tagAllchkButton.Enabled = this.enableTagCheckBox.Checked;
            this.tagAllunchkButton.Enabled = this.enableTagCheckBox.Checked;
        }

        #endregion
    }
}
