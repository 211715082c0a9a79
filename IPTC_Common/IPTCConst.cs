/*
 * Holds the fixed strings, length limits, file paths and lookup tables for IPTC presets saved as
 * NMS or XMP files. For each IPTC_FILE_TAG value, IPTC_FILE_DATA_MAP holds three strings: a record
 * number, a namespace prefix and a key name. IPTC_FILE_DATA_MAP_XMP holds the prefix and key,
 * followed by the container and item element names for list-valued fields. Both maps and
 * IPTC_LANGUAGE_MAP are keyed by enum members cast to int, so each enum and its table must change
 * together. The tables are instance fields, and callers reach them through the one shared object
 * that GetInstance returns.
 */
using System;
using System.Collections.Generic;

namespace IPTC_Common
{
    /// <summary>
    /// IPTC定数クラス
    /// </summary>
    public class IPTCConst
    {
        #region IPTC定数定義(Input)

        /// <summary>
        /// 各入力欄のデフォルト値
        /// </summary>
        public const string IPTC_TEXT_DEFAULT = "";

        /// <summary>
        /// Tabコントロール用文字列書式
        /// </summary>
        public const string IPTC_TAB_TEXT_FORMAT = "　{0}　";

        #endregion

        #region IPTC定数定義(Input プロファイル)
        /// <summary>
        /// プロファイル名　最大長
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_PROFILE = 18;

        /// <summary>
        /// プロファイル名　最小長
        /// </summary>
        public const int IPTC_INTPUT_MIN_LENGTH_PROFILE = 1;

        /// <summary>
        /// プロファイル デフォルト値
        /// </summary>
        public const string IPTC_TEXT_DEFAUL_PROFILE = "Unused";

        #endregion

        #region IPTC定数定義(Input キャプション)
        /// <summary>
        /// キャプション　最大長
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_CAPTION = 2000;

        #endregion

        #region IPTC定数定義(Input OBJECT NAME ※UserInterfaceより)

        #endregion

        #region IPTC定数定義(Input イベント)

        /// <summary>
        /// イベント　最大長
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_EVENTID = 64;

        #endregion

        #region IPTC定数定義(Input ヘッドライン)

        #endregion

        #region IPTC定数定義(Input カテゴリ)
        /// <summary>
        /// カテゴリ　最大長
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_CATEGORY = 3;

        #endregion

        #region IPTC定数定義(Input 市)

        #endregion

        #region IPTC定数定義(Input 州)

        #endregion

        #region IPTC定数定義(Input 国)

        #endregion

        #region IPTC定数定義(Input 補助カテゴリ)

        #endregion

        #region IPTC定数定義(Input 作成者)

        #endregion

        #region IPTC定数定義(Input 職名)

        #endregion

        #region IPTC定数定義(Input 編集者)

        #endregion

        #region IPTC定数定義(Input 提供元)

        #endregion

        #region IPTC定数定義(Input 出典元)

        #endregion

        #region IPTC定数定義(Input XMP Save File Name)

        /// <summary>
        /// File Name　最大長
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_XMP_SAVE_FILENAME = 8;

        /// <summary>
        /// File Name　最小長
        /// </summary>
        public const int IPTC_INTPUT_MIN_LENGTH_XMP_SAVE_FILENAME = 1;

        /// <summary>
        /// XMPファイルのみ  ファイル一文字列の最大サイズ（Byte）を30KBとする。
        /// </summary>
        public const int IPTC_XMP_SAVE_FILE_MAX_SIZE = 30720;

        #endregion

        #region IPTC定数定義(Input 共通)
        /// <summary>
        /// 入力文字列の単位表示用文字列書式
        /// </summary>
        public const string IPTC_INTPUT_BYTES_FORMAT = "{0} / {1} Bytes";

        /// <summary>
        /// 入力エラー文字列の単位表示用文字列書式
        /// </summary>
        public const string IPTC_INTPUT_ERROR_COUNT_FORMAT = "{0} {1}";

        /// <summary>
        /// 入力値最大文字数（ファイル読み込み時に上限文字数超過した場合はこの値）
        /// </summary>
        public const int IPTC_INTPUT_LIMIT_LENGTH = 2000;

