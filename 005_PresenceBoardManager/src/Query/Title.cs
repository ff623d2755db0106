/*
 * Creates and fills the Titles table. TableCopy sends the CREATE TABLE text, and then the
 * inherited Import copies Titles rows into it. The constructor clears Sort.
 */
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class Title : ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public Title( string strDbName ) : base(strDbName)
		{
			// TitleIDでのソートは使用しない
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
			this.Import("Titles", "Titles");
		}


		#region Queryメソッド

		private string CreateTable()
		{
			string strQuery = "" ;

			strQuery = strQuery + "CREATE TABLE [" + this.DbName + "].[dbo].[Titles] (";

			// TitleID is a uniqueidentifier. Title names are nvarchar (Unicode) rather than
			// varchar, and the three short-name columns are the only ones here that allow NULL.
			strQuery += "\t[TitleID] [uniqueidentifier] NOT NULL ,";
			strQuery += "\t[TitleName] [nvarchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[TitleNameE] [nvarchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[TitleNameKANA] [nvarchar] (30) COLLATE Japanese_CI_AS NOT NULL ,";
			strQuery += "\t[TitleShortName] [nvarchar] (30) COLLATE Japanese_CI_AS NULL ,";
			strQuery += "\t[TitleShortNameE] [nvarchar] (30) COLLATE Japanese_CI_AS NULL ,";
			strQuery += "\t[TitleShortNameKANA] [nvarchar] (30) COLLATE Japanese_CI_AS NULL ,";
			strQuery += "\t[TitleOrder] [int] NOT NULL ";
			strQuery += ") ON [PRIMARY];";

			return strQuery;
		} 

		#endregion
		#endregion
	}
}
