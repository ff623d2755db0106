/*
 * Turns an Excel 2002 XML spreadsheet into a DataSet with one DataTable per Worksheet, named by
 * its ss:Name attribute. XMLBalkDataSet walks the reader node by node. The Worksheet, Row, Cell
 * and Data cases share three pieces of state: the current table name, the row counter within the
 * sheet and the current column index. In each sheet the first row supplies the column names, the
 * second is skipped, and later rows become data rows. MaxDataRowValidate decides whether a new
 * DataRow is needed, and MaxDataRowDelete drops a trailing blank row once reading ends.
 */
using System;

using System.Xml;
using System.Data;

namespace PresenceBoardManager
{
    public class XmlExcel2002Reader : XmlTextReader
    {
        #region 定数定義

        private const string ELEMENT_WORKSHEET = "Worksheet";
        private const string ELEMENT_WORKBOOK = "Workbook";
        private const string ELEMENT_ROW = "Row";
        private const string ELEMENT_DATA = "Data";
        private const string ELEMENT_CELL = "Cell";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="url">XMLファイル</param>
        public XmlExcel2002Reader(string url)
            : base(url)
        {
            // With the resolver left null, external references such as DTDs named in the file are
            // not fetched while reading.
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
            string columnName = null;
            // Counts Row elements within the current Worksheet, starting at 1, and is reset when a
            // new sheet begins.
            int intNumberingRow = 0;
            // Zero-based position of the next cell in the current row; a Cell's ss:Index attribute
            // overrides it.
            int intIndex = 0;

            try
            {
                while (Read())
                {
                    if (NodeType == XmlNodeType.Element)
                    {
                        switch (this.Name)
                        {
                            case ELEMENT_WORKBOOK:
                                break;

                            case ELEMENT_WORKSHEET:
                                tableName = this.GetAttribute("ss:Name");
                                // A repeated sheet name makes Tables.Add throw, and the catch
                                // below rewraps that error.
                                dsBalk.Tables.Add(tableName);
                                intNumberingRow = 0;
                                break;

                            case ELEMENT_ROW:
                                intNumberingRow++;
                                // Skip discards row 2 of every sheet together with its cells, so
                                // data starts at row 3.
                                if (intNumberingRow == 2)
                                {
                                    this.Skip();
                                }
                                else if (intNumberingRow > 2)
                                {
                                    // A new DataRow is added only when the table is empty or its
                                    // last row holds a value; if the previous row came out all
                                    // blank, the next row's cells write into that same DataRow.
                                    // Example: row 3 empty and row 4 filled end up as one DataRow.
                                    if (MaxDataRowValidate(dsBalk.Tables[tableName]))
                                    {
                                        dr = dsBalk.Tables[tableName].NewRow();
                                        dsBalk.Tables[tableName].Rows.Add(dr);
                                    }
                                }
                                // Reset for each row so that cells without ss:Index start at
                                // column 0.
                                intIndex = 0;
                                break;

                            case ELEMENT_CELL:
                                if (this.HasAttributes)
                                {
                                    if (this.GetAttribute("ss:Index") != null)
                                    {
                                        // ss:Index is 1-based and lets Excel omit empty cells;
                                        // ss:Index="4" gives intIndex 3, so the value lands in the
                                        // fourth column.
                                        intIndex = int.Parse(this.GetAttribute("ss:Index")) - 1;
                                    }
                                }
                                // Picks the column for the Data that follows and moves on by one.
                                // Example: a cell with no index, then ss:Index="4", then one with
                                // no index fill columns 0, 3 and 4. In row 1 neither branch runs.
                                if ((intNumberingRow > 2) && ((dsBalk.Tables[tableName].Columns.Count > intIndex)))
                                {
                                    columnName = dsBalk.Tables[tableName].Columns[intIndex].ColumnName;
                                    intIndex += 1;
                                }
                                else if (intNumberingRow > 2)
                                {
                                    // Cells past the header width are skipped along with their
                                    // Data, so they cannot write into the column left over from
                                    // the previous cell.
                                    if (dsBalk.Tables[tableName].Columns.Count <= intIndex)
                                    {
                                        this.Skip();
                                    }
                                }
                                break;

                            case ELEMENT_DATA:
                                if (intNumberingRow == 1)
                                {
                                    // Header cells become columns in the order they appear; a
                                    // repeated header text makes Columns.Add throw.
                                    dsBalk.Tables[tableName].Columns.Add(this.ReadInnerXml().ToString());
                                }
                                else
                                {
                                    // Data always goes to the last row, which is the one the Row
                                    // case added or reused.
                                    int row = dsBalk.Tables[tableName].Rows.Count - 1;
                                    string value = this.ReadInnerXml().ToString();

                                    // ReadInnerXml returns markup, so entities are undone by hand;
                                    // &amp; last means "&amp;lt;" becomes "&lt;", not "<".
                                    value = value.Replace("&lt;", "<");
                                    value = value.Replace("&gt;", ">");
                                    value = value.Replace("&quot;", "\"");
                                    value = value.Replace("&amp;", "&");

                                    dsBalk.Tables[tableName].Rows[row][columnName] = value;
                                }
                                break;
                        }
                    }
                }
                Close();
            }
            catch (Exception err)
            {
                Close();
                // Only the message of the caught exception is carried over, with a hint to check
                // the file format.
                throw new Exception(err.Message + "\nBalkフォーマット(Excel2002).xlsから作成したXMLを指定しているかご確認ください。");
            }
            // A sheet that ends on a blank row has that row removed before the DataSet is
            // returned.
            return MaxDataRowDelete(dsBalk);
        }

        /// <summary>
        /// 年月の最終行のデータが空白(どのセルにも値が存在しない)の場合は、削除する。
        /// </summary>
        /// <param name="dsBalk">DataSet</param>
        /// <returns></returns>
        private DataSet MaxDataRowDelete(DataSet dsBalk)
        {
            foreach (DataTable dtBalk in dsBalk.Tables)
            {
                if (MaxDataRowValidate(dtBalk) == false)
                {
                    // Calling Delete on a row added in this session removes it from the table
                    // outright.
                    dtBalk.Rows[dtBalk.Rows.Count - 1].Delete();
                }
            }
            return dsBalk;
        }

        /// <summary>
        /// 年月の最終行のデータに値が存在するかを検証する。
        /// </summary>
        /// <param name="table">DataTable</param>
        /// <returns>TRUE:データが存在する、FALSE:存在しない</returns>
        private bool MaxDataRowValidate(DataTable table)
        {
            string strValue;

            // An empty table counts as holding data, so the first row gets added and
            // MaxDataRowDelete never indexes row -1.
            if (table.Rows.Count == 0)
            {
                return true;
            }
            foreach (DataColumn dc in table.Columns)
            {
                // DBNull and empty text both give length 0, so a row is blank only when every
                // column is unset or empty.
                strValue = table.Rows[table.Rows.Count - 1][dc.ColumnName].ToString();
                if (strValue.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