        /// <summary>
        /// 入力値最大文字数（特別な理由がないものはこの値）
        /// </summary>
        public const int IPTC_INTPUT_MAX_LENGTH_DEFAULT = 256;

        /// <summary>
        /// 入力値最小文字数（NULL入力は可とする）
        /// </summary>
        public const int IPTC_INTPUT_MIN_LENGTH_DEFAULT = 0;

        /// <summary>
        /// バージョン
        /// </summary>
        public const string IPTC_INTPUT_VERSION = "01.00";

        #endregion

        #region IPTC定数定義(File)

        /// <summary>
        /// ファイルデフォルトパス
        /// </summary>
        public const string IPTC_FILE_PATH_DEFAULT = @"\IPTC";

        /// <summary>
        /// ファイル検索画面表示時の拡張
        /// </summary>
        public const string IPTC_FILE_PATH_EXT = @"IPTC,XMP Files(*.NMS;*.XMP)|*.NMS;*.xmp|IPTC Files(*.NMS)|*.NMS|XMP Files(*.XMP)|*.xmp";

        #endregion

        #region IPTC定数定義(File 設定ファイル)

        /// <summary>
        /// IPTC設定ファイル配置フォルダ
        /// </summary>
        public const string IPTC_CONF_PATH = @"\Nikon\IPTC Preset Manager";

        /// <summary>
        /// IPTC設定ファイル名
        /// </summary>
        public const string IPTC_CONF_FILE = @"\Config.txt";

        /// <summary>
        /// サジェスト設定用ファイル名
        /// </summary>
        public const string IPTC_CONF_DICT_FILE = @"\AutoCompleteDict.txt";

        /// <summary>
        /// IPTC設定ファイル 分割文字
        /// </summary>
        public const string IPTC_CONF_SPLIT_CHAR = ",";

        /// <summary>
        /// IPTC設定ファイル コメント文字
        /// </summary>
        public const string IPTC_CONF_COMMENT_CHAR = "#";

        #endregion

        #region IPTC定数定義(File 番号)

        /// <summary>
        /// IPTキー番号　0*
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_PROFILE = "0";

        /// <summary>
        /// IPTキー番号  ""*
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_PROFILECOMMENT = "";

        /// <summary>
        /// IPTキー番号　101
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_CAPTION = "101";

        /// <summary>
        /// IPTキー番号　300
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_EVENTID = "300";

        /// <summary>
        /// IPTキー番号　206
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_HEADLINE = "206";

        /// <summary>
        /// IPTキー番号　102
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_OBJECTNAME = "102";

        /// <summary>
        /// IPTキー番号　203
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_CITY = "203";

        /// <summary>
        /// IPTキー番号　208
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_STATE = "208";

        /// <summary>
        /// IPTキー番号　204
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_COUNTRY = "204";

        /// <summary>
        /// IPTキー番号　202
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_CATEGORY = "202";

        /// <summary>
        /// IPTキー番号　209
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_SUPPCAT = "209";

        /// <summary>
        /// IPTキー番号　100
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_BYLINE = "100";

        /// <summary>
        /// IPTキー番号　200
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_BYLINETITLE = "200";

        /// <summary>
        /// IPTキー番号　201
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_WRITEREDITOR = "201";

        /// <summary>
        /// IPTキー番号　205
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_CREDIT = "205";

        /// <summary>
        /// IPTキー番号　207
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_SOURCE = "207";

        /// <summary>
        /// IPTキー番号　1*
        /// </summary>
        public const string IPTC_FILE_FORMAT_NUM_VERSION = "1";

        #endregion

        #region IPTC定数定義(File タグ)

        /// <summary>
        /// IPTキータグ　xmpmeta
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_XMPMETA = "xmpmeta";

        /// <summary>
        /// IPTキータグ　x
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_X = "x";

        /// <summary>
        /// IPTキータグ　xmp
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_XMP = "xmp";

        /// <summary>
        /// IPTキータグ　rdf
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_RDF = "rdf";

        /// <summary>
        /// IPTキータグ　bellerio
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_BELLERIO = "bellerio";

        /// <summary>
        /// IPTキータグ　dc
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_DC = "dc";

