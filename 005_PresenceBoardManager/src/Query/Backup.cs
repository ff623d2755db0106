/*
 * Builds a fresh backup database named by DbName and fills it by table copies. PBBackUp drops and
 * recreates the database, then runs TableCopy for Admin, Employee, Organization and Title in that
 * order, each constructed with the same DbName. No step catches errors, so a failure stops the
 * sequence and leaves only the tables copied so far.
 */
using System;
using System.Data;

namespace PresenceBoardManager.Query
{
    public class Backup : ManagerController
    {
        public Backup(String strDbName)
            : base(strDbName)
        {
        }

        public void PBBackUp()
        {
            CreateDB();

            Admin admin = new Admin(DbName);
            admin.TableCopy();

            Employee emp = new Employee(DbName);
            emp.TableCopy();

            Organization org = new Organization(DbName);
            org.TableCopy();

            Title title = new Title(DbName);
            title.TableCopy();
        }

        private bool CreateDB()
        {
            String strName = DbName ?? "";
            String strSQL = "";
            // The three statements run as one batch, and the IF guards only the DROP, so CREATE
            // always runs. Quotes are doubled for the N'' literal and ] for the brackets, e.g. a'b
            // becomes N'a''b' and [a'b].
            strSQL = strSQL + "IF EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = N'" + strName.Replace("'", "''") + "')";
            strSQL = strSQL + "DROP DATABASE [" + strName.Replace("]", "]]") + "]";
            strSQL = strSQL + "CREATE DATABASE [" + strName.Replace("]", "]]") + "]";

            return ExecuteQuery(strSQL);
        }

        public DataTable GetDateList(String strTableName)
        {
            String strSQL = "";
            // RIGHT(name, 8) keeps the last eight characters by position, so a row named
            // PBBACKUPxyz yields ACKUPxyz.
            strSQL = "SELECT RIGHT(name, 8) AS DateValue FROM ";
            strSQL = strSQL + "[" + (DbName ?? "").Replace("]", "]]") + "].dbo.[" + (strTableName ?? "").Replace("]", "]]") + "]";
            strSQL = strSQL + " WHERE name LIKE 'PBBACKUP%'";

            return FillQuery(strSQL, strTableName);
        }
    }
}
