using System.Data;

/// <summary>
/// XMP表示用データセット
/// </summary>
public class IPTCXmpDataSet : DataSet
{
    /// <summary>
    /// XMPの値一覧（タグ、値）
    /// </summary>
    public class XMPDataTable : DataTable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMPDataTable() : base("XMPData")
        {
            this.Columns.Add("Tag", typeof(string));
            this.Columns.Add("Value", typeof(string));
        }
    }
}
