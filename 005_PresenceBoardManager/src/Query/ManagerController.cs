/*
 * Base for the table-level query classes. It keeps a database name and one DBAccess, turns table
 * and database names into bracket-quoted SQL, and runs the text through ExecuteQuery for
 * statements or FillQuery for reads. Each call overwrites the shared DBAccess's SQLQuery and
 * TableName before running, so calls on one instance must not overlap. ExecuteQuery and the
 * helpers built on it return true or throw, since DBAccess.Update never returns false.
 */
using System;
using System.Data;
using PresenceBoardManager.DB;

namespace PresenceBoardManager.Query
{
    public abstract class ManagerController
    {
        private String strDataBaseName = null;
        private String strSort = null;
        private String strOrg = null;

        private DBAccess db = null;

        public ManagerController(String strDbName)
        {
            db = new DBAccess();
            // The connection string is read from the ConnectionString app setting once, when the
            // controller is built.
            db.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
            strDataBaseName = strDbName;
        }

        public String DbName
        {
            set
            {
                strDataBaseName = value;
            }
            get
            {
                return strDataBaseName;
            }
        }

        public String Sort
        {
            set
            {
                strSort = value;
            }
            get
            {
                return strSort;
            }
        }

        public String OrgID
        {
            set
            {
                strOrg = value;
            }
            get
            {
                return strOrg;
            }
        }

        public bool ExecuteQuery(String strSQL)
        {
            db.SQLQuery = strSQL;
            return db.Update();
        }

        public DataTable FillQuery(String strSQL, String strTableName)
        {
            db.SQLQuery = strSQL;
            db.TableName = strTableName;
            // The DataSet indexer looks the table up by the name passed to Fill and returns null
            // if no table has that name.
            return db.GetList().Tables[strTableName];
        }

        public virtual DataTable GetTable(String strTableName)
        {
            String strSQL = "SELECT * FROM " + QuoteName(strDataBaseName) + ".dbo." + QuoteName(strTableName);
            return FillQuery(strSQL, strTableName);
        }

        /// <summary>
        /// Quotes each dot-separated part: it trims the part, strips one pair of existing brackets
        /// and un-doubles ]], then re-brackets it with ] doubled, so already quoted input is not
        /// quoted twice. For example, dbo.[a]]b] gives [dbo].[a]]b]. Empty parts stay empty, so
        /// a..b gives [a]..[b] and null gives an empty string. The split comes first, so a dot
        /// inside brackets still separates parts.
        /// </summary>
        private static String QuoteName(String strName)
        {
            String[] parts = (strName ?? "").Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                String part = parts[i].Trim();
                if (part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                parts[i] = part.Length == 0 ? "" : "[" + part.Replace("]", "]]") + "]";
            }
            return String.Join(".", parts);
        }

        public bool Import(String strNewTableName, String strOldTableName)
        {
            String strSQL = "";
            strSQL = strSQL + " INSERT INTO " + QuoteName(strDataBaseName) + ".dbo." + QuoteName(strNewTableName);
            // The source is always the PresenceBoard database. SELECT * with no column list relies
            // on the new table having the same columns, in the same order, as the old one.
            strSQL = strSQL + " SELECT * FROM PresenceBoard.dbo." + QuoteName(strOldTableName) + ";";

            return ExecuteQuery(strSQL);
        }

        public bool TableRename(String strObjectName, String strNewName)
        {
            // Both names go in as string literals with single quotes doubled, not through
            // QuoteName.
            String strSQL = "EXEC sp_rename '" + (strObjectName ?? "").Replace("'", "''") + "', '" + (strNewName ?? "").Replace("'", "''") + "';";
            return ExecuteQuery(strSQL);
        }

        public bool TableRemove(String strTableName)
        {
            // With no database prefix, the table is resolved in the connection's current database
            // rather than DbName, unless the name itself carries one; TruncateTable below works
            // the same way.
            String strSQL = "DROP TABLE " + QuoteName(strTableName) + ";";
            return ExecuteQuery(strSQL);
        }

        public bool TruncateTable(String strTableName)
        {
            return ExecuteQuery("TRUNCATE TABLE " + QuoteName(strTableName));
        }
    }
}
