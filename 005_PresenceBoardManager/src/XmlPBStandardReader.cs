/*
 * Reads a PresenceBoard XML file into a DataSet. Each TABLE element becomes a DataTable named by
 * its Name attribute, and each ROW element adds a DataRow. Any other element is a field: its name
 * is the column and its inner XML, with entities undone, is the value. The loop keeps the current
 * table name as shared state and uses isNextRead to process the node where ReadInnerXml stops. The
 * reader is closed whether reading succeeds or fails, and failures are rethrown with a format
 * hint.
 */
using System;

using System.Xml;
using System.Data;

namespace PresenceBoardManager
{
    public class XmlPBStandardReader : XmlTextReader
    {
        #region 定数定義
        private const string PRESENCEBOARD = "PresenceBoard";
        private const string XmlTable = "TABLE";
        private const string XmlTableRow = "ROW";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="url">XMLファイル</param>
        public XmlPBStandardReader(string url)
            : base(url)
        {
            this.XmlResolver = null;
        }
        #endregion

        #region 勤務表情報の取得
        /// <summary>
        /// Balkフォーマットの情報を取得する。
        /// </summary>
        /// <returns></returns>
        public DataSet XMLBalkDataSet()
        {
            DataSet dsBalk = new DataSet();

            DataRow dr = null;
            string tableName = null;

            try
            {
                // ReadInnerXml already moves to the node after the field, so that node is not read
                // past.
                bool isNextRead = false;
                while (isNextRead || Read())
                {
                    isNextRead = false;
                    if (NodeType == XmlNodeType.Element)
                    {

                        switch (this.Name)
                        {
                            case PRESENCEBOARD:
                                break;
                            case XmlTable:
                                // A TABLE without a Name attribute makes GetAttribute return null
                                // and ToString throw, and the catch rewraps that error.
                                tableName = this.GetAttribute("Name").ToString();
                                dsBalk.Tables.Add(tableName);
                                break;
                            case XmlTableRow:
                                dr = dsBalk.Tables[tableName].NewRow();
                                dsBalk.Tables[tableName].Rows.Add(dr);
                                break;
                            default:
                                string columnName = Name;
                                // Columns grow as new field names appear, so rows written before a
                                // column existed hold DBNull in it.
                                if (dsBalk.Tables[tableName].Columns.Contains(columnName) == false)
                                {
                                    dsBalk.Tables[tableName].Columns.Add(columnName);
                                }
                                // Fields must follow a ROW in their table; otherwise this index is
                                // -1 and the assignment below throws.
                                int row = dsBalk.Tables[tableName].Rows.Count - 1;
                                // Elements nested inside a field come back as markup text, not as
                                // further columns.
                                string value = this.ReadInnerXml().ToString();
                                isNextRead = true;

                                // &amp; is replaced last so escaped entity text is not decoded
                                // twice.
                                value = value.Replace("&lt;", "<");
                                value = value.Replace("&gt;", ">");
                                value = value.Replace("&quot;", "\"");
                                value = value.Replace("&amp;", "&");

                                dsBalk.Tables[tableName].Rows[row][columnName] = value;
                                break;
                        }
                    }
                }
                Close();
            }
            catch (Exception err)
            {
                Close();
                throw new Exception(err.Message + "\nPresenceBoard標準の形式に基づいて作成したXMLファイルを指定しているかご確認ください。"); ;
            }
            return dsBalk;
        }
        #endregion
    }
}
