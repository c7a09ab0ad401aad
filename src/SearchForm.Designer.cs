namespace PSP_SAVEDATA_BANK
{
    public partial class SearchForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.wordSearchCheckBox = new System.Windows.Forms.CheckBox();
            this.wordComboBox = new System.Windows.Forms.ComboBox();
            this.memoCheckBox = new System.Windows.Forms.CheckBox();
            this.descCheckBox = new System.Windows.Forms.CheckBox();
            this.infoCheckBox = new System.Windows.Forms.CheckBox();
            this.titleCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nearDaysLabel = new System.Windows.Forms.Label();
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fromToLabel = new System.Windows.Forms.Label();
            this.toDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.fromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dateStypeComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.enableCgCheckBox = new System.Windows.Forms.CheckBox();
            this.cgAllunchkButton = new System.Windows.Forms.Button();
            this.cgAllchkButton = new System.Windows.Forms.Button();
            this.cgListView = new System.Windows.Forms.ListView();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.enableTagCheckBox = new System.Windows.Forms.CheckBox();
            this.tagAllunchkButton = new System.Windows.Forms.Button();
            this.tagListView = new System.Windows.Forms.ListView();
            this.tagAllchkButton = new System.Windows.Forms.Button();
            this.searchButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.wordSearchCheckBox);
            this.groupBox1.Controls.Add(this.wordComboBox);
            this.groupBox1.Controls.Add(this.memoCheckBox);
            this.groupBox1.Controls.Add(this.descCheckBox);
            this.groupBox1.Controls.Add(this.infoCheckBox);
            this.groupBox1.Controls.Add(this.titleCheckBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // wordSearchCheckBox
            // 
            resources.ApplyResources(this.wordSearchCheckBox, "wordSearchCheckBox");
            this.wordSearchCheckBox.Name = "wordSearchCheckBox";
            this.wordSearchCheckBox.UseVisualStyleBackColor = true;
            this.wordSearchCheckBox.CheckedChanged += new System.EventHandler(this.wordSearchCheckBox_CheckedChanged);
            // 
            // wordComboBox
            // 
            resources.ApplyResources(this.wordComboBox, "wordComboBox");
            this.wordComboBox.FormattingEnabled = true;
            this.wordComboBox.Name = "wordComboBox";
            // 
            // memoCheckBox
            // 
            resources.ApplyResources(this.memoCheckBox, "memoCheckBox");
            this.memoCheckBox.Checked = true;
            this.memoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.memoCheckBox.Name = "memoCheckBox";
            this.memoCheckBox.UseVisualStyleBackColor = true;
            // 
            // descCheckBox
            // 
            resources.ApplyResources(this.descCheckBox, "descCheckBox");
            this.descCheckBox.Checked = true;
            this.descCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.descCheckBox.Name = "descCheckBox";
            this.descCheckBox.UseVisualStyleBackColor = true;
            // 
            // infoCheckBox
            // 
            resources.ApplyResources(this.infoCheckBox, "infoCheckBox");
            this.infoCheckBox.Checked = true;
            this.infoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.infoCheckBox.Name = "infoCheckBox";
            this.infoCheckBox.UseVisualStyleBackColor = true;
            // 
            // titleCheckBox
            // 
            resources.ApplyResources(this.titleCheckBox, "titleCheckBox");
            this.titleCheckBox.Checked = true;
            this.titleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.titleCheckBox.Name = "titleCheckBox";
            this.titleCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.nearDaysLabel);
            this.groupBox2.Controls.Add(this.numericUpDown);
            this.groupBox2.Controls.Add(this.fromToLabel);
            this.groupBox2.Controls.Add(this.toDateTimePicker);
            this.groupBox2.Controls.Add(this.fromDateTimePicker);
            this.groupBox2.Controls.Add(this.dateStypeComboBox);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // nearDaysLabel
            // 
            resources.ApplyResources(this.nearDaysLabel, "nearDaysLabel");
            this.nearDaysLabel.Name = "nearDaysLabel";
            // 
            // numericUpDown
            // 
            resources.ApplyResources(this.numericUpDown, "numericUpDown");
            this.numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // fromToLabel
            // 
            resources.ApplyResources(this.fromToLabel, "fromToLabel");
            this.fromToLabel.Name = "fromToLabel";
            // 
            // toDateTimePicker
            // 
            resources.ApplyResources(this.toDateTimePicker, "toDateTimePicker");
            this.toDateTimePicker.Name = "toDateTimePicker";
            // 
            // fromDateTimePicker
            // 
            resources.ApplyResources(this.fromDateTimePicker, "fromDateTimePicker");
            this.fromDateTimePicker.Name = "fromDateTimePicker";
            // 
            // dateStypeComboBox
            // 
            this.dateStypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateStypeComboBox.FormattingEnabled = true;
            this.dateStypeComboBox.Items.AddRange(new object[] {
            resources.GetString("dateStypeComboBox.Items"),
            resources.GetString("dateStypeComboBox.Items1"),
            resources.GetString("dateStypeComboBox.Items2"),
            resources.GetString("dateStypeComboBox.Items3"),
            resources.GetString("dateStypeComboBox.Items4")});
            resources.ApplyResources(this.dateStypeComboBox, "dateStypeComboBox");
            this.dateStypeComboBox.Name = "dateStypeComboBox";
            this.dateStypeComboBox.SelectedIndexChanged += new System.EventHandler(this.dateStypeComboBox_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.enableCgCheckBox);
            this.groupBox3.Controls.Add(this.cgAllunchkButton);
            this.groupBox3.Controls.Add(this.cgAllchkButton);
            this.groupBox3.Controls.Add(this.cgListView);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // enableCgCheckBox
            // 
            resources.ApplyResources(this.enableCgCheckBox, "enableCgCheckBox");
            this.enableCgCheckBox.Name = "enableCgCheckBox";
            this.enableCgCheckBox.UseVisualStyleBackColor = true;
            this.enableCgCheckBox.CheckedChanged += new System.EventHandler(this.enableCgCheckBox_CheckedChanged);
            // 
            // cgAllunchkButton
            // 
            resources.ApplyResources(this.cgAllunchkButton, "cgAllunchkButton");
            this.cgAllunchkButton.Image = global::PSP_SAVEDATA_BANK.Properties.Resources.alluncheck;
            this.cgAllunchkButton.Name = "cgAllunchkButton";
            this.cgAllunchkButton.UseVisualStyleBackColor = true;
            this.cgAllunchkButton.Click += new System.EventHandler(this.cgAllunchkButton_Click);
            // 
            // cgAllchkButton
            // 
            resources.ApplyResources(this.cgAllchkButton, "cgAllchkButton");
            this.cgAllchkButton.Image = global::PSP_SAVEDATA_BANK.Properties.Resources.allcheck;
            this.cgAllchkButton.Name = "cgAllchkButton";
            this.cgAllchkButton.UseVisualStyleBackColor = true;
            this.cgAllchkButton.Click += new System.EventHandler(this.cgAllchkButton_Click);
            // 
            // cgListView
            // 
            this.cgListView.CheckBoxes = true;
            resources.ApplyResources(this.cgListView, "cgListView");
            this.cgListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.cgListView.Name = "cgListView";
            this.cgListView.UseCompatibleStateImageBehavior = false;
            this.cgListView.View = System.Windows.Forms.View.List;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.enableTagCheckBox);
            this.groupBox4.Controls.Add(this.tagAllunchkButton);
            this.groupBox4.Controls.Add(this.tagListView);
            this.groupBox4.Controls.Add(this.tagAllchkButton);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // enableTagCheckBox
            // 
            resources.ApplyResources(this.enableTagCheckBox, "enableTagCheckBox");
            this.enableTagCheckBox.Name = "enableTagCheckBox";
            this.enableTagCheckBox.UseVisualStyleBackColor = true;
            this.enableTagCheckBox.CheckedChanged += new System.EventHandler(this.enableTagCheckBox_CheckedChanged);
            // 
            // tagAllunchkButton
            // 
            resources.ApplyResources(this.tagAllunchkButton, "tagAllunchkButton");
            this.tagAllunchkButton.Image = global::PSP_SAVEDATA_BANK.Properties.Resources.alluncheck;
            this.tagAllunchkButton.Name = "tagAllunchkButton";
            this.tagAllunchkButton.UseVisualStyleBackColor = true;
            this.tagAllunchkButton.Click += new System.EventHandler(this.tagAllunchkButton_Click);
            // 
            // tagListView
            // 
            this.tagListView.CheckBoxes = true;
            resources.ApplyResources(this.tagListView, "tagListView");
            this.tagListView.Name = "tagListView";
            this.tagListView.UseCompatibleStateImageBehavior = false;
            this.tagListView.View = System.Windows.Forms.View.List;
            // 
            // tagAllchkButton
            // 
            resources.ApplyResources(this.tagAllchkButton, "tagAllchkButton");
            this.tagAllchkButton.Image = global::PSP_SAVEDATA_BANK.Properties.Resources.allcheck;
            this.tagAllchkButton.Name = "tagAllchkButton";
            this.tagAllchkButton.UseVisualStyleBackColor = true;
            this.tagAllchkButton.Click += new System.EventHandler(this.tagAllchkButton_Click);
            // 
            // searchButton
            // 
            resources.ApplyResources(this.searchButton, "searchButton");
            this.searchButton.Name = "searchButton";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.Name = "clearButton";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // SearchForm
            // 
            this.AcceptButton = this.searchButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.CheckBox titleCheckBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.CheckBox infoCheckBox;
        private System.Windows.Forms.ComboBox wordComboBox;
        private System.Windows.Forms.CheckBox memoCheckBox;
        private System.Windows.Forms.CheckBox descCheckBox;
        private System.Windows.Forms.NumericUpDown numericUpDown;
        private System.Windows.Forms.Label fromToLabel;
        private System.Windows.Forms.DateTimePicker toDateTimePicker;
        private System.Windows.Forms.DateTimePicker fromDateTimePicker;
        private System.Windows.Forms.ComboBox dateStypeComboBox;
        private System.Windows.Forms.Label nearDaysLabel;
        private System.Windows.Forms.Button cgAllchkButton;
        private System.Windows.Forms.ListView cgListView;
        private System.Windows.Forms.Button cgAllunchkButton;
        private System.Windows.Forms.Button tagAllunchkButton;
        private System.Windows.Forms.ListView tagListView;
        private System.Windows.Forms.Button tagAllchkButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.CheckBox wordSearchCheckBox;
        private System.Windows.Forms.CheckBox enableCgCheckBox;
        private System.Windows.Forms.CheckBox enableTagCheckBox;
    }
}
