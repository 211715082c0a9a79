/*
 * Reads an XMP packet file into an XDocument, pulls a fixed set of IPTC-style fields out of it,
 * and writes those fields back into the same document or a newly built one. FileRead loads the
 * file and checks its shape, builds the shared namespace manager, and then calls SetReadData.
 * SetReadData fills XMPTable with every leaf value and routes mapped tags into per-field
 * IPTCFileData objects, whose byte lengths are checked. Callers reach the fields through
 * SearchData. FileWrite rebuilds the mapped elements under x:xmpmeta/rdf:RDF, saves twice to drop
 * whitespace between elements, and compares the final size with a limit.
 */
using IPTC_Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using static IPTCXmpDataSet;

namespace IPTC_FileManager
{
    /// <summary>
    /// Each field object below is created once in InitData, and SearchData hands out these same
    /// instances, so edits made through it are what FileWrite writes.
    /// </summary>
    public class IPTCFileInfoXMP
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        private IPTCFileData m_Profile;
        /// <summary>
        /// ファイルコメント
        /// </summary>
        private IPTCFileData m_ProfileComment;
        /// <summary>
        /// キャプション
        /// </summary>
        private IPTCFileData m_Caption;
        /// <summary>
        /// 名称
        /// </summary>
        private IPTCFileData m_EventID;
        /// <summary>
        /// 見だし
        /// </summary>
        private IPTCFileData m_Headline;
        /// <summary>
        /// 題名
        /// </summary>
        private IPTCFileData m_ObjectName;
        /// <summary>
        /// 市区
        /// </summary>
        private IPTCFileData m_City;
        /// <summary>
        /// 県
        /// </summary>
        private IPTCFileData m_State;
        /// <summary>
        /// 国名
        /// </summary>
        private IPTCFileData m_Country;
        /// <summary>
        /// カテゴリ
        /// </summary>
        private IPTCFileData m_Category;
        /// <summary>
        /// 補足カテゴリ
        /// </summary>
        private IPTCFileData m_SuppCat;
        /// <summary>
        /// タイトル
        /// </summary>
        private IPTCFileData m_Byline;
        /// <summary>
        /// 身分
        /// </summary>
        private IPTCFileData m_BylineTitle;
        /// <summary>
        /// 編集人
        /// </summary>
        private IPTCFileData m_WriterEditor;
        /// <summary>
        /// クレジット
        /// </summary>
        private IPTCFileData m_Credit;
        /// <summary>
        /// 出所
        /// </summary>
        private IPTCFileData m_Source;

        /// <summary>
        /// Maps prefixes, such as the "rdf", "x" and "xmp" literals used in FileWrite, to namespace
        /// URIs for every XPath query and expanded name built here. It is null until FileRead or
        /// FileWrite builds it, and CreateElement, the attribute helpers and SetReadData all depend
        /// on it.
        /// </summary>
        private XmlNamespaceManager m_NameSpaceManager;

        /// <summary>
        /// ファイル情報格納用田畑テーブル
        /// </summary>
        public XMPDataTable XMPTable { get; set; }

