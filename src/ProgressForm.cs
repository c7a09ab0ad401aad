/*
 * Runs one BGWorkerBase job on a BackgroundWorker inside a borderless, topmost dialog that shows
 * the job's message and a progress bar. The caller must set BGWorkObj before showing the form,
 * because the setter hands the job this form's worker and bar. Showing the form starts the worker.
 * Its DoWork, ProgressChanged and RunWorkerCompleted events are passed on to the job, and the
 * boolean Result picks OK or Abort as the dialog result. When the dialog closes with an owner, the
 * form hides and gives itself and the owner to the job's FormClosed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// プログレスバーが入ったフォームのプロパティ
	/// </summary>
	public class ProgressForm : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label label;
		private ProgressBar progressBar;
		private BackgroundWorker backgroundWorker;
		/// <summary>
		/// The job being run. It is null until BGWorkObj is assigned, and every worker event
		/// handler dereferences it.
		/// </summary>
		private BGWorkerBase bgWorkObj;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
			this.label = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// label
			// 
			resources.ApplyResources(this.label, "label");
			this.label.Name = "label";
			this.label.UseWaitCursor = true;
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			this.progressBar.UseWaitCursor = true;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			// 
			// this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.UseWaitCursor = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressForm_FormClosed);
			this.Shown += new System.EventHandler(this.ProgressForm_Shown);
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// 背景作業のアクセサ
		/// </summary>
		public BGWorkerBase BGWorkObj
		{
			get { return bgWorkObj; }
			set
			{
				bgWorkObj = value;
				// Gives the job this form's worker and bar so it can report progress. The label
				// copies Message only once, at the time of assignment.
				bgWorkObj.Worker = backgroundWorker;
				bgWorkObj.PBar = this.progressBar;
				label.Text = bgWorkObj.Message;
			}
		}

		/// <summary>
		/// プログレスフォームのコンストラクタ
		/// </summary>
		public ProgressForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// With a visible, non-minimized active form the dialog centers on it. Otherwise it
			// centers on the screen and shows in the taskbar so it can still be reached.
			if (ActiveForm != null && (ActiveForm.WindowState != FormWindowState.Minimized))
			{
				StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				StartPosition = FormStartPosition.CenterScreen;
				ShowInTaskbar = true;
			}
		}

		/// <summary>
		/// ロードイベントのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressForm_Load(object sender, EventArgs e)
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// Centers over Owner explicitly. For example, an owner at (100,100) sized 600x400 and
			// a form sized 300x100 give a location of (250,250).
			if (Owner != null)
			{
				Location = new System.Drawing.Point(
					Owner.Location.X + (Owner.Width - this.Width) / 2,
					Owner.Location.Y + (Owner.Height - this.Height) / 2);
			}
		}

		private void ProgressForm_Shown(object sender, EventArgs e)
		{
			// Starting the work in Shown rather than Load means the dialog is already on screen
			// before the job begins.
			backgroundWorker.RunWorkerAsync();
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Exceptions are logged, not rethrown, and the job ends as failed, so the dialog
				// closes with Abort.
				bgWorkObj.DoWork(sender, e);
			}
			catch (Exception oe)
			{
				Utils.OutputExceptionLog(oe);
				e.Result = false;
			}
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				// Exceptions from progress handling are only logged, so the job keeps running.
				bgWorkObj.ProgressChanged(sender, e);
			}
			catch (Exception oe)
			{
				Utils.OutputExceptionLog(oe);
			}
		}

		private void backgroundWorker_RunWorkerCompleted(object sender,
			RunWorkerCompletedEventArgs e)
		{
			bgWorkObj.RunWorkerCompleted(sender, e);
			// A true Result closes with OK; false closes with Abort.
			if ((bool)e.Result)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				this.DialogResult = DialogResult.Abort;
				Close();
			}
		}

		private void ProgressForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Without an owner, the job's FormClosed is never called. Hiding first takes the
			// dialog off screen before the job handles the close.
			if (Owner != null)
			{
				Hide();
				bgWorkObj.FormClosed(this, Owner);
			}
		}
	}
}
