/**
 * SaveDataBankを起動するクラス
 * Applicationクラス
 */

using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace PSP_SAVEDATA_BANK
{
    static class Program
    {
        public const string SMALL_OPTION = "-s";

        /// <summary>
        /// Kept in a static field so the named mutex stays referenced, and owned, for as long as
        /// Main runs.
        /// </summary>
        private static System.Threading.Mutex mutex;

        /// <summary>
        /// アプリケーションのメインエントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The name "pspsdb" is shared between processes. initiallyOwned is false, so ownership
            // is requested separately by WaitOne with no wait.
            mutex = new System.Threading.Mutex(false, "pspsdb");

            // ミューテックスの所有権を要求
            if (mutex.WaitOne(0, false) == false)
            {
                // 所有権が得られなかった場合（２重起動）は終了させる。
                Utils.ShowInfoMessageRes("ProgramExistMsg");
                // No message loop is running yet; the return ends Main before any form is created.
                Application.Exit();
                return;
            }

            // UI-thread exceptions arrive through ThreadException, and exceptions from other
            // threads arrive through the AppDomain's UnhandledException. Both are reported and
            // logged the same way.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            System.Threading.Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

            Directory.SetCurrentDirectory(Application.StartupPath);  // チルダ解決に必須

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until MainForm closes.
            Application.Run(new MainForm());
        }


        #region エラー処理
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowErrorMessage(e.Exception, true);
        }

        public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so a thrown object that is not an Exception is
            // skipped by the null check.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                Program.ShowErrorMessage(ex, true);
            }
        }

        public static void ShowErrorMessage(Exception ex, bool show_messagebox)
        {
            if (show_messagebox)
            {
                // The formatted resource message gets the log path under the startup folder and
                // the exception text as its two arguments.
                Utils.ShowFormattedErrorMessage("UnExpectedErrorMsg",
                    new string[]{Application.StartupPath + "\\pspsdb.log", ex.Message});
            }
            // Logging runs even when show_messagebox is false.
            Utils.OutputExceptionLog(ex);
        }
        #endregion


    }
}
