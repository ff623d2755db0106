/*
 * Creates and fills the Organizations table for the target database. TableCopy sends the CREATE
 * TABLE text from CreateTable and then calls the inherited Import to copy Organizations rows, so
 * the table exists before the copy. The constructor clears Sort, and reads go through the
 * inherited GetTable.
 */
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class Organization : ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public Organization( string strDbName ) : base(strDbName)
		{
			// Tree構造なのでソートは無し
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
			this.Import("Organizations", "Organizations");
		}

		#region Queryテキスト生成メソッド

		// Organizationsテーブル作成のクエリ生成
		private string CreateTable()
		{
			string strQuery = "";

			// OrgParentID shares OrgID's varchar(10) type, so it can hold another organization's
			// OrgID. Every column is NOT NULL with the Japanese_CI_AS collation, and OrgOrder is
			// an int.
			strQuery = strQuery + "CREATE TABLE [" + this.DbName + "].[dbo].[Organizations] (";

			strQuery += "\t[OrgID] [varchar] (10) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgParentID] [varchar] (10) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgShortName] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgShortNameE] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgShortNameKANA] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgName] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgNameE] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgNameKANA] [varchar] (40) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgTel] [varchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgMail] [varchar] (255) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[OrgOrder] [int] NOT NULL ";
			strQuery += ") ON [PRIMARY];";

			return strQuery;
		} 

		#endregion
		#endregion
	}
}
