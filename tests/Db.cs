/*
 * Gives tests direct access to the configured database: raw queries, single values, running the
 * installer with installer-style parameters, and adding default-filled rows to a DataTable.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web.Configuration;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// テスト用: データベースの中身を直接読み、インストーラを実行する。
	/// </summary>
	internal static class Db
	{
		static Db()
		{
			// Mono の System.Web (SOAP のプロキシ、メール) は最初に使われた時に構成の読み込みを
			// 自分のものに差し替え、テストのアプリケーションドメインではこの構成ファイルが
			// 読めなくなる。ここで一度差し替えさせて、元に戻しておく。
			FieldInfo settings = typeof(ConfigurationSettings).GetField("config", BindingFlags.NonPublic | BindingFlags.Static);
			// The current values must be read before Init runs and written back after it; the
			// static constructor runs once, before any member of Db is first used.
			FieldInfo manager = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
			object oldSettings = settings.GetValue(null);
			object oldManager = manager.GetValue(null);
			typeof(WebConfigurationManager).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			settings.SetValue(null, oldSettings);
			manager.SetValue(null, oldManager);
		}

		internal static string Connection
		{
			get { return ConfigurationSettings.AppSettings["ConnectionString"]; }
		}

		internal static DataTable Query(string sql)
		{
			DataTable dt = new DataTable();
			// Fill opens and closes the connection itself; callers also pass statements that
			// return no rows, such as DELETE or SELECT INTO, which leave the table empty.
			new SqlDataAdapter(sql, Connection).Fill(dt);
			return dt;
		}

		internal static object Scalar(string sql)
		{
			DataTable dt = Query(sql);
			// Returns null when there is no row; a database NULL comes back as DBNull.Value.
			return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
		}

		/// <summary>DBInstaller を installutil と同じく Context 付きで実行する。</summary>
		internal static void Install(string newCreate, string validMsg)
		{
			DBInstaller.DBInstaller installer = new DBInstaller.DBInstaller();
			installer.Context = new InstallContext(null, new string[0]);
			// The server name is the Data Source of the same connection string that the tests
			// query.
			installer.Context.Parameters["svname"] = new SqlConnectionStringBuilder(Connection).DataSource;
			installer.Context.Parameters["newcreate"] = newCreate;
			installer.Context.Parameters["validmsg"] = validMsg;
			installer.Install(new Hashtable());
		}

		/// <summary>全列を既定値で埋めた新しい行。</summary>
		internal static DataRow NewRow(DataTable dt)
		{
			DataRow r = dt.NewRow();
			foreach (DataColumn c in dt.Columns)
			{
				// String columns get "", Guid columns Guid.Empty and every other column a boxed
				// int 0. The row is added before the caller sets its values, so it is saved as an
				// inserted row.
				r[c] = c.DataType == typeof(string) ? (object)"" : c.DataType == typeof(Guid) ? (object)Guid.Empty : 0;
			}
			dt.Rows.Add(r);
			return r;
		}
	}
}
