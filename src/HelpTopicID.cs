/*
 * Defines the numeric topic IDs of the compiled help file as integer constants, one per help page,
 * with each page's title in the trailing comment. Callers pass one of these values to
 * Utils.ShowHelp, which turns it into a string and opens pspsdb.chm at that topic through
 * HelpNavigator.TopicId.
 */
namespace PSP_SAVEDATA_BANK
{
	/// <summary>ヘルプのトピックIDの一覧</summary>
	public class HelpTopicID
	{
		/// <summary>
		/// The 49 IDs are the even numbers from 2 to 98, each 2 above the line before it, so no
		/// even value in that range is free for a new topic.
		/// </summary>
		public const int HLP_IDH_README						= 2;	//はじめに
		public const int HLP_IDH_ENVIRONMENT				= 4;	//動作環境
		public const int HLP_IDH_INSTALL					= 6;	//インストールと起動
		public const int HLP_IDH_HISTORY					= 8;	//更新履歴
		/// <summary>
		/// Constants that carry a section's prefix, such as TUT_ after TUTORIAL or MENU_ after
		/// MENU, come right after that section's entry and take the next IDs.
		/// </summary>
		public const int HLP_IDH_TUTORIAL					= 10;	//チュートリアル
		public const int HLP_IDH_TUT_BACKUP					= 12;	//バックアップ
		public const int HLP_IDH_TUT_RESTORE				= 14;	//リストア
		public const int HLP_IDH_TUT_MANAGE					= 16;	//管理
		public const int HLP_IDH_MAINVIEW					= 18;	//メインウィンドウの使い方
		public const int HLP_IDH_MAINVIEWINFO				= 20;	//メインウィンドウの情報
		public const int HLP_IDH_MENU						= 22;	//メニューバー
		public const int HLP_IDH_MENU_FILE					= 24;	//ファイル（F）
		public const int HLP_IDH_MENU_VIEW					= 26;	//表示（V）
		public const int HLP_IDH_MENU_TOOL					= 28;	//ツール（T）
		public const int HLP_IDH_MENU_HELP					= 30;	//ヘルプ（H）
		public const int HLP_IDH_TOOLBAR					= 32;	//ツールバー
		public const int HLP_IDH_MAINTOOLBAR				= 34;	//メイン
		public const int HLP_IDH_PSPTOOLBAR					= 36;	//PSPメモリースティック
		public const int HLP_IDH_CMENU						= 38;	//メインウィンドウでの右クリックメニュー
		public const int HLP_IDH_CMENUBK					= 40;	//バックアップ
		public const int HLP_IDH_CMENUCG					= 42;	//CG
		public const int HLP_IDH_CMENUTAG					= 44;	//管理
		public const int HLP_IDH_CMENUGAME					= 46;	//ゲーム
		public const int HLP_IDH_CMENUSD					= 48;	//セーブデータ
		public const int HLP_IDH_CMENUVER					= 50;	//バージョン
		public const int HLP_IDH_CMENUPSP					= 52;	//PSP側
		public const int HLP_IDH_CMENUNOTIFY				= 54;	//お知らせエリアでのメニュー
		public const int HLP_IDH_DRAGANDDROP				= 56;	//ドラッグアンドドロップでの操作
		public const int HLP_IDH_GAMEDRAG					= 58;	//ゲームリスト
		public const int HLP_IDH_SDDRAGTOTAG				= 60;	//セーブデータリスト→タグリスト
		public const int HLP_IDH_SDDRAGTOPSP				= 62;	//セーブデータリスト→PSPリスト
		public const int HLP_IDH_OTHERVIEW					= 64;	//その他のウィンドウでの使い方
		public const int HLP_IDH_SETTING_VIEW				= 66;	//設定画面
		public const int HLP_IDH_SDNAME_VIEW				= 68;	//セーブデータ名の指定
		/// <summary>
		/// The P_ names are progress dialogs, one per kind of operation, numbered 70 through 82.
		/// </summary>
		public const int HLP_IDH_P_BK_VIEW					= 70;	//進捗ダイアログ（バックアップ時）
		public const int HLP_IDH_P_IMP_VIEW					= 72;	//進捗ダイアログ（インポート時）
		public const int HLP_IDH_P_CG_VIEW					= 74;	//進捗ダイアログ（CG管理）
		public const int HLP_IDH_P_TAG_VIEW					= 76;	//進捗ダイアログ（タグ管理）
		public const int HLP_IDH_P_GAME_VIEW				= 78;	//進捗ダイアログ（ゲーム管理）
		public const int HLP_IDH_P_SD_VIEW					= 80;	//進捗ダイアログ（セーブデータ管理）
		public const int HLP_IDH_P_VER_VIEW					= 82;	//進捗ダイアログ（バージョン管理）
		public const int HLP_IDH_SEARCH_VIEW				= 84;	//検索ダイアログ
		public const int HLP_IDH_ARRANGE_BK_VIEW			= 86;	//バックアップ整理ダイアログ
		public const int HLP_IDH_VERSION_VIEW				= 88;	//バージョン情報
		public const int HLP_IDH_OTHERINFO					= 90;	//その他の情報
		public const int HLP_IDH_COMMAND_OPTION				= 92;	//コマンドラインオプション
		public const int HLP_IDH_OUTPUT_FILES				= 94;	//出力されるファイル
		public const int HLP_IDH_TROUBLE					= 96;	//トラブルシューティング
		/// <summary>
		/// 98 is the highest ID, so a constant added after it would take 100 to keep the step of 2.
		/// </summary>
		public const int HLP_IDH_RIGHTS						= 98;	//権利関係
	}
}