        /// <summary>
        /// 読込み/書込みXMPデータ
        /// </summary>
        public XDocument XMPDoc { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IPTCFileInfoXMP(XDocument _XDoc = null)
        {
            // InitData runs first so the field objects and XMPTable exist even without a document;
            // a null document makes FileWrite build a new packet from scratch.
            this.InitData();
            this.XMPDoc = _XDoc;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void InitData()
        {
            // プロフィール
            this.m_Profile = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_PROFILE, IPTCConst.IPTC_INTPUT_MIN_LENGTH_PROFILE, true);
            // プロフィールコメント
            this.m_ProfileComment = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            // キャプション
            this.m_Caption = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, IPTCConst.IPTC_INTPUT_MAX_LENGTH_CAPTION, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 名称
            this.m_EventID = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID, IPTCConst.IPTC_INTPUT_MAX_LENGTH_EVENTID, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 見出し
            this.m_Headline = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 題名
            this.m_ObjectName = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 市区
            this.m_City = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 県
            this.m_State = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 国名
            this.m_Country = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // カテゴリ
            this.m_Category = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_CATEGORY, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, true);
            // 補足カテゴリ
            this.m_SuppCat = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            // タイトル
            this.m_Byline = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 身分
            this.m_BylineTitle = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 編集人
            this.m_WriterEditor = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // クレジット
            this.m_Credit = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);
            // 出所
            this.m_Source = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT);

            // ファイル情報格納テーブル
            this.XMPTable = new XMPDataTable();
        }

        #region 共通メソッド
        /// <summary>
        /// xmlns名前空間の作成
        /// </summary>
        /// <param name="_IsInit">初期生成時はtrue</param>
        /// <returns></returns>
        private XmlNamespaceManager CreateNameSpaceManeger(bool _IsInit)
        {
            // A fresh manager is built on every call, so mappings from an earlier document do not
            // carry over.
            XmlNamespaceManager returnValue = new XmlNamespaceManager(new NameTable());
            // 新規作成の場合は、最低限の名前空間を設定
            if (!_IsInit)
            {
                // When working from an existing document, every element's prefix and URI are
                // registered, so XPath queries can use the prefixes the file itself uses; this
                // path needs XMPDoc to be non-null.
                foreach (var node in this.XMPDoc.Root.DescendantNodesAndSelf())
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        // An unprefixed element has an empty navigator prefix, so it registers the
                        // default namespace.
                        returnValue.AddNamespace(node.CreateNavigator().Prefix, node.CreateNavigator().NamespaceURI);
                    }
                }
            }

            // The six standard prefixes are added only when absent, so a prefix the document
            // already declares keeps the file's URI.
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_X))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_X, IPTCConst.IPTC_FILE_FORMAT_URI_X);
            }
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_XMP))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_XMP, IPTCConst.IPTC_FILE_FORMAT_URI_XMP);
            }
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_RDF))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_RDF, IPTCConst.IPTC_FILE_FORMAT_URI_RDF);
            }
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_DC))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_DC, IPTCConst.IPTC_FILE_FORMAT_URI_DC);
            }
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_EXT))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_EXT, IPTCConst.IPTC_FILE_FORMAT_URI_EXT);
            }
            if (!returnValue.HasNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_PHOTOSHOP))
            {
                returnValue.AddNamespace(IPTCConst.IPTC_FILE_FORMAT_TAG_PHOTOSHOP, IPTCConst.IPTC_FILE_FORMAT_URI_PHOTOSHOP);
            }
            return returnValue;
        }
        #endregion

        #region 読込み/書込みメソッド

        /// <summary>
        /// ファイル読込み時のデータ取得
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <returns></returns>
        public IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS FileRead(string _FilePath)
        {
            // Success is assumed; the shape checks below return early with an error, and
            // exceptions are caught at the end.
            IPTCConst.IPTC_FILE_READ_STATUS returnValue = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
            try
            {
                // Disposing the reader also covers the early returns below. The namespace manager
                // is built before SetReadData because its XPath query resolves the rdf prefix
                // through it.
                using (XmlReader xmlReader = XmlReader.Create(_FilePath))
                {
                    // Whitespace is kept on load. The checks that follow reject a document with no
                    // element, a root whose lowercased local name is not the xmpmeta constant, or
                    // a root without exactly one child whose lowercased local name is the rdf
                    // constant. Each rejection clears XMPDoc, so a later FileWrite starts a new
                    // packet instead of reusing the rejected document.
                    this.XMPDoc = XDocument.Load(xmlReader, LoadOptions.PreserveWhitespace);
                    //メタデータは要素ありか。無い場合はエラー（ファイル→Adobe BridgeでXMPがful-packetになる場合）
                    if (!this.XMPDoc.Elements().Any()) { this.XMPDoc = null; return IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR; }
                    //rootはxmpmetaか。違う場合はエラー
                    if (!IPTCConst.IPTC_FILE_FORMAT_TAG_XMPMETA.Equals(this.XMPDoc.Root.Name.LocalName.ToLower())) { this.XMPDoc = null; return IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR; }
                    //ルートの下要素が1つでなかったり、rdfでない場合は取得できない
                    if (this.XMPDoc.Root.Elements().Count() != 1 || !IPTCConst.IPTC_FILE_FORMAT_TAG_RDF.Equals(this.XMPDoc.Root.Elements().First().Name.LocalName.ToLower())) { this.XMPDoc = null; return IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR; }

                    // xmlns名前空間取得
                    this.m_NameSpaceManager = this.CreateNameSpaceManeger(false);
                    //画面表示用データ格納
                    this.SetReadData(true);
                    //ファイル名
                    this.m_Profile.Value = System.IO.Path.GetFileName(_FilePath);
                    //最大長チェック
                    if (this.m_Profile.GetValueBytes() > this.m_Profile.ValueMaxBytes)
                    {
                        //文字数オーバー
                        this.m_Profile.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH;
                        // The file name becomes the profile value and is checked only against the
                        // maximum; on overflow it is cleared.
                        this.m_Profile.Value = null;
                    }
                    else
                    {
                        this.m_Profile.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
                    }
                    // プロフィールコメントは空
                    this.m_ProfileComment.Value = string.Empty;
                    // The comment field always starts empty with a success status. XML comment
                    // nodes are stripped after the values have been read, so FileWrite does not
                    // save them again.
                    this.m_ProfileComment.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
                    // コメント除去
                    this.XMPDoc.DescendantNodes().Where(x => x.NodeType == XmlNodeType.Comment).Remove();

                }
            }
            catch (Exception)
            {
                // Any exception while opening or parsing clears XMPDoc and is reported as a read
                // error instead of being rethrown.
                this.XMPDoc = null;
                returnValue = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR;
            }

            return returnValue;
        }

        /// <summary>
        /// 値を表示用に読込み
        /// </summary>
        /// <param name="_SetTextBox">画面表示用メンバ変数にデータ格納</param>
        public void SetReadData(bool _SetTextBox)
        {
            //画面,チェック用テーブル
            this.XMPTable.Rows.Clear();
            // xpathでDescriptionを検索し、要素に値を持つ要素を取得
            foreach (XElement descriptionElement in this.XMPDoc.XPathSelectElements("//rdf:Description", this.m_NameSpaceManager))
            {
                // その下にある要素を検索
                foreach (XElement descriptionChildElement in descriptionElement.Elements())
                {
                    // 要素&属性から値を取得
                    foreach (XElement subElement in descriptionChildElement.DescendantsAndSelf())
                    {
                        // テーブル化
                        string tag = subElement.GetPrefixOfNamespace(descriptionChildElement.Name.Namespace) + ":" + descriptionChildElement.Name.LocalName;
                        // Only leaf elements produce rows. Every leaf beneath a Description child
                        // is tagged with that child's prefix and local name, so three rdf:li items
                        // under one child give three rows with the same tag.
                        if (!subElement.HasElements)
                        {
                            // Rows are added as tag then value, so XMPTable's first two columns
                            // must accept them in that order.
                            this.XMPTable.Rows.Add(new object[] { tag, subElement.Value });
                            // 画面表示用テーブル
                            if (_SetTextBox)
                            {
                                // The same tag and value are offered to the field map; only tags
                                // listed in IPTC_FILE_DATA_MAP_XMP reach a field.
                                this.SetReadData(tag, subElement.Value);
                            }
                        }
                    }
                }
            }
            //#hoge:name:hogeはhoge:name表示
            string beforetag = string.Empty;
            // Consecutive rows with the same tag keep the tag only on the first row, so a run of
            // three identical tags shows as the tag followed by two blanks; each row is compared
            // with the last non-blank tag.
            foreach (DataRow item in this.XMPTable.Rows)
            {
                if (beforetag.Equals(item[0]))
                {
                    item[0] = string.Empty;
                }
                else
                {
                    beforetag = item[0].ToString();
                }
            }
        }

        /// <summary>
        /// 値を表示用に読込み
        /// </summary>
        /// <param name="_tag"></param>
        /// <param name="_value"></param>
        private void SetReadData(string _tag, string _value)
        {
            // A map entry matches when its first two strings, joined by a colon, equal the tag;
            // for example, an entry starting with "dc" and "title" matches "dc:title". Entries
            // with fewer than two strings are skipped.
            var data = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP_XMP.Where(Item =>
                                                                            {
                                                                                return (2 <= Item.Value.Count()) && (Item.Value[0] + ":" + Item.Value[1] == _tag );
                                                                            });
            // ヒットするかどうか
            if (data.Any())
            {
                // Only the first matching key is used, cast to the field tag enum.
                IPTCFileData iptcfiledata = this.SearchData((IPTCConst.IPTC_FILE_TAG)data.First().Key);
                // A value is stored only while the field's status is still NONE, so when a tag
                // appears on several leaves, the first one decides the field and the later ones
                // are ignored.
                if (iptcfiledata.ReadError == IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_NONE)
                {
                    // Line breaks are normalized before measuring. GetValueBytes folds CRLF back
                    // to LF, so the normalization does not change the byte count.
                    iptcfiledata.Value = _value;
                    //改行取得
                    SetReadValue(iptcfiledata);

                    //最小長チェック
                    if (iptcfiledata.GetValueBytes() < iptcfiledata.ValueMinBytes)
                    {
                        //文字数が最小の長さより少ない
                        iptcfiledata.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_VALUE;
                        // A value that is too short, including an empty one when the minimum is
                        // above 0, is cleared; FileWrite then writes an empty element for it.
                        iptcfiledata.Value = null;
                    }
                    //最大長チェック
                    else if (iptcfiledata.GetValueBytes() > iptcfiledata.ValueMaxBytes)
                    {
                        //文字数オーバー
                        iptcfiledata.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH;
                        // An over-long value is cleared too, which leaves ReadError as the only
                        // record of what was read.
                        iptcfiledata.Value = null;
                    }
                    else
                    {
                        //問題なし
                        iptcfiledata.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
                    }
                }
            }

        }


        /// <summary>
        /// タグによって 情報格納クラス取得
        /// </summary>
        /// <param name="_tag"></param>
        /// <returns>属性</returns>
        public IPTCFileData SearchData(IPTCConst.IPTC_FILE_TAG _tag)
        {
            // Tags with no case, including E_IPTC_FILE_TAG_NONE, return null.
            IPTCFileData returnValue = null;

            // Each tag maps to one field built in InitData, and the same instance is returned
            // every time, so callers change the stored value directly.
            switch (_tag)
            {
                // プロフィール
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE:
                    returnValue = this.m_Profile;
                    break;

                // プロフィールコメント
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT:
                    returnValue = this.m_ProfileComment;
                    break;

                // キャプション
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION:
                    returnValue = this.m_Caption;
                    break;

                // 名称
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID:
                    returnValue = this.m_EventID;
                    break;

                //見だし
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE:
                    returnValue = this.m_Headline;
                    break;
                    
                // 題名
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME:
                    returnValue = this.m_ObjectName;
                    break;

                //市区
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY:
                    returnValue = this.m_City;
                    break;

                //県
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE:
                    returnValue = this.m_State;
                    break;

                //国名
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY:
                    returnValue = this.m_Country;
                    break;

                // カテゴリ
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY:
                    returnValue = this.m_Category;
                    break;

                // 補足カテゴリ
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT:
                    returnValue = this.m_SuppCat;
                    break;

                //タイトル
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE:
                    returnValue = this.m_Byline;
                    break;

                //身分
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE:
                    returnValue = this.m_BylineTitle;
                    break;
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR:
                    returnValue = this.m_WriterEditor;
                    break;

                //クレジット
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT:
                    returnValue = this.m_Credit;
                    break;
                //出所
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE:
                    returnValue = this.m_Source;
                    break;

            }

            return returnValue;
        }

        /// <summary>
        /// 取得値から改行取得 判定し値格納
        /// </summary>
        /// <param name="_data"></param>
        private void SetReadValue(IPTCFileData _data)
        {
            // Only non-empty values are rewritten, which also keeps a null value away from
            // Replace.
            if (0 < _data.GetValueBytes())
            {
                // The three replacements run in this order to turn every break into CRLF:
                // "a\r\nb\rc\nd" becomes "a\nb\rc\nd", then "a\nb\nc\nd", then "a\r\nb\r\nc\r\nd".
                // Without this first step, each CRLF would become "\n\n" and then two CRLFs.
                _data.Value = _data.Value.Replace("\r\n", "\n");
                _data.Value = _data.Value.Replace("\r", "\n");
                _data.Value = _data.Value.Replace("\n", "\r\n");
            }

        }

        /// <summary>
        /// ファイル書込みメソッド
        /// </summary>
        /// <param name="_filePath"></param>
        /// <returns>status</returns>
        public IPTCConst.IPTC_FILE_WRITE_STATUS FileWrite(string _filePath)
        {
            // The write status starts as E_IPTC_FILE_WRITE_ERROR and changes only after the file
            // has been written and measured.
            IPTCConst.IPTC_FILE_WRITE_STATUS returnValue = IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_ERROR;
            try
            {
                XElement writeElement = null;
                #region Depth-1,2(新規項目)
                // With no loaded document, a new packet is built: processing instructions around
                // x:xmpmeta, which holds xmlns:x, an x:xmptk attribute and an rdf:RDF child.
                // Otherwise the manager is rebuilt from the existing document. It is created first
                // in both branches because CreateElement and the attribute helpers resolve
                // prefixes through it.
                if (this.XMPDoc == null)
                {
                    //名前空間生成
                    this.m_NameSpaceManager = this.CreateNameSpaceManeger(true);

                    //x:xmpmeta
                    var xmpmetaElement = this.CreateElement(null, "x", "xmpmeta", new List<XAttribute>() { this.CreateXmlnsAttribute("x"), this.CreateAttribute("x", "xmptk", "XMP Core 4.4.0") }, true, false);
                    //rdf:RDF
                    writeElement = this.CreateElement(xmpmetaElement, "rdf", "RDF", new List<XAttribute>() { this.CreateXmlnsAttribute("rdf") }, true, false);
                    //<?xpacket begin="" id="W5M0MpCehiHzreSzNTczkc9d"? >
                    //<?xpacket end="w"? >
                    this.XMPDoc = new XDocument(new XProcessingInstruction(IPTCConst.IPTC_FILE_FORMAT_Processing, "begin=\"\" id=\"W5M0MpCehiHzreSzNTczkc9d\""), xmpmetaElement, new XProcessingInstruction(IPTCConst.IPTC_FILE_FORMAT_Processing, "end=\"w\""));
                }
                else
                {
                    //名前空間生成
                    this.m_NameSpaceManager = this.CreateNameSpaceManeger(false);
                }
                #endregion

                //ここから仕切り直し
                //rdfの指定
                var rdfElement = this.XMPDoc.XPathSelectElement("x:xmpmeta/rdf:RDF", this.m_NameSpaceManager);
                //about:rdf:Description作成
                var aboutRdfDescriptionElement = this.CreateElement(rdfElement, "rdf", "Description", new List<XAttribute>() { this.CreateAttribute("rdf", "about", string.Empty), this.CreateXmlnsAttribute("xmp") }, true, false);

                #region Depth2(下にDescriptionがある要素で直下に値を持つノードの要素=#CreatorTool、#CreateDate、#Source）
                // These elements go under the rdf:Description with rdf:about="" and an xmlns:xmp
                // declaration, found or created just above. With _IsAddElementReturn false,
                // CreateElement returns null for an element that already exists, so an existing
                // CreatorTool keeps its value.
                writeElement = this.CreateElement(aboutRdfDescriptionElement, "xmp", "CreatorTool", new List<XAttribute>(), false, true);
                if (writeElement != null)
                {
                    //値
                    writeElement.Value = "IPTC Preset Manager Ver.01.02.00";
                }
                // CreateDate follows the same rule: it is stamped only when the element is missing
                // and is left alone afterwards.
                writeElement = this.CreateElement(aboutRdfDescriptionElement, "xmp", "CreateDate", new List<XAttribute>(), false, true);
                if (writeElement != null)
                {
                    //値
                    writeElement.Value = string.Format(IPTCConst.IPTC_FILE_WRITE_FORMAT_CREATEDATE, DateTime.Now);
                }
                // 要素を作成(xmp:Rating)
                writeElement = this.CreateElement(aboutRdfDescriptionElement, "xmp", "Rating", new List<XAttribute>(), true, true);
                // Rating is always returned and emptied, so it is reset to "0" on every write.
                writeElement.Value = "0";
                #endregion

                #region Depth3下にDescriptionがなく直下に値なし（descおよび属性が同じならそれに格納）
                //#Title
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME, rdfElement);
                //#Creator
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE, rdfElement);
                //#Event
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, rdfElement);
                // Each call finds or creates its own rdf:Description under rdf:RDF, matched by its
                // namespace declaration, and replaces the field's element. The order of calls only
                // decides where newly created elements appear.
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID, rdfElement);
                //#見出し
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE, rdfElement);
                //#市区
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, rdfElement);
                //#県
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE, rdfElement);
                //#Country
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY, rdfElement);
                //#Category
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, rdfElement);
                //#SuppCategory
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT, rdfElement);
                //#身分
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE, rdfElement);
                //#編集人
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR, rdfElement);
                //#クレジット
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT, rdfElement);
                // Source is the last field written. The profile and its comment have no call in
                // this sequence, so FileWrite puts neither into the XMP output.
                this.GetWriteValue(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE, rdfElement);
                #endregion

                #region Save（チェック用）
                // Both saves use these settings: UTF-8 without a byte-order mark, no XML
                // declaration, three-space indentation, and every line break written as LF.
                XmlWriterSettings writeSetting = new XmlWriterSettings();
                writeSetting.ConformanceLevel = System.Xml.ConformanceLevel.Document;
                writeSetting.Indent = true;
                writeSetting.IndentChars = "   ";
                writeSetting.NewLineOnAttributes = false;
                writeSetting.OmitXmlDeclaration = true;
                writeSetting.Encoding = new UTF8Encoding(false);
                // Replace turns the CRLF breaks that SetReadValue puts into values into the LF
                // given by NewLineChars.
                writeSetting.NewLineHandling = System.Xml.NewLineHandling.Replace;
                writeSetting.NewLineChars = "\n";

                // FileMode.Create truncates an existing file, so the whole packet is rewritten.
                using (System.IO.FileStream fs = new System.IO.FileStream(_filePath, System.IO.FileMode.Create))
                {
                    using (XmlWriter xw = XmlWriter.Create(fs, writeSetting))
                    {
                        this.XMPDoc.Save(xw);
                    }
                }
                #endregion

                #region  要素間の不要なスペース削除を行った後、ファイルサイズチェック
                // The saved file is reloaded through XmlDocument, which by default drops
                // whitespace-only text between elements. It is then saved again over itself with
                // the same settings, removing the spacing kept by the PreserveWhitespace load.
                XmlDocument saveDocBridgeCheck = new XmlDocument();
                saveDocBridgeCheck.Load(_filePath);
                long saveFileSize = 0;
                // The size is read after the XmlWriter has been disposed, so it includes
                // everything that writer flushed.
                using (System.IO.FileStream fs = new System.IO.FileStream(_filePath, System.IO.FileMode.Create))
                {
                    using (XmlWriter xw = XmlWriter.Create(fs, writeSetting))
                    {
                        saveDocBridgeCheck.Save(xw);
                    }
                    //1024*30
                    saveFileSize = fs.Length;
                }
                //Bridgeで読み込み可能な最大値チェック
                if (IPTCConst.IPTC_XMP_SAVE_FILE_MAX_SIZE < saveFileSize)
                {
                    // The file has still been written; this status only reports that its size
                    // exceeds IPTC_XMP_SAVE_FILE_MAX_SIZE.
                    returnValue = IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_SIZE_WARNING;
                }
                else
                {
                    returnValue = IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS;
                }
                #endregion
            }
            catch (Exception)
            {
                // A failure at any step clears XMPDoc, so the next write builds a new packet.
                this.XMPDoc = null;
                returnValue = IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_ERROR;
            }
            return returnValue;
        }

        /// <summary>
        /// 属性作成
        /// </summary>
        /// <param name="_AttributePrefix">属性の名前空間</param>
        /// <param name="_AttributeLocalName">属性名</param>
        /// <param name="_Value"></param>
        /// <returns>属性</returns>
        private XAttribute CreateAttribute(string _AttributePrefix, string _AttributeLocalName, object _Value)
        {
            // The name is expanded as "{uri}local", with the URI looked up by prefix; "rdf" and
            // "about" give the rdf:about attribute.
            return new XAttribute("{" + this.m_NameSpaceManager.LookupNamespace(_AttributePrefix) + "}" + _AttributeLocalName, _Value);

        }

        /// <summary>
        /// 属性作成(xmlns:の属性)
        /// </summary>
        /// <param name="_LocalName"></param>
        /// <returns></returns>
        private XAttribute CreateXmlnsAttribute(string _LocalName)
        {
            // Declares the prefix as an xmlns attribute with the manager's URI for it.
            // CreateElement also compares these declarations when matching existing elements.
            return new XAttribute(XNamespace.Xmlns.GetName(_LocalName), this.m_NameSpaceManager.LookupNamespace(_LocalName));
        }

        /// <summary>
        /// 属性作成(xml:lang="x-default"の属性)
        /// </summary>
        /// <param name="_LocalName"></param>
        /// <param name="_Value"></param>
        /// <returns></returns>
        private XAttribute CreateXmlAttribute(string _LocalName, object _Value)
        {
            // Builds an attribute in the reserved xml namespace, which GetWriteValue uses for
            // xml:lang="x-default".
            return new XAttribute(XNamespace.Xml.GetName(_LocalName), _Value);
        }

        /// <summary>
        /// 要素を作成(プレフィックス,要素名,属性名)
        /// </summary>
        /// <param name="_TargetElement">ターゲットとなる要素(要素を含める要素)</param>
        /// <param name="_ElementPrefix">要素のプレフィックス</param>
        /// <param name="_ElementLocalName">要素の名前</param>
        /// <param name="_Attributes">要素を構成する属性</param>
        /// <param name="_IsAddElementReturn">作成した要素を返却(false時に_IsRebuildは無効)</param>
        /// <param name="_IsRebuild">指定要素を作り直すか(_IsAddElementReturn = true時に有効)</param>
        /// <returns></returns>
        private XElement CreateElement(XElement _TargetElement, string _ElementPrefix, string _ElementLocalName, List<XAttribute> _Attributes, bool _IsAddElementReturn = true, bool _IsRebuild = false)
        {
            // Joins prefix and local name as "prefix:local"; "xmp" and "Rating" give "xmp:Rating",
            // which the other overload both queries and splits.
            return this.CreateElement(_TargetElement, _ElementPrefix + ":" + _ElementLocalName, _Attributes, _IsAddElementReturn, _IsRebuild);
        }

        /// <summary>
        /// 要素を作成
        /// </summary>
        /// <param name="_TargetElement">ターゲットとなる要素(要素を含める要素)</param>
        /// <param name="_ElementName">要素名</param>
        /// <param name="_Attributes">要素を構成する属性</param>
        /// <param name="_IsAddElementReturn">作成した要素を返却(false時に_IsRebuildは無効)</param>
        /// <param name="_IsRebuild">指定要素を作り直すか(_IsAddElementReturn = true時に有効)</param>
        /// <returns></returns>
        private XElement CreateElement(XElement _TargetElement, string _ElementName, List<XAttribute> _Attributes, bool _IsAddElementReturn = true, bool _IsRebuild = false)
        {
            XElement returnValue = null;
            bool isExistingElement = false;

            // 要素の生成
            if (_TargetElement != null)
            {
                // The name is evaluated as an XPath path relative to the target, so only direct
                // children with that prefixed name are found.
                IEnumerable<XElement> foundElements = _TargetElement.XPathSelectElements(_ElementName, this.m_NameSpaceManager);
                //要素が見つかった。
                if (foundElements.Any())
                {
                    //属性がある
                    if (_Attributes.Any())
                    {
                        //属性が一致する要素を取得する
                        foreach (var foundElement in foundElements)
                        {
                            // A found element matches when every requested attribute appears on it
                            // with the same name and value; extra attributes on it are allowed. A
                            // Description requested with rdf:about="" and xmlns:dc does not match
                            // one that has rdf:about="" but only xmlns:xmp, so a separate
                            // Description is added.
                            int checkCount = 0;
                            //属性を利用して新規追加要素か判定
                            foreach (XAttribute attribute in foundElement.Attributes())
                            {
                                foreach (XAttribute newAddAttribute in _Attributes)
                                {
                                    if (attribute.Name.Equals(newAddAttribute.Name) && attribute.Value.Equals(newAddAttribute.Value))
                                    {
                                        checkCount++;
                                        break;
                                    }
                                }
                            }
                            if (checkCount == _Attributes.Count())
                            {
                                returnValue = foundElement;
                                isExistingElement = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        //要素が一致したので、再利用
                        returnValue = foundElements.First();
                        // With no attributes requested, the first element with that name is
                        // reused.
                        isExistingElement = true;
                    }
                }
            }

            // 要素の生成が必要な場合
            if (isExistingElement == false)
            {
                //名前空間指定して要素作成
                XElement newElement = new XElement("{" + this.m_NameSpaceManager.LookupNamespace(_ElementName.Split(':')[0]) + "}" + _ElementName.Split(':')[1], _Attributes);
                // A new element's name is split at the colon, and the prefix is resolved through
                // the manager. Without a target, the element stays detached, as x:xmpmeta does in
                // FileWrite until it is placed in the document.
                if (_TargetElement != null)
                {
                    //新規要素を追加
                    _TargetElement.Add(newElement);
                }
                returnValue = newElement;
            }

            //作成した要素を返却
            if (_IsAddElementReturn == true)
            {
                //生成した要素のノードを削除後返却
                if (_IsRebuild == true)
                {
                    // RemoveNodes drops children and text but keeps attributes, so a reused
                    // element is emptied before new content goes in.
                    returnValue.RemoveNodes();
                }
                return returnValue;
            }
            else
            {
                //要素を返却しない場合は既存の要素しても追加要素としてnull
                if (isExistingElement == true)
                {
                    // When the element is not meant to be returned, an existing element yields
                    // null, which tells the caller it was already there.
                    return null;
                }
                else
                {
                   // A newly created element is still returned in that mode, so the caller can
                   // fill it.
                   return returnValue;
                }
            }
        }

        /// <summary>
        /// タグによって 書込み値を設定
        /// </summary>
        /// <param name="_tag">IPTCのタグ</param>
        /// <param name="rdfDescriptionElement"></param>
        private void GetWriteValue(IPTCConst.IPTC_FILE_TAG _tag, XElement rdfDescriptionElement)
        {
            // The map entry's index 0 is the namespace prefix, index 1 is the property name, and
            // later entries name rdf child elements, optionally with a ";lang" suffix. For an
            // entry such as {"dc","title","Alt","li;lang"}, the loop reuses or creates a
            // Description declaring xmlns:dc, empties dc:title, adds rdf:Alt, then adds rdf:li
            // with xml:lang="x-default".
            var xmpPath = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP_XMP[(int)_tag];
            XElement writeElement = null;
            for (int i = 0; i < xmpPath.Count(); i++)
            {
                // 要素を作成
                switch (i)
                {
                    case 0:
                        // The Description is matched by rdf:about="" plus the xmlns declaration
                        // for this field's prefix, so fields sharing a prefix share one
                        // Description.
                        writeElement = this.CreateElement(rdfDescriptionElement, "rdf", "Description", new List<XAttribute>() { this.CreateAttribute("rdf", "about", string.Empty), this.CreateXmlnsAttribute(xmpPath[i]) }, true, false);
                        continue;

                    case 1:
                        // The property element is emptied on every write, so older items or text
                        // beneath it are replaced rather than added to.
                        writeElement = this.CreateElement(writeElement, xmpPath[0], xmpPath[1], new List<XAttribute>(), true, true);
                        continue;

                    default: break;
                }
                //lang:default属性付加チェック
                List<XAttribute> addAttributes = new List<XAttribute>();
                // The text after the last ';' decides whether xml:lang is added, and the text
                // before the first ';' is the rdf element name.
                if ("lang".Equals(xmpPath[i].Split(';').Last()))
                {
                    addAttributes.Add(this.CreateXmlAttribute("lang", "x-default"));
                }
                // Each deeper element is created new, because its parent was just emptied, and is
                // then emptied itself.
                writeElement = this.CreateElement(writeElement, "rdf", xmpPath[i].Split(';')[0], addAttributes, true, true);
            }
            // The deepest element built receives the field's value; a null value, as left by a
            // failed length check, gives an empty element.
            writeElement.Value = this.SearchData(_tag).Value ?? string.Empty;
        }
        #endregion
    }
}
