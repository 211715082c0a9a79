/*
 * Holds one metadata field's text along with its allowed byte range and how reading it turned out.
 * The range and the ASCII flag are fixed when the object is built; Value, Tag and ReadError are
 * set later by the reader, which measures Value with GetValueBytes against ValueMinBytes and
 * ValueMaxBytes.
 */
using System;
using System.Text;
using IPTC_Common;

namespace IPTC_FileManager
{
    public class IPTCFileData
    {
        private int m_valueMin;
        private string m_value;
        private bool m_isOnlyAscii;
        private int m_valueMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT;
        private IPTCConst.IPTC_FILE_TAG m_tag = IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_NONE;
        /// <summary>
        /// ReadError starts at E_IPTC_FILE_READ_NONE, and the reader stores a value only into a
        /// field whose status is still NONE.
        /// </summary>
        private IPTCConst.IPTC_FILE_READ_STATUS m_readError = IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_NONE;

        /// <summary>
        /// 最大バイト数
        /// </summary>
        public int ValueMaxBytes { get { return m_valueMax; } }

        /// <summary>
        /// 最小バイト数
        /// </summary>
        public int ValueMinBytes { get { return m_valueMin; } }

        /// <summary>
        /// 値
        /// </summary>
        public string Value { get { return m_value; } set { m_value = value; } }

        /// <summary>
        /// プロパティ
        /// </summary>
        public IPTCConst.IPTC_FILE_TAG Tag { get { return m_tag; } set { m_tag = value; } }

        /// <summary>
        /// 読込み時エラー情報
        /// </summary>
        public IPTCConst.IPTC_FILE_READ_STATUS ReadError { get { return m_readError; } set { m_readError = value; } }
        public IPTCFileData(IPTCConst.IPTC_FILE_TAG _tag, int _maxLength = IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT, int _minLength = IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT, bool _isAsciiOnly = false)
        {
            m_tag = _tag;
            m_valueMax = _maxLength;
            m_valueMin = _minLength;
            m_isOnlyAscii = _isAsciiOnly;
        }

        /// <summary>
        /// 値 バイト数取得
        /// </summary>
        public int GetValueBytes()
        {
            int retVal = 0;
            // A null or empty value counts as 0 bytes, so any minimum above 0 rejects it.
            if (m_value != null && string.Empty != m_value)
            {
                Encoding utf8 = Encoding.GetEncoding("UTF-8");
                string tmp = m_value;
                // 改行置換
                tmp = tmp.Replace("\r\n", "\n");
                // Each line break counts as one byte because CRLF was folded to LF: "ab\r\nc"
                // becomes "ab\nc" and counts 4 bytes, while "日本" counts 6.
                retVal = utf8.GetByteCount(tmp);
            }
            return retVal;
        }
    }
}