        /// <summary>
        /// IPTキータグ　Iptc4xmpExt
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_EXT = "Iptc4xmpExt";

        /// <summary>
        /// IPTキータグ　photoshop
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_PHOTOSHOP = "photoshop";

        /// <summary>
        /// IPTキータグ　""*
        /// </summary>
        public const string IPTC_FILE_FORMAT_TAG_NONE = "";

        #endregion

        #region IPTC定数定義(File URI)

        /// <summary>
        /// IPTコードURL　adobe:ns:meta/
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_X = @"adobe:ns:meta/";

        /// <summary>
        /// IPTコードURL　http://ns.adobe.com/xap/1.0/
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_XMP = @"http://ns.adobe.com/xap/1.0/";

        /// <summary>
        /// IPTコードURL　http://www.w3.org/1999/02/22-rdf-syntax-ns#
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_RDF = @"http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// IPTコードURL　http://purl.org/dc/elements/1.1/
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_DC = @"http://purl.org/dc/elements/1.1/";

        /// <summary>
        /// IPTコードURL　http://iptc.org/std/Iptc4xmpExt/2008-02-29/
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_EXT = @"http://iptc.org/std/Iptc4xmpExt/2008-02-29/";

        /// <summary>
        /// IPTコードURL　http://ns.adobe.com/photoshop/1.0/
        /// </summary>
        public const string IPTC_FILE_FORMAT_URI_PHOTOSHOP = @"http://ns.adobe.com/photoshop/1.0/";

        #endregion

        #region IPTC定数定義(File キー名)

        /// <summary>
        /// IPTキー　profile*
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_PROFILE = "profile";

        /// <summary>
        /// IPTキー　(そのまま)*
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_PROFILECOMMENT = "";

        /// <summary>
        /// IPTキー　description
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_CAPTION = "description";

        /// <summary>
        /// IPTキー　Event
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_EVENTID = "Event";

        /// <summary>
        /// IPTキー　Headline
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_HEADLINE = "Headline";

        /// <summary>
        /// IPTキー　title
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_OBJECTNAME = "title";

        /// <summary>
        /// IPTキー　City
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_CITY = "City";

        /// <summary>
        /// IPTキー　State
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_STATE = "State";

        /// <summary>
        /// IPTキー　Country
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_COUNTRY = "Country";

        /// <summary>
        /// IPTキー　Category
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_CATEGORY = "Category";

        /// <summary>
        /// IPTキー　SupplementalCategories
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_SUPPCAT = "SupplementalCategories";

        /// <summary>
        /// IPTキー　creator
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_BYLINE = "creator";

        /// <summary>
        /// IPTキー　AuthorsPosition
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_BYLINETITLE = "AuthorsPosition";

        /// <summary>
        /// IPTキー　CaptionWriter
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_WRITEREDITOR = "CaptionWriter";

        /// <summary>
        /// IPTキー　Credit
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_CREDIT = "Credit";

        /// <summary>
        /// IPTキー　Source
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_SOURCE = "Source";

        /// <summary>
        /// IPTキー　version*
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_VERSION = "version";

        /// <summary>
        /// IPTキー　""
        /// </summary>
        public const string IPTC_FILE_FORMAT_KEY_NONE = "";

        #endregion

        #region IPTC定数定義(File 属性 要素名)

        /// <summary>
        /// XMP　rdf:Alt
        /// </summary>
        public const string IPTC_FILE_FORMAT_ALT = "Alt";

        /// <summary>
        /// IPTC  xmptag:bag
        /// </summary>
        public const string IPTC_FILE_FORMAT_BAG = "Bag";

        /// <summary>
        /// IPTC　xmptag:Seq
        /// </summary>
        public const string IPTC_FILE_FORMAT_SEQ = "Seq";

        /// <summary>
        /// IPTキー　li
        /// </summary>
        public const string IPTC_FILE_FORMAT_LI = "li";

        /// <summary>
        /// IPTキー　li(引数あり)
        /// </summary>
        public const string IPTC_FILE_FORMAT_LI_LANG = "li;lang";
        
        /// <summary>
        /// xpacket引数
        /// </summary>
        public const string IPTC_FILE_FORMAT_Processing = @"xpacket";

        #endregion

