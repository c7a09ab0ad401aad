/*
 * Wraps one background job for a BackgroundWorker and a progress bar. A subclass overrides DoWork
 * to run its steps on the worker thread and calls worker.ReportProgress once per step. Its
 * ProgressChanged override first lets the base set the bar's Maximum and Step from maxProgressNum,
 * then adds 1 to the bar's Value. The worker and the bar come in only through the Worker and PBar
 * properties, so both must be assigned before the handlers run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace PSP_SAVEDATA_BANK
{
    /**
     * バックグラウンドワーカークラス抽象化
     */
	public class BGWorkerBase
	{
        protected String message = String.Empty;

		protected object userResult;
		protected BackgroundWorker worker;

		protected ProgressBar pBar;
		/// <summary>
		/// Number of steps; the progress bar is set up only once this is non-zero.
		/// </summary>
		protected int maxProgressNum;
		protected int progressStep = 1;

		protected bool isStarted;
		/// <summary>
		/// Set after the first setup, so Maximum and Step are written only once for each instance.
		/// </summary>
		protected bool doInitializePBar;

		//publicセッター／ゲッター
		public String Message
		{
			get { return message; }
			set { message = value; }
		}

		public object UserResult
		{
			get { return userResult; }
			set { userResult = value; }
		}

		public BackgroundWorker Worker
		{
			get { return worker; }
			set { worker = value; }
		}

		public ProgressBar PBar
		{
			get {return pBar;}
			set {pBar = value;}
		}

        public BGWorkerBase(String message)
		{
			this.message = message;
		}

        public virtual void DoWork(object sender, DoWorkEventArgs e)
		{
			isStarted = true;
		}

        public virtual void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the first report after maxProgressNum was set. With three folders to copy,
            // Maximum becomes 3 and each report moves Value up by one until it reaches 3. The
            // percentage passed to ReportProgress is never read.
            if (!this.doInitializePBar && this.maxProgressNum != 0)
            {
                this.pBar.Maximum = this.maxProgressNum;
                this.pBar.Step = this.progressStep;
                this.doInitializePBar = true;
            }
		}

		public virtual void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            ;
		}

        public virtual void FormClosed(Form form, Form Owner)
        {
            ;
        }
	}

    /**
     * バックグラウンドで、ディレクトリのコピーを行うクラス
     */
	public class SaveDataCopyBGWorker : BGWorkerBase
	{
        private SortedList folderList;

        public SaveDataCopyBGWorker(String message, SortedList folderList)
			: base(message)
        {
            this.folderList = folderList;
        }

        public override void DoWork(object sender, DoWorkEventArgs e)
		{
			base.DoWork(sender, e);

            // Set on the worker thread before the first ReportProgress, so the first
            // ProgressChanged already sees the folder count.
            this.maxProgressNum = this.folderList.Count;

            // Keys are source folders and values are their destinations. An exception from a copy
            // leaves DoWork before e.Result is set, and the remaining folders are not copied.
            foreach (String sourceDir in this.folderList.Keys)
            {
                Utils.CopyDirectory(sourceDir, (String)this.folderList[sourceDir]);
                this.worker.ReportProgress(1);
            }

			e.Result = true;
		}

        public override void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
			base.ProgressChanged (sender, e);
			this.pBar.Value += 1;
		}

		public override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			base.RunWorkerCompleted (sender, e);
		}
	}

    public class MoveDataRootBGWorker : BGWorkerBase
    {
        private String sourceDir = String.Empty;
        private String destDir = String.Empty;

        public MoveDataRootBGWorker(String message, String sourceDir, String destDir) : base(message) 
        {
            this.sourceDir = sourceDir;
            this.destDir = destDir;

            // Four steps: two copies and two deletions, each followed by one report.
            maxProgressNum = 4;
            progressStep = 1;
        }

        public override void DoWork(object sender, DoWorkEventArgs e)
        {
            base.DoWork(sender, e);

            try
            {
                // Both copies finish before any deletion, so a failed copy leaves the source
                // folders in place.
                Utils.CopyDirectory(sourceDir + "\\import", destDir + "\\import");
                worker.ReportProgress(1);
                Utils.CopyDirectory(sourceDir + "\\backup", destDir + "\\backup");
                worker.ReportProgress(1);
                Directory.Delete(sourceDir + "\\import", true);
                worker.ReportProgress(1);
                Directory.Delete(sourceDir + "\\backup", true);
                worker.ReportProgress(1);
                // The source root itself is removed only when nothing else is left in it.
                if (Directory.GetDirectories(sourceDir).Length == 0 &&
                    Directory.GetFiles(sourceDir).Length == 0)
                {
                    Directory.Delete(sourceDir);
                }
                e.Result = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into a false result, so it does not reach
                // RunWorkerCompleted as an error.
                Utils.OutputExceptionLog(ex);
                e.Result = false;
            }
        }

        public override void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            base.ProgressChanged(sender, e);
            this.pBar.Value += 1;
        }

        public override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
        }
    }
}
