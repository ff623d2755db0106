/*
 * Copies the Admins table into the database named by DbName. TableCopy first runs the CREATE TABLE
 * text from CreateTable, then Import fills it from PresenceBoard.dbo.Admins. The table must
 * therefore not already exist in the target.
 */
using System;

namespace PresenceBoardManager.Query
{
    public class Admin : ManagerController
    {
        public Admin(String strDbName)
            : base(strDbName)
        {
            Sort = "";
        }
        
        public void TableCopy()
        {
            ExecuteQuery(CreateTable());
            Import("Admins", "Admins");
        }

        private String CreateTable()
        {
            String strSQL = "";
            // Doubling ] keeps a database name containing ] inside its brackets, so a]b becomes
            // [a]]b].
            strSQL = strSQL + "CREATE TABLE [" + (DbName ?? "").Replace("]", "]]") + "].[dbo].[Admins] (";
            strSQL = strSQL + "[EmployeeID] [varchar] (15) COLLATE Japanese_CI_AS NOT NULL ,";
            strSQL = strSQL + "[AdminLevel] [int] NOT NULL ";
            strSQL = strSQL + ") ON [PRIMARY];";

            return strSQL;
        }
    }
}
