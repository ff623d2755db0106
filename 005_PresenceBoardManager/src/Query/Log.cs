/*
 * Mails the contents of the change-log tables and then empties them. PBSendMail gathers the four
 * PBLOG* detail tables and PBLOGList into one DataSet through GetLogList and hands it to
 * View.Mail. Only after SendDeliminated returns does it truncate the same five tables. The
 * GetTable override orders rows and, for detail tables, adds CommandType from PBLOGList.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class Log : ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public Log( string strDbName ) : base(strDbName)
		{

		}

		#endregion

		#region メソッド

		/// <summary>
		/// Returns true once every call completes. An exception from mailing or truncation
		/// propagates instead, since nothing here catches it.
		/// </summary>
		public Boolean PBSendMail()
		{
			// mail送信
			PresenceBoardManager.View.Mail objMail = new PresenceBoardManager.View.Mail( this.GetLogList() );
			// Sending comes before the truncates, so the mail is built from the log rows before
			// they are removed.
			objMail.SendDeliminated();

			// 送信済みのログを削除
			Admin objAdmin = new Admin( this.DbName );
			objAdmin.TruncateTable(  "PBLOGAdmins" );

			Employee objEmp = new Employee(this.DbName);
			objEmp.TruncateTable(  "PBLOGEmployees" );

			Title objTitle = new Title(this.DbName);
			objTitle.TruncateTable(  "PBLOGTitles" );

			Organization objOrg = new Organization(this.DbName);
			objOrg.TruncateTable(  "PBLOGOrganizations" );

			this.TruncateTable(  "PBLOGList" );

			return true;
		}

		private DataSet GetLogList()
		{
			// Each table is added as a Copy because a DataTable can belong to only one DataSet at
			// a time. The copy has the same rows without that tie.
			DataSet dataset = new DataSet();
			
			Admin objAdmin = new Admin( this.DbName );
			DataTable dataTable = objAdmin.GetTable("PBLOGAdmins");
			dataset.Tables.Add( dataTable.Copy() );

			Employee objEmp = new Employee(this.DbName);
			dataTable = objEmp.GetTable("PBLOGEmployees");
			dataset.Tables.Add( dataTable.Copy() );

			Title objTitle = new Title(this.DbName);
			dataTable = objTitle.GetTable("PBLOGTitles");
			dataset.Tables.Add( dataTable.Copy() );

			Organization objOrg = new Organization(this.DbName);
			dataTable = objOrg.GetTable("PBLOGOrganizations");
			dataset.Tables.Add( dataTable.Copy() );

			dataTable = this.GetTable("PBLOGList");
			dataset.Tables.Add( dataTable.Copy() );

			return dataset;
		}

		// クエリー実行して,DataTableを返す
		public override DataTable GetTable( string strTableName )
		{
			string strQuery = "";
			// For a PBLOG* detail table, the LEFT OUTER JOIN on LogID adds CommandType from
			// PBLOGList. Detail rows with no list entry stay, with CommandType NULL. PBLOGList
			// itself is read directly, and both queries sort by TableName, CommandType and
			// TimeStamp.
			if( strTableName != "PBLOGList" )
			{
				strQuery += "SELECT PBLOGList.CommandType, " + strTableName + ".* FROM ";
				strQuery = strQuery + this.DbName + ".dbo." + strTableName;
				strQuery = strQuery + " LEFT OUTER JOIN PBLOGList ON ";
				strQuery = strQuery + strTableName + ".LogID = PBLOGList.LogID ORDER BY PBLOGList.TableName, ";
				strQuery += "PBLOGList.CommandType, PBLOGList.TimeStamp";
			}
			else
			{
				strQuery = strQuery + "SELECT * FROM " + this.DbName + ".dbo." + strTableName;
				strQuery += " ORDER BY TableName, CommandType, TimeStamp";
			}
			return this.FillQuery(strQuery, strTableName);
		} 

		#endregion
	}
}
