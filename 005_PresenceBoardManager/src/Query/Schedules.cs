/*
 * Rebuilds the Schedules table empty. NewTable removes the existing table through the inherited
 * TableRemove and then runs the CREATE TABLE text. This order keeps the create from colliding with
 * a table that already exists.
 */
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class Schedules : ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public Schedules( string strDbName ) : base(strDbName)
		{

		}

		#endregion

		#region メソッド

		public void NewTable()
		{
			this.TableRemove("Schedules");
			this.ExecuteQuery(this.CreateTable());
		}

		#region Queryテキスト生成メソッド

		// Schedulesテーブル作成のクエリ生成
		private string CreateTable()
		{
			string strQuery = "";

			// Unlike the other create queries, this one names [dbo].[Schedules] without a database
			// prefix, so it resolves against the connection's current database.
			strQuery += "CREATE TABLE [dbo].[Schedules] (";
			// IDENTITY (1, 1) numbers rows starting at 1 and stepping by 1.
			strQuery += "\t[ScheduleID] [int] IDENTITY (1, 1) NOT NULL ,";
			strQuery += "\t[EmployeeID] [varchar] (15) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Condition] [varchar] (20) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[ReturnTime] [char] (5) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Memo] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[TimeStamp] [datetime] NOT NULL ";
			strQuery += ") ON [PRIMARY]";

			return strQuery;
		} 

		#endregion
		#endregion
	}
}
