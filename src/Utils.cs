/*
 * Static helpers used across the application: appending entries to a log file beside the
 * executable, showing message boxes whose text and titles come from the MsgStrings resource,
 * measuring and copying folder trees, sending folders to the recycle bin, reading and writing XML
 * config files, and opening the help file. Each public message method looks up a resource key,
 * optionally formats it, and hands it to a private wrapper for its kind, which picks the title
 * key, buttons and icon for ShowMessageBoxCore. IS_OUTPUT_FLAG, log_lock and MsgRM are shared
 * static state. The XML helpers log failures through OutputExceptionLog before rethrowing them.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic.FileIO;

namespace PSP_SAVEDATA_BANK
{
	/// <summary>
	/// 汎用的なメソッドを集約したクラス
	/// </summary>
	public class Utils
	{
		/// <summary>ログ出力が有効かどうか</summary>
		public static bool IS_OUTPUT_FLAG = true;

		/// <summary>ログ出力を排他制御するためのオブジェクト</summary>
		private static object log_lock = new Object();

		/// <summary>ログ出力メソッド</summary>
		/// <see cref="IS_OUTPUT_FLAG"/>
		/// <param name="title">ログメッセージタイトル</param>
		/// <param name="message">ログメッセージ本文</param>
		/// <param name="logs">付加ログ情報</param>
		public static void OutputLog(string title, string message, params string[] logs)
		{
			// With IS_OUTPUT_FLAG false the method returns at once, so nothing is written and the
			// exit dialog below cannot appear.
			if(!IS_OUTPUT_FLAG)
				return;

			try
			{
				// The lock lets only one thread at a time open and append to the file, so lines
				// from concurrent calls stay grouped by entry.
				lock(log_lock)
				{
					// The second argument true appends rather than overwrites, and the file is
					// opened and closed on each call, so every entry is on disk when the method
					// returns.
					using(StreamWriter log = new StreamWriter(Application.StartupPath + @"\pspsdb.log", true))
					{
						string ts = DateTime.Now.ToString();
						log.WriteLine(ts + " [" + title + "] : " + message);
						// Extra lines are framed by dashed separators only when at least one is
						// given; OutputExceptionLog, for example, passes the stack trace as the
						// single extra entry.
						if(logs.Length > 0)
						{
							log.WriteLine("---------------------------------------");
							foreach(string s in logs)
								log.WriteLine(s);
							log.WriteLine("---------------------------------------");
						}
					}
				}
			}
			catch
			{
				// Any failure to open or write the log shows a fixed message instead of a MsgRM
				// string. Application.Exit only asks the message loops to close, so control still
				// returns to the caller of OutputLog.
				MessageBox.Show("\"" + Application.StartupPath + @"\pspsdb.log" + "\"へのアクセスでエラーが発生しました。\n" + 
					"アプリケーションを終了します。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
			}
		}

		/// <summary>メッセージリソース</summary>
		public static ResourceManager MsgRM = new ResourceManager("PSP_SAVEDATA_BANK.MsgStrings", Assembly.GetExecutingAssembly());

		/// <summary>ログ用の汎用的な例外ログ出力</summary>
		/// <param name="ex">発生した例外</param>
		public static void OutputExceptionLog(Exception ex)
		{
			// The exception message becomes the log line and the stack trace goes into the dashed
			// block.
			OutputLog(MsgRM.GetString("UnExpectedMsgTitle"), ex.Message, ex.StackTrace);	//未知の例外発生
		}

		/// <summary>MessageBox版エラーメッセージ表示</summary>
		/// <param name="message">表示するメッセージ</param>
		private static DialogResult ShowErrorMessageBox(string message)
		{
			// The private wrappers pass a title resource key, not title text; ShowMessageBoxCore
			// resolves it.
			return ShowMessageBoxCore(message , "MboxTitleForError" , MessageBoxButtons.OK , MessageBoxIcon.Error);
		}
		/// <summary>MessageBox版エラーメッセージ表示（リソース指定）</summary>
		/// <param name="msgRes">エラーメッセージリソース</param>
		public static DialogResult ShowErrorMessageRes(string msgRes)
		{
			return ShowErrorMessageBox(MsgRM.GetString(msgRes));
		}
		/// <summary>MessageBox版フォーマットドエラーメッセージ表示（リソース指定）</summary>
		/// <param name="formatRes">エラーメッセージフォーマットに指定するリソース</param>
		/// <param name="args">フォーマット引数</param>
		public static DialogResult ShowFormattedErrorMessage(string formatRes, params object[] args)
		{
			// The resource string acts as a composite format, e.g. a resource "{0} not found" with
			// args ("a.txt") shows "a.txt not found".
			return ShowErrorMessageBox(string.Format(MsgRM.GetString(formatRes), args));
		}

		/// <summary>MessageBox版情報メッセージ表示</summary>
		/// <param name="message">表示するメッセージ</param>
		private static DialogResult ShowInfoMessageBox(string message)
		{
			return ShowMessageBoxCore(message , "MboxTitleForInfo" , MessageBoxButtons.OK , MessageBoxIcon.Information);
		}
		/// <summary>MessageBox版情報メッセージ表示（リソース指定）</summary>
		/// <param name="msgRes">情報メッセージリソース</param>
		public static DialogResult ShowInfoMessageRes(string msgRes)
		{
			return ShowInfoMessageBox(MsgRM.GetString(msgRes));
		}
		/// <summary>MessageBox版フォーマット情報メッセージ表示（リソース指定）</summary>
		/// <param name="formatRes">情報メッセージフォーマットに指定するリソース</param>
		/// <param name="args">フォーマット引数</param>
		public static DialogResult ShowFormattedInfoMessage(string formatRes, params object[] args)
		{
			return ShowInfoMessageBox(string.Format(MsgRM.GetString(formatRes), args));
		}

		/// <summary>MessageBox版確認メッセージ表示</summary>
		/// <param name="message">表示するメッセージ</param>
		private static DialogResult ShowConfirmMessageBox(string message)
		{
			// Confirmation reuses the information title but shows Yes and No buttons, so callers
			// compare the result with DialogResult.Yes.
			return ShowMessageBoxCore(message , "MboxTitleForInfo" , MessageBoxButtons.YesNo , MessageBoxIcon.Question);
		}
		/// <summary>MessageBox版確認メッセージ表示（リソース指定）</summary>
		/// <param name="msgRes">確認メッセージリソース</param>
		public static DialogResult ShowConfirmMessageRes(string msgRes)
		{
			return ShowConfirmMessageBox(MsgRM.GetString(msgRes));
		}
		/// <summary>MessageBox版フォーマット確認メッセージ表示（リソース指定）</summary>
		/// <param name="formatRes">確認メッセージフォーマットに指定するリソース</param>
		/// <param name="args">フォーマット引数</param>
		public static DialogResult ShowFormattedConfirmMessage(string formatRes, params object[] args)
		{
			return ShowConfirmMessageBox(string.Format(MsgRM.GetString(formatRes), args));
		}

		/// <summary>MessageBox版警告メッセージ表示</summary>
		/// <param name="message">表示するメッセージ</param>
		private static DialogResult ShowWarningMessageBox(string message)
		{
			return ShowMessageBoxCore(message , "MboxTitleForWarning" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
		}
		/// <summary>MessageBox版警告メッセージ表示（リソース指定）</summary>
		/// <param name="msgRes">警告メッセージリソース</param>
		public static DialogResult ShowWarningMessageRes(string msgRes)
		{
			return ShowWarningMessageBox(MsgRM.GetString(msgRes));
		}
		/// <summary>MessageBox版フォーマット警告メッセージ表示（リソース指定）</summary>
		/// <param name="formatRes">警告メッセージフォーマットに指定するリソース</param>
		/// <param name="args">フォーマット引数</param>
		public static DialogResult ShowFormattedWarningMessage(string formatRes, params object[] args)
		{
			return ShowWarningMessageBox(string.Format(MsgRM.GetString(formatRes), args));
		}

		/// <summary>MessageBox表示のコアメッセージ</summary>
		/// <param name="message">表示するメッセージ</param>
		/// <param name="titleRes">タイトルのリソース</param>
		/// <param name="button">表示するボタン</param>
		/// <param name="icon">表示するアイコン</param>
		private static DialogResult ShowMessageBoxCore(string message, string titleRes, MessageBoxButtons button, MessageBoxIcon icon)
		{
			return MessageBox.Show(message, MsgRM.GetString(titleRes), button, icon);
		}

		/// <summary>指定されたフォルダのサイズを取得します。</summary>
		/// <param name="path">サイズを取得したいフォルダ。</param>
		/// <returns>フォルダのサイズ。</returns>
		public static long GetFolderSize(string path)
		{
			// Sizes add up over the whole tree, e.g. files of 100 and 50 bytes plus a subfolder
			// holding a 30-byte file give 180.
			try
			{
				//1.総バイト数変数を設定
				long size = 0;
				
				//2.指定されたフォルダのDIインスタンスを取得
				DirectoryInfo DI = new DirectoryInfo(path);
				
				//3.フォルダが持つすべてのファイルへの処理
				foreach(FileInfo fi in DI.GetFiles())
				{
					//Sizeを加算
					size += fi.Length;
				}
				
				//4.さらにフォルダが持つフォルダに対しての処理（再帰呼出し）
				foreach(DirectoryInfo di in DI.GetDirectories())
				{
					//Sizeを加算
					size += GetFolderSize(di.FullName);
				}
				
				//5.総バイト数を返す
				return size;
			}
			catch
			{
				// Any error, such as a missing or unreadable path, makes this call return 0;
				// inside the recursion only that subfolder counts as 0 while its siblings are
				// still summed.
				return 0;
			}
		}

		/// <summary>指定したフォルダを指定したフォルダへコピーする</summary>
		/// <param name="sourceDirName">コピー元フォルダ</param>
		/// <param name="destDirName">コピー先フォルダ</param>
		public static void CopyDirectory(string sourceDirName, string destDirName)
		{
			//コピー先のディレクトリがなければ作成する
			if(!Directory.Exists(destDirName))
			{
				// Attributes are copied only when the destination is newly created; an existing
				// destination keeps its own attributes.
				Directory.CreateDirectory(destDirName);
				//属性もコピー
				File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
			}

			//コピー先のディレクトリ名の末尾に"\"をつける
			if(destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
				destDirName = destDirName + Path.DirectorySeparatorChar;

			//コピー元のディレクトリにあるファイルを、コピー先のディレクトリにコピーする
			string[] files = Directory.GetFiles(sourceDirName);
			// Because a separator was appended to destDirName, adding the file name gives a full
			// path in the destination, and existing files of the same name are overwritten.
			foreach(string file in files)
			{
				//同じファイルが存在していたら、常に上書きする
				File.Copy(file, destDirName + Path.GetFileName(file), true);
			}

			//コピー元のディレクトリにあるディレクトリについて、
			//再帰を使ってコピーする
			string[] dirs = Directory.GetDirectories(sourceDirName);
			foreach(string dir in dirs)
			{
				// Each subfolder maps to the same name under the destination, and the recursive
				// call creates it before copying its contents.
				CopyDirectory(dir, destDirName + Path.GetFileName(dir));
			}
		}

		/// <summary>指定したフォルダをリサイクルビンに移動させる</summary>
		/// <param name="folderName">送りたいフォルダ</param>
		/// <param name="deleteParent">送ったフォルダに親がいる場合、親フォルダの移動もするか</param>
		public static void DeleteFolderToRecycleBin(string folderName, bool deleteParent)
		{
			try
			{
				DirectoryInfo parentDir = Directory.GetParent(folderName);
				// Sends the folder to the recycle bin and shows only error dialogs; with
				// UICancelOption.ThrowException, a cancel by the user surfaces as an
				// OperationCanceledException.
				FileSystem.DeleteDirectory(folderName, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
				// The parent is sent too only when deleteParent is set and it has no files or
				// subfolders left; the recursive call passes false, so at most one level above is
				// removed.
				if(deleteParent && parentDir.GetFiles().Length == 0 && parentDir.GetDirectories().Length==0)
				{
					//親に受け渡したパスのフォルダがあるなかった場合は、親のフォルダを移動する設定だったら親のフォルダを移動
					//エラー処理は、親の方でする
					DeleteFolderToRecycleBin(parentDir.FullName, false);
				}
			}
			catch(Exception ex)
			{
				// Exceptions from this folder or from the parent step reach the caller.
				throw ex;
			}
		}

		/// <summary>XML形式のコンフィグファイルを読み込みます</summary>
		/// <param name="configFile">読み込むコンフィグファイル</param>
		/// <param name="dataType">データの型</param>
		/// <returns>コンフィグファイルから読み込んだデータ</returns>
		public static object LoadXMLConfig(string configFile, Type dataType)
		{
			// A missing file gives null rather than an exception, so callers must treat null as
			// having no saved config.
			if(File.Exists(configFile))
			{
				// dataType must match the type that was serialized into the file, or
				// deserialization fails and is logged and rethrown below.
				XmlSerializer serializer = new XmlSerializer(dataType);
				try
				{
					using(FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read))
					{
						return serializer.Deserialize(fs);
					}
				}
				catch(Exception ex)
				{
					OutputExceptionLog(ex);
					throw ex;
				}
			}
			else
				return null;
		}

		/// <summary>XML形式のコンフィグファイルを出力します</summary>
		/// <param name="configFile">出力するコンフィグファイル</param>
		/// <param name="dataType">データの型</param>
		/// <returns>コンフィグファイルへのアクセスに成功したかどうか</returns>
		public static bool SaveXMLConfig(string configFile, Type dataType, object configData)
		{
			if(File.Exists(configFile))
			{
				//既存のファイルが存在する時は、.bakファイルを備えておく。
				try
				{
					// The .bak copy is overwritten on each save, so it holds only the contents
					// from before this save.
					File.Copy(configFile, configFile + ".bak", true);
				}
				catch(Exception ex)
				{
					OutputExceptionLog(ex);
					throw ex;
				}
			}

			XmlSerializer serializer = new XmlSerializer(dataType);
			try
			{
				// FileMode.Create truncates an existing file, so if serialization fails partway
				// the .bak copy made above is the only copy of the earlier contents.
				using(FileStream fs = new FileStream(configFile, FileMode.Create))
				{
					serializer.Serialize(fs, configData);
				}
			}
			catch(Exception ex)
			{
				OutputExceptionLog(ex);
				throw ex;
			}

			// The method returns true or throws; it never returns false.
			return true;
		}

		/// <summary>指定したトピックを表示する</summary>
		/// <param name="parent">呼び出しもとコントロール</param>
		/// <param name="topicID">表示したいトピック番号</param>
		public static void ShowHelp(Control parent, int topicID)
		{
			// The help file must sit in the startup folder; topicID, usually a HelpTopicID
			// constant, is passed as a string as HelpNavigator.TopicId expects.
			string helpFilePath = Application.StartupPath + @"\pspsdb.chm";
			// A missing help file shows a resource-based error message instead of throwing.
			if(File.Exists(helpFilePath))
				Help.ShowHelp(parent, helpFilePath, HelpNavigator.TopicId, topicID.ToString());
			else
				ShowErrorMessageRes("NotExistHelpFileErrorMsg");
		}
	}
}