        #region IPTC定数定義(File 書式)

        /// <summary>
        /// IPTレコード値文字列書式
        /// </summary>
        public const string IPTC_FILE_WRITE_FORMAT = "{0},{1},{2},{3}";

        /// <summary>
        /// IPTレコード値文字列書式
        /// </summary>
        public const string IPTC_FILE_WRITE_FORMAT_COMMENT = "#{0}";

        /// <summary>
        /// Creat_Dateレコード値文字列書式
        /// </summary>
        public const string IPTC_FILE_WRITE_FORMAT_CREATEDATE = "{0:yyyy-MM-dd}T{0:HH:mm:ss.ff}";

        #endregion

        #region IPTC内部変数

        /// <summary>
        /// IPTCコード Key値    
        /// ※XMPファイルの設定値取得時のみ使用、通常設定値はコード値で設定   
        /// </summary>
        public readonly IDictionary<int, List<string>> IPTC_FILE_DATA_MAP = new Dictionary<int, List<string>>(){
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE, new List<string>(){IPTC_FILE_FORMAT_NUM_PROFILE, IPTC_FILE_FORMAT_TAG_BELLERIO, IPTC_FILE_FORMAT_KEY_PROFILE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT, new List<string>(){IPTC_FILE_FORMAT_NUM_PROFILECOMMENT, IPTC_FILE_FORMAT_TAG_NONE, IPTC_FILE_FORMAT_KEY_PROFILECOMMENT}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, new List<string>(){IPTC_FILE_FORMAT_NUM_CAPTION, IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_CAPTION}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID, new List<string>(){IPTC_FILE_FORMAT_NUM_EVENTID, IPTC_FILE_FORMAT_TAG_EXT, IPTC_FILE_FORMAT_KEY_EVENTID}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE, new List<string>(){IPTC_FILE_FORMAT_NUM_HEADLINE, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_HEADLINE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME, new List<string>(){IPTC_FILE_FORMAT_NUM_OBJECTNAME, IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_OBJECTNAME}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, new List<string>(){IPTC_FILE_FORMAT_NUM_CITY, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CITY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE, new List<string>(){IPTC_FILE_FORMAT_NUM_STATE, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_STATE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY, new List<string>(){IPTC_FILE_FORMAT_NUM_COUNTRY, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_COUNTRY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, new List<string>(){IPTC_FILE_FORMAT_NUM_CATEGORY, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CATEGORY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT, new List<string>(){IPTC_FILE_FORMAT_NUM_SUPPCAT, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_SUPPCAT}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE, new List<string>(){IPTC_FILE_FORMAT_NUM_BYLINE, IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_BYLINE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE, new List<string>(){IPTC_FILE_FORMAT_NUM_BYLINETITLE, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_BYLINETITLE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR, new List<string>(){IPTC_FILE_FORMAT_NUM_WRITEREDITOR, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_WRITEREDITOR}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT, new List<string>(){IPTC_FILE_FORMAT_NUM_CREDIT, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CREDIT}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE, new List<string>(){IPTC_FILE_FORMAT_NUM_SOURCE, IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_SOURCE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_VERSION, new List<string>(){IPTC_FILE_FORMAT_NUM_VERSION, IPTC_FILE_FORMAT_TAG_BELLERIO, IPTC_FILE_FORMAT_KEY_VERSION}},
        };

        /// <summary>
        /// IPTCコード Key値
        /// ※XMPファイルの取得は特別なキーで格納されているため、通常のKeyから比較しないと取得できない。
        /// </summary>
        public readonly IDictionary<int, List<string>> IPTC_FILE_DATA_MAP_XMP = new Dictionary<int, List<string>>(){
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, new List<string>(){IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_CAPTION, IPTC_FILE_FORMAT_ALT, IPTC_FILE_FORMAT_LI_LANG }},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID, new List<string>(){IPTC_FILE_FORMAT_TAG_EXT, IPTC_FILE_FORMAT_KEY_EVENTID, IPTC_FILE_FORMAT_ALT, IPTC_FILE_FORMAT_LI_LANG}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_HEADLINE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME, new List<string>(){ IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_OBJECTNAME, IPTC_FILE_FORMAT_ALT, IPTC_FILE_FORMAT_LI_LANG}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CITY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_STATE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_COUNTRY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, new List<string>(){IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CATEGORY}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_SUPPCAT, IPTC_FILE_FORMAT_BAG, IPTC_FILE_FORMAT_LI}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE, new List<string>(){ IPTC_FILE_FORMAT_TAG_DC, IPTC_FILE_FORMAT_KEY_BYLINE, IPTC_FILE_FORMAT_SEQ, IPTC_FILE_FORMAT_LI}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE, new List<string>(){ IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_BYLINETITLE}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR, new List<string>(){IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_WRITEREDITOR}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT, new List<string>(){IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_CREDIT}},
            { (int)IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE, new List<string>(){IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTC_FILE_FORMAT_KEY_SOURCE}},
        };

        /// <summary>
        /// 多言語コード表
        /// </summary>
        public readonly IDictionary<int, string> IPTC_LANGUAGE_MAP = new Dictionary<int, string>(){
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_EN, "en"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_DE, "de"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_ES, "es"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_FR, "fr"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_IT, "it"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_JA, "ja"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_KO, "ko"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_NL, "nl"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_RU, "ru"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_TR, "tr"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_ZHCN, "zh-CN"},
            { (int)IPTC_LANGUAGE_ENUM.E_IPTC_LANGUAGE_ZHHK, "zh-HK"}
        };
        #endregion

        #region エラー定義

        /// <summary>
        /// IPTCファイルの読み込みステータス
        /// </summary>
        public enum IPTC_FILE_READ_STATUS : int
        {
            /// <summary>
            /// The explicit 0x00 keeps success at zero even if members are reordered. It is the
            /// only member with value 0.
            /// </summary>
            E_IPTC_FILE_READ_SUCCESS = 0x00,
            /// <summary>
            /// Fixed at 1. The four members after it count up from here to 2, 3, 4 and 5, so
            /// changing this number shifts them all.
            /// </summary>
            E_IPTC_FILE_READ_ERROR = 0x01,
            /// <summary>
            /// Implicitly 2, one more than E_IPTC_FILE_READ_ERROR.
            /// </summary>
            E_IPTC_FILE_READ_ERROR_NOT_VALUE,
            /// <summary>
            /// Implicitly 3. Inserting a member above it moves this and every later code, which
            /// matters wherever the values are compared or kept as ints.
            /// </summary>
            E_IPTC_FILE_READ_ERROR_NOT_FOUND,
            /// <summary>
            /// Implicitly 4.
            /// </summary>
            E_IPTC_FILE_READ_ERROR_FORMAT,
            /// <summary>
            /// Implicitly 5, the highest failure code. E_IPTC_FILE_READ_NONE follows it at 6.
            /// </summary>
            E_IPTC_FILE_READ_ERROR_LENGTH,
            /// <summary>
            /// Not read yet. Kept last so the numbered codes above keep their values.
            /// </summary>
            E_IPTC_FILE_READ_NONE,
        }

        /// <summary>
        /// IPTCファイルの保存モード
        /// </summary>
        public enum IPTC_FILE_SAVE_MODE : int
        {
            /// <summary>
            /// Value 0. The two save modes match the two extensions in IPTC_FILE_PATH_EXT, a
            /// FileDialog filter string that offers *.NMS and *.xmp together or one at a time.
            /// </summary>
            E_IPTC_FILE_SAVE_MODE_NMS = 0x00,
            /// <summary>
            /// Value 1. The class sets separate limits for XMP output: IPTC_XMP_SAVE_FILE_MAX_SIZE
            /// is 30720 bytes, that is 30 × 1024, and a save file name runs from 1 to 8 characters.
            /// </summary>
            E_IPTC_FILE_SAVE_MODE_XMP = 0x01,
        }

        /// <summary>
        /// IPTCファイルの保存ステータス
        /// </summary>
        public enum IPTC_FILE_WRITE_STATUS : int
        {
            /// <summary>
            /// Zero means the write succeeded.
            /// </summary>
            E_IPTC_FILE_WRITE_SUCCESS = 0x00,
            /// <summary>
            /// Fixed at 1, so the member after it counts on from here.
            /// </summary>
            E_IPTC_FILE_WRITE_ERROR = 0x01,
            /// <summary>
            /// Implicitly 2, distinct from both success and error. A test against
            /// E_IPTC_FILE_WRITE_SUCCESS alone therefore does not tell this value apart from a
            /// failure.
            /// </summary>
            E_IPTC_FILE_SIZE_WARNING,
        }

        /// <summary>
        /// レコード定義
        /// </summary>
        public enum IPTC_FILE_TAG : int
        {
            /// <summary>
            /// The enum has no explicit numbers, so each member's int is its position, and this one
            /// is 0. IPTC_FILE_DATA_MAP gives it record "0", prefix "bellerio" and key "profile".
            /// It has no entry in IPTC_FILE_DATA_MAP_XMP, where indexing with it throws
            /// KeyNotFoundException. Profile names run from 1 to 18 characters and default to
            /// "Unused".
            /// </summary>
            E_IPTC_FILE_TAG_PROFILE,
            /// <summary>
            /// Value 1. All three strings of its IPTC_FILE_DATA_MAP entry are empty, and it has no
            /// entry in IPTC_FILE_DATA_MAP_XMP.
            /// </summary>
            E_IPTC_FILE_TAG_PROFILECOMMENT,
            /// <summary>
            /// Value 2, with record "101", prefix "dc" and key "description". Its XMP path is dc,
            /// description, Alt, li;lang, so the value sits in an Alt list whose li items carry a
            /// lang argument. The caption length constant is 2000, well above the default maximum
            /// of 256.
            /// </summary>
            E_IPTC_FILE_TAG_CAPTION,
            /// <summary>
            /// Value 3, with record "300", prefix "Iptc4xmpExt" and key "Event", the only entry
            /// that uses that prefix. Like the caption, its XMP path goes through Alt and li;lang.
            /// Its length constant is 64.
            /// </summary>
            E_IPTC_FILE_TAG_EVENTID,
            /// <summary>
            /// Value 4, with record "206" and photoshop Headline. Its XMP entry has only a prefix
            /// and a key, with no container or item element, so the value is a single property
            /// rather than a list.
            /// </summary>
            E_IPTC_FILE_TAG_HEADLINE,
            /// <summary>
            /// Value 5, with record "102" and dc title. It is one of three dc fields and one of
            /// three members whose XMP path uses Alt with li;lang.
            /// </summary>
            E_IPTC_FILE_TAG_OBJECTNAME,
            /// <summary>
            /// Value 6, with record "203" and photoshop City, a two-string XMP entry. The enum
            /// order is not the numeric record order: 203 is followed here by 208 and then 204.
            /// </summary>
            E_IPTC_FILE_TAG_CITY,
            /// <summary>
            /// Value 7, with record "208" and photoshop State, a two-string XMP entry.
            /// </summary>
            E_IPTC_FILE_TAG_STATE,
            /// <summary>
            /// Value 8, with record "204" and photoshop Country, a two-string XMP entry.
            /// </summary>
            E_IPTC_FILE_TAG_COUNTRY,
            /// <summary>
            /// Value 9, with record "202" and photoshop Category. Its length constant of 3 is the
            /// smallest maximum length in the class.
            /// </summary>
            E_IPTC_FILE_TAG_CATEGORY,
            /// <summary>
            /// Value 10, with record "209" and photoshop SupplementalCategories. Its XMP entry ends
            /// in Bag and li, an unordered list of plain li items with no lang argument, so one
            /// field can hold several values.
            /// </summary>
            E_IPTC_FILE_TAG_SUPPCAT,
            /// <summary>
            /// Value 11, with record "100" and dc creator. Its XMP entry ends in Seq and li, an
            /// ordered list. It is the only dc field that does not go through Alt with li;lang.
            /// </summary>
            E_IPTC_FILE_TAG_BYLINE,
            /// <summary>
            /// Value 12, with record "200" and photoshop AuthorsPosition, a two-string XMP entry.
            /// </summary>
            E_IPTC_FILE_TAG_BYLINETITLE,
            /// <summary>
            /// Value 13, with record "201" and photoshop CaptionWriter, a two-string XMP entry.
            /// </summary>
            E_IPTC_FILE_TAG_WRITEREDITOR,
            /// <summary>
            /// Value 14, with record "205" and photoshop Credit, a two-string XMP entry.
            /// </summary>
            E_IPTC_FILE_TAG_CREDIT,
            /// <summary>
            /// Value 15, with record "207" and photoshop Source. It is the last member in
            /// IPTC_FILE_DATA_MAP_XMP, which holds 14 entries, CAPTION through SOURCE.
            /// </summary>
            E_IPTC_FILE_TAG_SOURCE,
            /// <summary>
            /// Value 16, with record "1", prefix "bellerio" and key "version". Like PROFILE, it
            /// appears only in IPTC_FILE_DATA_MAP. The class's version string constant is "01.00".
            /// </summary>
            E_IPTC_FILE_TAG_VERSION,
            /// <summary>
            /// Value 17. It has no entry in either map, so TryGetValue with it returns false and
            /// the indexer throws KeyNotFoundException.
            /// </summary>
            E_IPTC_FILE_TAG_NONE
        }

        /// <summary>
        /// 多言語コード
        /// </summary>
        public enum IPTC_LANGUAGE_ENUM : int
        {
            /// <summary>
            /// Value 0, mapped to "de". IPTC_LANGUAGE_MAP lists its entries in a different order
            /// from this enum, but each key is the cast member, so the pairs stay matched. A new
            /// language needs both a member here and an entry in the map.
            /// </summary>
            E_IPTC_LANGUAGE_DE,
            /// <summary>
            /// Value 1, mapped to "en", the first pair written in IPTC_LANGUAGE_MAP.
            /// </summary>
            E_IPTC_LANGUAGE_EN,
            /// <summary>
            /// Value 2, mapped to "es".
            /// </summary>
            E_IPTC_LANGUAGE_ES,
            /// <summary>
            /// Value 3, mapped to "fr".
            /// </summary>
            E_IPTC_LANGUAGE_FR,
            /// <summary>
            /// Value 4, mapped to "it".
            /// </summary>
            E_IPTC_LANGUAGE_IT,
            /// <summary>
            /// Value 5, mapped to "nl".
            /// </summary>
            E_IPTC_LANGUAGE_NL,
            /// <summary>
            /// Value 6, mapped to "tr". The enum puts TR before RU, while the map lists RU first;
            /// the keys still line up.
            /// </summary>
            E_IPTC_LANGUAGE_TR,
            /// <summary>
            /// Value 7, mapped to "ru".
            /// </summary>
            E_IPTC_LANGUAGE_RU,
            /// <summary>
            /// Value 8, mapped to "zh-HK", one of the two codes that carry an uppercase region
            /// suffix.
            /// </summary>
            E_IPTC_LANGUAGE_ZHHK,
            /// <summary>
            /// Value 9, mapped to "zh-CN". The map lists it before zh-HK, the reverse of the enum
            /// order.
            /// </summary>
            E_IPTC_LANGUAGE_ZHCN,
            /// <summary>
            /// Value 10, mapped to "ja". Traced: (int)E_IPTC_LANGUAGE_JA is 10, and
            /// IPTC_LANGUAGE_MAP[10] returns "ja".
            /// </summary>
            E_IPTC_LANGUAGE_JA,
            /// <summary>
            /// Value 11, mapped to "ko", the highest value. The map holds 12 entries keyed 0
            /// through 11.
            /// </summary>
            E_IPTC_LANGUAGE_KO,
        }
        #endregion

        #region インスタンス
        /// <summary>
        /// Created once when the type is first used, so the three dictionaries are built a single
        /// time and shared. The class still has a public parameterless constructor, and each new
        /// IPTCConst() call builds its own separate set of tables.
        /// </summary>
        private static IPTCConst m_iptcConst = new IPTCConst();

        /// <summary>
        /// 共通クラスのインスタンスを取得する。
        /// </summary>
        /// <returns></returns>
        public static IPTCConst GetInstance()
        {
            // Returns the same object on every call. The maps are readonly fields, which stops
            // them from being replaced but not from being edited. An Add or Remove on a map or on
            // one of its lists through this object is seen by every other caller.
            return m_iptcConst;
        }
        #endregion
    }
}
