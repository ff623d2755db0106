/*
 * Creates the Employees table and reads employee rows, optionally limited to one organization.
 * TableCopy runs the CREATE TABLE text from CreateTable before the inherited Import, so the table
 * exists when rows are copied in. GetTable builds its own filtered SELECT when an organization ID
 * is given. Otherwise it falls back to the inherited single-argument GetTable. The constructor
 * clears Sort before any query runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class Employee : ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public Employee( string strDbName ) : base(strDbName)
		{
			// 組織IDでのソートは使用しない
			this.Sort = "";
		}

		#endregion

		#region メソッド

		// 初期化時にデータベースに新たにテーブルを作る
		public void TableCopy()
		{
			// テーブル作成
			this.ExecuteQuery(this.CreateTable());

			// コピー
			this.Import("Employees", "Employees");
		}

		#region データ関連制御メインメソッド

		// 指定組織の社員を取得する
		public DataTable GetTable( string strTableName, string strOrgID )
		{
			string strQuery;
			strQuery = "SELECT * FROM " + this.DbName + ".dbo." + strTableName;
			// A null or empty strOrgID means no filter. The table name is used as given, so
			// callers pass either Employees or a dated bulk-load table name.
			if( strOrgID != null && strOrgID.Length > 0 )
			{
				// Single quotes are doubled so the ID stays inside the literal, so an ID of A'1
				// becomes 'A''1'.
				strQuery += " WHERE OrgID = '" + strOrgID.Replace( "'", "''" ) + "'";
				return this.FillQuery( strQuery, strTableName );
			}
			else
			{
				// Without an organization, the unfiltered read of the inherited GetTable is used.
				return base.GetTable( strTableName );
			}
		} 

		#endregion

		#region Queryテキスト生成メソッド

		// Employeesテーブル作成のクエリ生成
		private string CreateTable()
		{
			string strQuery = "";

			// The table is created in the dbo schema of the DbName database. Every column is NOT
			// NULL, and text columns use Japanese_CI_AS, a case-insensitive, accent-sensitive
			// collation.
			strQuery = strQuery + "CREATE TABLE [" + this.DbName + "].[dbo].[Employees] (";

			strQuery += "\t[EmployeeID] [varchar] (15) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Alias] [varchar] (15) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[PersonNbr] [int] NOT NULL ,";
			// OrgID has the same varchar(10) type as OrgID in the Organizations table.
			strQuery += "\t[OrgID] [varchar] (10) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[FamilyNameE] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[FamilyNameKNJ] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[FamilyNameKANA] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[GivenNameE] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[GivenNameKNJ] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[GivenNameKANA] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[BirthNameE] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[BirthNameKNJ] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[BirthNameKANA] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[ManagerID] [varchar] (15) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Telephone1] [varchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Telephone2] [varchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Mail1] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Mail2] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[AllowPict] [int] NOT NULL ,";
			strQuery += "\t[PictURL] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[CardCode] [varchar] (10) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Gender] [char] (1) COLLATE Japanese_CI_AS NOT NULL ,";
			// TitleID is a uniqueidentifier, the same type as TitleID in the Titles table.
			strQuery += "\t[TitleID] [uniqueidentifier] NOT NULL ,";
			strQuery += "\t[Bldg] [varchar] (20) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Address] [varchar] (5) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[JobDesc] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[CostCenter] [varchar] (10) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Company] [varchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Status] [char] (1) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[Flag] [char] (1) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[EmployeeOrder] [int] NOT NULL ";
			// ON [PRIMARY] places the table in the primary filegroup.
			strQuery += ") ON [PRIMARY];";

			return strQuery;
		} 

		#endregion
		#endregion
	}
}
