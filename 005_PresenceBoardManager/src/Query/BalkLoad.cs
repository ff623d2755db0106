/*
 * Swaps a dated set of bulk-load tables into the live Admins, Employees, Organizations and Titles
 * tables. It can also check beforehand that such a set exists, and it lists the date suffixes that
 * are available. PBBalkLoad sends one batch inside a single transaction: it copies the live tables
 * into the Back* tables, clears the live and log tables, copies the dated tables in, and then
 * drops them. The view calls ExistBalkLoadData with the same date string before PBBalkLoad,
 * because the batch expects all four dated tables to exist. The SQL runs through the inherited
 * ExecuteQuery and FillQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoardManager.Query
{
	public class BalkLoad :ManagerController
	{
		#region コンストラクタ

		// コンストラクタ
		public BalkLoad( string strDbName ) : base(strDbName)
		{

		}

		#endregion

		#region メソッド

		/// <summary>
		/// バルクデータを反映する
		/// </summary>
		/// <param name="strDate"></param>
		/// <returns></returns>
		public bool PBBalkLoad(string strDate)
		{
			// The procedure is one string sent as a single batch. Each statement is followed by an
			// @@ERROR check that rolls back T1 and jumps to ErrHandler, which skips the COMMIT.
			// @@ERROR must be read right after the statement it checks, because the next statement
			// resets it.
			string strQuery = "";

			// ロールバックのためにトランザクション開始
			strQuery += "BEGIN " ;
			// The outer BEGIN pairs with the END before ErrHandler, so the label sits after the
			// block and the jump lands past the commit.
			strQuery += "BEGIN TRAN T1 " ;

			// バックアップ用テーブルレコード削除
			strQuery += "TRUNCATE TABLE BackAdmins ";
			strQuery += "IF @@ERROR <> 0 BEGIN ";
			strQuery += "ROLLBACK TRAN T1 ";
			strQuery += "GOTO ErrHandler ";
			strQuery += "END ";
        
			strQuery += "TRUNCATE TABLE BackEmployees ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
        
			strQuery += "TRUNCATE TABLE BackTitles ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
        
			strQuery += "TRUNCATE TABLE BackOrganizations ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// データをバックアップ用テーブルにコピー
			strQuery += "INSERT INTO BackTitles SELECT * ";
			// The Back* tables were emptied just before this, so after the copy they hold exactly
			// the rows that were live at the start of this run. SELECT * needs each Back table to
			// have the same column order as its source.
			strQuery += "FROM Titles ";
			strQuery += "IF @@ERROR <> 0  BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			strQuery += "INSERT INTO BackOrganizations SELECT * ";
			strQuery += "FROM Organizations ";
			strQuery += "IF @@ERROR <> 0 BEGIN \t";
			strQuery += "ROLLBACK TRAN T1 GOTO ErrHandler END ";

			strQuery += "INSERT INTO BackEmployees SELECT * ";
			strQuery += "FROM Employees ";
			strQuery += "IF @@ERROR <> 0  BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			strQuery += "INSERT INTO BackAdmins SELECT * ";
			strQuery += "FROM Admins ";
			strQuery += "IF @@ERROR <> 0  BEGIN \t";
			strQuery += "ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// 実行中のデータベースからデータ削除
			strQuery += "DELETE FROM Admins ";
			// Live rows are deleted only after the backup copy, so the Back* tables keep what was
			// live before the swap. Schedules is cleared together with the other tables.
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DELETE FROM Schedules ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DELETE FROM Employees ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DELETE FROM Organizations ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DELETE FROM Titles ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// 実行中のスケジュールデータをリセット
			strQuery += "TRUNCATE TABLE Schedules ";
			// TRUNCATE also resets the IDENTITY column of Schedules back to its seed of 1, which
			// the DELETE above does not do.
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// 選択されたバルクデータから実行中のデータベースにデータコピー
			strQuery += "INSERT INTO Organizations ";
			// Each source name is the prefix plus strDate, wrapped by QuoteName. For an 8-digit
			// strDate the source is BALKLOADDATAOrganizations followed by those 8 digits.
			// Organizations and Titles are loaded before Employees and Admins.
			strQuery += "SELECT * FROM " + QuoteName( "BALKLOADDATAOrganizations" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "INSERT INTO Titles ";
			strQuery += "SELECT * FROM " + QuoteName( "BALKLOADDATATitles" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "INSERT INTO Employees ";
			strQuery += "SELECT * FROM " + QuoteName( "BALKLOADDATAEmployees" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0  BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "INSERT INTO Admins ";
			strQuery += "SELECT * FROM " + QuoteName( "BALKLOADDATAAdmins" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// フラグ以外のデータ更新ログテーブルのレコード削除
			strQuery += "TRUNCATE TABLE PBLOGAdmins ";
			// The PBLOG* change-log tables are emptied, so entries recorded against the replaced
			// data are not read later by Log.PBSendMail.
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "TRUNCATE TABLE PBLOGEmployees ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "TRUNCATE TABLE PBLOGOrganizations ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "TRUNCATE TABLE PBLOGTitles ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "TRUNCATE TABLE PBLOGList ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// 反映済みのバルクデータテーブル削除
			strQuery += "DROP TABLE " + QuoteName( "BALKLOADDATAAdmins" + strDate ) + " ";
			// Once the transaction commits, the dated tables are gone. After that,
			// ExistBalkLoadData returns false and GetDateList no longer lists this date, so a set
			// can be applied only once.
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DROP TABLE " + QuoteName( "BALKLOADDATAEmployees" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DROP TABLE " + QuoteName( "BALKLOADDATATitles" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";
			strQuery += "DROP TABLE " + QuoteName( "BALKLOADDATAOrganizations" + strDate ) + " ";
			strQuery += "IF @@ERROR <> 0 BEGIN ROLLBACK TRAN T1 GOTO ErrHandler END ";

			// Reached only when no check jumped to ErrHandler. The commit makes the whole swap
			// permanent.
			strQuery += "COMMIT TRANSACTION t1 ";
			strQuery += "END ";

			// エラー処理
			strQuery += "ErrHandler: ";

			return this.ExecuteQuery(strQuery);
		}

		/// <summary>
		/// バルクロードデータがあるかをチェックする
		/// </summary>
		/// <param name="strDate"></param>
		/// <returns></returns>
		public bool ExistBalkLoadData( string strDate )
		{
			string strQuery = "" ;
			// The date is placed inside a bracketed name inside an N'...' literal, so ] is doubled
			// for the brackets and ' is doubled for the literal. A null date becomes empty and
			// checks the bare prefix names.
			string strSafeDate = ( strDate == null ) ? "" : strDate.Replace( "]", "]]" ).Replace( "'", "''" );

			// object_id gives each dated table's id, or NULL for a table that does not exist.
			// OBJECTPROPERTY then keeps only user tables.
			strQuery += "select * from dbo.sysobjects ";
			strQuery += "where \t(id = object_id(N'[dbo].[BalkLoadDataAdmins" + strSafeDate + "]') or ";
			strQuery += "id = object_id(N'[dbo].[BalkLoadDataEmployees" + strSafeDate + "]') or ";
			strQuery += "id = object_id(N'[dbo].[BalkLoadDataOrganizations" + strSafeDate + "]') or ";
			strQuery += "id = object_id(N'[dbo].[BalkLoadDataTitles" + strSafeDate + "]')) and ";
			strQuery += "OBJECTPROPERTY(id, N'IsUserTable') = 1" ;

			// True only when exactly four rows come back, one per table. With three of the four
			// tables present the count is 3 and the result is false.
			if((this.FillQuery(strQuery,"sysobjects").Rows.Count) == 4)
			{
				return true;
			}
			else
			{
				return false;
			}
		}		
		
		/// <summary>
		/// 指定のテーブルから日付リストを返す
		/// </summary>
		/// <param name="strTableName"></param>
		/// <returns></returns>
		public  DataTable GetDateList( string strTableName )
		{
			string strQuery = "" ;

			// RIGHT(name, 8) takes the last eight characters of each matching name. That equals
			// the date suffix only when the suffix is eight characters, as yyyyMMdd is. The four
			// bare names are excluded, and GROUP BY folds the four tables of one set into a single
			// DateValue row.
			strQuery = "SELECT * FROM (SELECT RIGHT(name, 8) AS DateValue FROM " ;
			// strTableName names the catalog that is read. The bulk-load view passes sysobjects of
			// the PresenceBoard database.
			strQuery = strQuery + this.DbName + ".dbo."+strTableName ;
			strQuery += " WHERE (name LIKE 'BALKLOAD%' AND " ;
			strQuery += " name! = 'BALKLOADDATAAdmins' AND " ;
			strQuery += " name! = 'BALKLOADDATAOrganizations' AND " ;
			strQuery += " name! = 'BALKLOADDATAEmployees' AND " ;
			strQuery += " name! = 'BALKLOADDATATitles' )) DERIVEDTBL GROUP BY DateValue" ;

			return this.FillQuery(strQuery, strTableName);
		}

		// テーブル名を角括弧で囲む
		private static string QuoteName( string strName )
		{
			// Doubling ] keeps a name that contains ] as one bracketed identifier, so a]b becomes
			// [a]]b].
			return "[" + strName.Replace( "]", "]]" ) + "]";
		}

		#endregion
	}
}
