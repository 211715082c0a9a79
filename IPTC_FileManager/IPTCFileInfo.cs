/*
 * Loads and saves a fixed set of IPTC text fields as a comma-separated text file in which each
 * record holds a file tag, a record number, a dataset number and a value, plus an optional comment
 * line that starts with "#". FileRead parses the file with TextFieldParser and matches each record
 * to an entry in IPTCConst's IPTC_FILE_DATA_MAP by its first three fields. SetReadData and
 * SetReadValue then normalize and length-check the value, storing a status per field in each
 * IPTCFileData's ReadError, while FileRead returns one overall status for the file. FileWrite
 * emits the fields in a fixed order through GetWriteValue, quoting values where needed, and then
 * rewrites the file so that every line break is "\n". SearchData maps a tag enum to its field
 * object and is shared by the read path and by outside callers.
 */
using IPTC_Common;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace IPTC_FileManager
{
    /// <summary>
    /// Holds one IPTCFileData per field as instance state that FileRead fills and FileWrite emits.
    /// FileRead never calls InitData, so reading a second file into the same instance keeps earlier
    /// values: a stored comment, for example, is not replaced. Use a new instance for each fresh
    /// read.
    /// </summary>
    public class IPTCFileInfo
    {
        #region parm-----------------------------------------

        /// <summary>IPTCプロファイルID情報（0）</summary>
        private IPTCFileData m_Profile;
        /// <summary>IPTCプロファイルコメント（１）</summary>
        private IPTCFileData m_ProfileComment;
        /// <summary>caption（2）</summary>
        private IPTCFileData m_Caption;
        /// <summary>イベントID（3）</summary>
        private IPTCFileData m_EventID;
        /// <summary>headline（4）</summary>
        private IPTCFileData m_Headline;
        /// <summary>object name（5）</summary>
        private IPTCFileData m_ObjectName;
        /// <summary>city（6）</summary>
        private IPTCFileData m_City;
        /// <summary>state（7）</summary>
        private IPTCFileData m_State;
        /// <summary>country（8）</summary>
        private IPTCFileData m_Country;
        /// <summary>category（9）</summary>
        private IPTCFileData m_Category;
        /// <summary>supp category（10）</summary>
        private IPTCFileData m_SuppCat;
        /// <summary>byline（11）</summary>
        private IPTCFileData m_Byline;
        /// <summary>byline title（12）</summary>
        private IPTCFileData m_BylineTitle;
        /// <summary>writer／editor（13）</summary>
        private IPTCFileData m_WriterEditor;
        /// <summary>credit（14）</summary>
        private IPTCFileData m_Credit;
        /// <summary>source（15）</summary>
        private IPTCFileData m_Source;
        /// <summary>IPTCバージョン情報（16）</summary>
        private IPTCFileData m_Version;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IPTCFileInfo()
        {
            // Every field must exist before FileRead, FileWrite or SearchData run, because those
            // methods dereference the fields without null checks.
            InitData();
        }

        /// <summary>
        /// データ領域の初期化
        /// </summary>
        private void InitData()
        {
            // IPTCプロファイルIDの最大取得バイト数は、「プロファイル情報:xxxxx」の18バイト
            m_Profile = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_PROFILE, IPTCConst.IPTC_INTPUT_MIN_LENGTH_PROFILE, true);
            // The comment field takes the default length bounds. It is filled only from "#" lines
            // through SetReadDataComment, never through the map lookup in SetReadData.
            m_ProfileComment = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            // A file with no "#" line therefore leaves this field reporting success, even though
            // no value was read.
            m_ProfileComment.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS; // コメント行は、読み取りエラー扱いではありません
            m_Caption = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION, IPTCConst.IPTC_INTPUT_MAX_LENGTH_CAPTION, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_EventID = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID, IPTCConst.IPTC_INTPUT_MAX_LENGTH_EVENTID, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Headline = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_ObjectName = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_City = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_State = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Country = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Category = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY, IPTCConst.IPTC_INTPUT_MAX_LENGTH_CATEGORY, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, true);
            m_SuppCat = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Byline = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_BylineTitle = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_WriterEditor = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Credit = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            m_Source = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);
            // SearchData has no case for E_IPTC_FILE_TAG_VERSION, so this field is never found or
            // overwritten by FileRead. FileWrite always emits the constant set below.
            m_Version = new IPTCFileData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_VERSION, IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, false);

            // IPTCバージョンは固定値（01.00）
            m_Version.Value = IPTCConst.IPTC_INTPUT_VERSION;
        }

        /// <summary>
        /// IPTCファイルを読み込む
        /// </summary>
        /// <param name="pFilePath">読込ファイルパス</param>
        /// <returns>IPTC解析結果パラメータ</returns>
        public IPTCConst.IPTC_FILE_READ_STATUS FileRead(string pFilePath)
        {
            // IPTCファイル読み込みのステータスを、初期化する。
            IPTCConst.IPTC_FILE_READ_STATUS nResult = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;

            // Any exception inside this block, including a missing file reported by
            // File.ReadAllLines or an exception thrown from SetReadData, ends the read with
            // E_IPTC_FILE_READ_ERROR.
            try
            {
                // ファイルタグと読込が完了したか否かのディクショナリを作成する
                IDictionary<string, bool> dicCmpFileRead = new Dictionary<string, bool>();

                foreach (int nKey in IPTCConst.GetInstance().IPTC_FILE_DATA_MAP.Keys)
                {
                    // Each map entry is laid out as [0] file tag, [1] record number and [2]
                    // dataset number. These are the same three strings that SetReadData compares
                    // against a parsed line.
                    List<string> outputList = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP[nKey];
                    // Only file tags of 100 or more are tracked, so a missing line with a lower
                    // tag is never reported as E_IPTC_FILE_READ_ERROR_NOT_VALUE.
                    if (!string.IsNullOrEmpty(outputList[0]) && Convert.ToInt32(outputList[0]) >= 100)
                    {    // ファイルタグ（100以上）が、存在していたら、リストに追加する。
                        // Add throws if two map entries share a file tag of 100 or more. The catch
                        // below turns that, or a non-numeric tag in Convert.ToInt32, into
                        // E_IPTC_FILE_READ_ERROR.
                        dicCmpFileRead.Add(outputList[0], false);
                    }
                }

                // 読込ファイルが空のとき
                if (File.ReadAllLines(pFilePath).Length == 0)
                {
                    // An empty file is rejected before any field is touched. The file is therefore
                    // read twice: once here to count its lines and once by the parser below.
                    return IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR;
                }

                // The parser owns the file handle only inside this using block. It reads as UTF-8
                // to match the encoding that FileWrite produces.
                using (TextFieldParser parser = new TextFieldParser(pFilePath, Encoding.UTF8))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    // With quoted fields enabled, a value that GetWriteValue wrapped in quotes
                    // because it holds commas or line breaks comes back as a single field, even
                    // when it spans several physical lines.
                    parser.HasFieldsEnclosedInQuotes = true; // ダブルクオートで括られた文字は、
                    parser.TrimWhiteSpace = false;           //「" "」の前後の空白文字は維持する
                    // Each iteration consumes one logical record, which may cover more than one
                    // physical line when a quoted value contains line breaks.
                    while (!parser.EndOfData)
                    {
                        // コンマ区切りで行を読み込む
                        string[] aryValueRead = parser.ReadFields();

                        //1行ごとの読込エラー処理
                        if (aryValueRead != null && aryValueRead.Count() >= 1 && aryValueRead[0].StartsWith("#"))
                        {
                            // コメント行のとき、文字列を結合する
                            string strRowText = aryValueRead[0];

                            // The parser splits an unquoted comment at its commas. For example,
                            // "#a,b" arrives as the fields "#a" and "b", and joining them with ","
                            // restores "#a,b".
                            if (aryValueRead.Count() > 1)
                            {    // コメント文に","が含まれているとき
                                strRowText = string.Join(",", aryValueRead);
                            }
                            // SetReadDataComment always returns success, so a comment line can
                            // never stop the loop. A comment that is too long is recorded only on
                            // the comment field.
                            nResult = SetReadDataComment(strRowText);
                        }
                        else
                        {   // コメント行以外のとき
                            // The second argument is ignored by SetReadData. The whole parsed
                            // record goes in as a list, so its field count can drive the format
                            // check there.
                            nResult = SetReadData(aryValueRead.ToList<string>(), IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_NONE);
                        }

                        // エラー時には、中断する
                        if (nResult != IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS)
                        {
                            // Reading stops at the first rejected line. Later lines are not read,
                            // and the E_IPTC_FILE_READ_ERROR_NOT_VALUE pass below is skipped.
                            break;
                        }
                        // The tag is marked as present even when its value failed a check, so a
                        // E_IPTC_FILE_READ_ERROR_FORMAT or E_IPTC_FILE_READ_ERROR_LENGTH status is
                        // not replaced by E_IPTC_FILE_READ_ERROR_NOT_VALUE later.
                        // Comment lines and untracked tags are added here as new keys set to true,
                        // which the final pass skips.
                        dicCmpFileRead[aryValueRead[0]] = true; // ファイルタグ存在するしたことを記録する。
                    }
                }

                // ファイル読込が正常終了した場合に、未読込タグに読込エラー情報を設定する
                if (nResult == IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS)
                {
                    // This pass runs only when every line was accepted. Keys still marked false
                    // are tracked file tags for which no line was seen.
                    foreach (string value in dicCmpFileRead.Keys)
                    {
                        // Keys that were added during the loop for comments or untracked tags are
                        // true, so they are skipped here.
                        if (!dicCmpFileRead[value])
                        {
                            // 読み込んでいないファイルタグの読込エラー情報に、「タグ不足（2）」を設定する。
                            foreach (int nKey in IPTCConst.GetInstance().IPTC_FILE_DATA_MAP.Keys)
                            {
                                List<string> outputList = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP[nKey];
                                if (value.Equals(outputList[0]))
                                {    // 該当するファイルタグの領域に、読込エラー情報を設定する。
                                    // Every map entry that shares the missing file tag is marked,
                                    // so one absent tag can flag several fields at once.
                                    SearchData((IPTCConst.IPTC_FILE_TAG)nKey).ReadError =
                                                                                IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_VALUE;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // 予期しないエラー
                nResult = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR;
            }

            // SUCCESS here means only that no line was rejected as a whole. Individual fields may
            // still carry FORMAT, LENGTH or NOT_VALUE in ReadError, so callers must check each
            // field through SearchData.
            return nResult;
        }

        /// <summary>
        /// コメント行のデータを設定する。
        /// </summary>
        /// <param name="_data">設定データ</param>
        /// <returns>設定時にエラーがあったとき</returns>
        private IPTCConst.IPTC_FILE_READ_STATUS SetReadDataComment(string _data)
        {
            // コメント行の内容を引き渡す。
            IPTCFileData iptcData = SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT);
            // Only the first comment line is stored while Value is null. Later "#" lines leave the
            // stored comment as it is.
            if (iptcData.Value == null)
            {    // コメント行は、複数存在しても、最初の１つだけ解析対象
                // The raw line still starts with "#" at this point. SetReadValue strips that first
                // character.
                iptcData.Value = _data;
                iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;

                // 値の整形
                SetReadValue(iptcData);
            }

            // 最大長チェック
            if (iptcData.GetValueBytes() > iptcData.ValueMaxBytes)
            {    // 最大長を上回った場合
                // Clearing Value here means a later "#" line passes the null check above and is
                // stored in place of this one.
                iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH;
                iptcData.Value = null;
            }

            // The status is always success, whatever happened above. Errors are kept only in the
            // comment field's ReadError.
            return IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
        }

        /// <summary>
        /// コメント行以外のデータを設定する。
        /// </summary>
        /// <param name="_dataList">1行単位の設定データ</param>
        /// <param name="_tag">未使用</param>
        /// <returns>設定時にエラーがあったとき</returns>
        private IPTCConst.IPTC_FILE_READ_STATUS SetReadData(List<string> _dataList,
            IPTCConst.IPTC_FILE_TAG _tag = IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_NONE)
        {
            // IPTCファイル読み込みのステータスを、初期化する。
            IPTCConst.IPTC_FILE_READ_STATUS nResult = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
            // The value stays null when no map entry matches the line's first three fields, which
            // sends the line to the tag-range check below.
            IPTCFileData iptcData = null;

            // 引数情報
            // _dataList(0):ファイルタグ
            // _dataList(1):RecordNumber
            // _dataList(2):DataSetNumber
            // _dataList(3):値
            if (_dataList != null && _dataList.Count >= 3)
            {
                // Matching uses exact string equality on all three fields, so "02" does not match
                // a map entry of "2", and a difference in the record or dataset number makes the
                // line unmatched.
                foreach (int nKey in IPTCConst.GetInstance().IPTC_FILE_DATA_MAP.Keys)
                {
                    List<string> outputList = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP[nKey];
                    if (outputList[0].Equals(_dataList[0]) &&
                        outputList[1].Equals(_dataList[1]) &&
                        outputList[2].Equals(_dataList[2]))
                    {
                        // SearchData returns null for tags without a case, such as the version
                        // tag. A line matching such an entry is then handled like an unmatched tag
                        // below.
                        iptcData = SearchData((IPTCConst.IPTC_FILE_TAG)nKey);
                        break;
                    }
                }

                if (iptcData == null)
                {    // 読み込んだファイルタグに、該当する領域情報がないとき
                    int nFileTag = Convert.ToInt32(_dataList[0]);
                    // Unmatched tags of 1 or less, 100–102, 200–209 and 300–301 are ignored
                    // without error. Any other unmatched tag, such as 150 or 302, rejects the
                    // file. A non-numeric tag throws here, and FileRead then reports
                    // E_IPTC_FILE_READ_ERROR.
                    if (nFileTag > 301 || (nFileTag >= 2 && nFileTag <= 99) ||
                        (nFileTag >= 103 && nFileTag <= 199) || (nFileTag >= 210 && nFileTag <= 299))
                    {
                        // 存在しない領域に値を持つファイルタグのとき
                        nResult = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR;
                    }
                }
                else
                {    // 該当する領域が、存在するとき
                     // 読み込んだ値を設定する。
                    iptcData.Value = _dataList.Count > 3 ? _dataList[3] : string.Empty;

                    // 値の整形
                    SetReadValue(iptcData);

                    // 最小長チェック
                    if (iptcData.GetValueBytes() < iptcData.ValueMinBytes)
                    {    // 最小長に満たない場合
                        // This is checked before the comma test. A blank value for a field with a
                        // minimum of 1 (Profile, Category) reports
                        // E_IPTC_FILE_READ_ERROR_NOT_VALUE, the same status as a missing line,
                        // even if extra fields follow. Fields with a minimum of 0 never fail here.
                        iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_VALUE; // タグが存在し、値が空の「空行」
                        // The field keeps no partial value after a failed check. Here, and in the
                        // two branches below, nResult stays SUCCESS, so the error is stored only
                        // on the field and reading continues.
                        iptcData.Value = null;
                    }
                    else if (_dataList.Count > 4)
                    {    // データにカンマが含まれていたとき
                        // A record is tag, record, dataset and value, which is four fields. A line
                        // like "T,R,D,a,b" yields five because the value "a,b" was not quoted, and
                        // that is rejected as a format error.
                        iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_FORMAT;
                        iptcData.Value = null;
                    }
                    else if (iptcData.GetValueBytes() > iptcData.ValueMaxBytes)
                    {    // 最大長を上回った場合
                        // The byte length is measured after SetReadValue has run, so every line
                        // break counts as "\r\n" when it is compared with the maximum.
                        iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH;
                        iptcData.Value = null;
                    }
                    else
                    {    // 最小長を満たしていた場合
                        // A line for the same tag that appears again later overwrites both this
                        // value and this status.
                        iptcData.ReadError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS;
                    }
                }
            }
            else
            {
                // A null record, or one with fewer than three fields, cannot be matched. Returning
                // ERROR makes FileRead stop at this line.
                nResult = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR;
            }
            // Only a short record or a disallowed unmatched tag returns something other than
            // SUCCESS. Field-level problems are reported through ReadError.
            return nResult;
        }

        /// <summary>
        /// IPTCデータ領域
        /// </summary>
        /// <param name="_tag">検索するデータ</param>
        /// <returns>IPTCデータ領域</returns>
        public IPTCFileData SearchData(IPTCConst.IPTC_FILE_TAG _tag)
        {
            // This stays null for any tag without a case below, including E_IPTC_FILE_TAG_VERSION
            // and E_IPTC_FILE_TAG_NONE. Callers that dereference the result need a tag that is
            // handled here.
            IPTCFileData iptcData = null;
            switch (_tag)
            {
                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE:
                    iptcData = m_Profile;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT:
                    iptcData = m_ProfileComment;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION:
                    iptcData = m_Caption;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID:
                    iptcData = m_EventID;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE:
                    iptcData = m_Headline;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_OBJECTNAME:
                    iptcData = m_ObjectName;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY:
                    iptcData = m_City;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_STATE:
                    iptcData = m_State;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_COUNTRY:
                    iptcData = m_Country;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY:
                    iptcData = m_Category;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SUPPCAT:
                    iptcData = m_SuppCat;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINE:
                    iptcData = m_Byline;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_BYLINETITLE:
                    iptcData = m_BylineTitle;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_WRITEREDITOR:
                    iptcData = m_WriterEditor;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CREDIT:
                    iptcData = m_Credit;
                    break;

                case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE:
                    iptcData = m_Source;
                    break;
            }
            return iptcData;
        }

        /// <summary>
        /// データ領域に読み込んだ値を格納する
        /// </summary>
        /// <param name="_data">領域情報</param>
        private void SetReadValue(IPTCFileData _data)
        {
            // The comment path only drops its first character. That character is the "#" that
            // FileRead required before calling SetReadDataComment.
            if (_data.Tag == IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT)
            { // コメント行の値整形処理
                // The value is left alone when its byte count is zero, so Substring is never
                // called on an empty value.
                if (_data.GetValueBytes() > 0)
                { // 値はnull（値あり）」の場合
                    // ファイルタグ読込で取得した”#”を削除する
                    _data.Value = _data.Value.Substring(1);
                }
            }
            else
            { // コメント行以外の値整形処理
              // 値が「null」でないとき
                if (_data.GetValueBytes() > 0)
                {
                    // 読込ファイルにエスケープされた「"」は「""」を「"」に置換える
                    _data.Value = _data.Value.Replace("\"\"", "\"");

                    //「\r」および「\r\n」は「\n」に置換える
                    _data.Value = _data.Value.Replace("\r\n", "\n");
                    // "\r\n" is collapsed before lone "\r" is replaced. In the other order "\r\n"
                    // would become "\n\n" and then "\r\n\r\n", doubling the line break. For
                    // example, "a\rb\r\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
                    _data.Value = _data.Value.Replace("\r", "\n");

                    // 「\n」は「\r\n」に変換する
                    _data.Value = _data.Value.Replace("\n", "\r\n");
                }
            }
        }

        /// <summary>
        /// IPTCファイルを書き込む
        /// </summary>
        /// <param name="_filePath">書込ファイルパス</param>
        /// <returns>IPTCファイル書き込み結果</returns>
        public IPTCConst.IPTC_FILE_WRITE_STATUS FileWrite(string _filePath)
        {
            // Any exception in this block, whether from the writer, from the map lookup in
            // GetWriteValue or from the rewrite step, turns into E_IPTC_FILE_WRITE_ERROR.
            try
            {
                // UTF-8で書き込まないと、日本語が文字化けする
                StreamWriter iptcWriter = new StreamWriter(_filePath, false, Encoding.UTF8);

                // コメント行の書込
                iptcWriter.Write(GetWriteValue(m_ProfileComment));
                // プロファイルID情報の書込
                iptcWriter.Write(GetWriteValue(m_Profile));
                // IPTCバージョンの書込
                iptcWriter.Write(GetWriteValue(m_Version));
                // byline（撮影者または文章作成者の実名または通称）の書込
                iptcWriter.Write(GetWriteValue(m_Byline));
                // caption（撮影状況の説明）の書込
                iptcWriter.Write(GetWriteValue(m_Caption));
                // object name（画像ファイルの名前）の書込
                iptcWriter.Write(GetWriteValue(m_ObjectName));
                // byline title（撮影者または文章作成者の肩書）の書込
                iptcWriter.Write(GetWriteValue(m_BylineTitle));
                // writer／editor（ヘッダにキャプションを記載した場合の作成者）の書込
                iptcWriter.Write(GetWriteValue(m_WriterEditor));
                // category（画像の分類）の書込
                iptcWriter.Write(GetWriteValue(m_Category));
                // city（撮影地の都市名）の書込
                iptcWriter.Write(GetWriteValue(m_City));
                // country（撮影地の国名）の書込
                iptcWriter.Write(GetWriteValue(m_Country));
                // credit（画像の提供元）の書込
                iptcWriter.Write(GetWriteValue(m_Credit));
                // headline（内容要約文）の書込
                iptcWriter.Write(GetWriteValue(m_Headline));
                // source（クレジット行の発行元・通信社名）の書込
                iptcWriter.Write(GetWriteValue(m_Source));
                // state（撮影地の州または道府県名）の書込
                iptcWriter.Write(GetWriteValue(m_State));
                // supp category（画像の補助分類）の書込
                iptcWriter.Write(GetWriteValue(m_SuppCat));
                // イベントID（撮影機材への自動設定日時）の書込
                iptcWriter.Write(GetWriteValue(m_EventID));
                // Close flushes the writer and releases the file so that File.ReadAllText can read
                // the complete content back in the next step.
                iptcWriter.Close();

                // IPTCファイルの改行コードが「\r\n」で出力されるが、「\n」とするため、読み込み。
                string strRead = File.ReadAllText(_filePath, Encoding.UTF8);
                // 改行コードを「\n」に変換する
                strRead = strRead.Replace("\r\n", "\n");
                // After this step the file holds only "\n" line breaks, including those inside
                // quoted values. For example, a stored "a\r\nb" is written as "\"a\nb\"", and
                // SetReadValue turns it back into "a\r\nb" on the next read.
                strRead = strRead.Replace("\r", "\n");
                // 変換後の改行コードで、ファイル上書きする。
                File.WriteAllText(_filePath, strRead, Encoding.UTF8);
            }
            catch
            {
                // Any failure, including in the rewrite step, returns E_IPTC_FILE_WRITE_ERROR.
                return IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_ERROR;
            }

            // Success is returned only after both the write pass and the line-break rewrite have
            // finished.
            return IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS;
        }

        /// <summary>
        /// ファイルに出力すするをデータを取得する
        /// </summary>
        /// <param name="_data">ファイルに出力するデータ情報</param>
        /// <returns>ファイルに出力するデータ</returns>
        private string GetWriteValue(IPTCFileData _data)
        {
            // The result is one record without its line break. The "\n" is appended at the end of
            // this method.
            string strOutputValue = "";
            if (_data.Tag == IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT)
            {    // コメント行
                // The comment value is written without quoting or escaping. Any commas it contains
                // are rejoined with "," when FileRead splits the line again.
                strOutputValue = string.Format(IPTCConst.IPTC_FILE_WRITE_FORMAT_COMMENT, _data.Value);
            }
            else
            {    // コメント行以外の出力行の場合
                // The map is indexed by the enum value of the tag. A tag with no map entry throws,
                // and FileWrite reports that as a write error.
                List<string> outputList = IPTCConst.GetInstance().IPTC_FILE_DATA_MAP[(int)_data.Tag];
                string strValue = "";
                // A value with no bytes is written as an empty fourth field. On reading,
                // SetReadData turns that into an empty string before the minimum-length check.
                if (_data.GetValueBytes() > 0)
                {
                    bool bEscape = false;

                    // 値が「null」ないとき

                    // 「"」をエスケープする
                    string strValueBase = _data.Value;
                    // The escaping is done on a copy, so the field's own Value is left unchanged.
                    strValue = _data.Value.Replace("\"", "\"\"");
                    // A changed string means the value held at least one quote. Such a value must
                    // then be enclosed in quotes so that the doubled quotes are read back as part
                    // of the value.
                    if (strValue != strValueBase)
                    {
                        bEscape = true;
                    }

                    // 値にコンマまたは改行が含まれているとき
                    if ((strValue.Contains(",") || strValue.Contains(Environment.NewLine) ||
                                 strValue.Contains("\r") || strValue.Contains("\n")) || bEscape)
                    {
                        // 値を「"」で括る
                        strValue = strValue.Insert(0, "\"");
                        // For example, a value of He said "hi" becomes "He said ""hi""". A value
                        // of a,b becomes "a,b", so the parser on the next read returns it as one
                        // field.
                        strValue = strValue.Insert(strValue.Length, "\"");
                    }
                }

                // The format constant places the three key fields from the map entry in front of
                // the value, in the same order that SetReadData matches them.
                strOutputValue = string.Format(IPTCConst.IPTC_FILE_WRITE_FORMAT,
                                                        outputList[0],
                                                        outputList[1],
                                                        outputList[2],
                                                        strValue);
            }

            // 改行コードを付加する。
            return strOutputValue + "\n";
        }
    }
}
