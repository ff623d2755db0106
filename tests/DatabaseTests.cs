/*
 * Checks the database that the installer creates and the stored-procedure calls made through the
 * Organizations data class, reading results back with Db.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PresenceBoard.Controller.DB;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// データベース (001 インストーラ) と 002 の DB クラスからの格納プロシージャ呼び出し
	/// </summary>
	public class DatabaseTests
	{
		private static int Count(string sql)
		{
			return Convert.ToInt32(Db.Scalar(sql));
		}

		[Fact]
		public void InstallCreatesEverythingAndUpgradeKeepsData()
		{
			foreach (string table in new string[] { "Organizations", "Titles", "Employees", "Admins", "Schedules", "Roles",
				"BackEmployees", "PBLOGEmployees", "PBLOGList" })
			{
				Assert.Equal(1, Count("SELECT COUNT(*) FROM sysobjects WHERE name = '" + table + "' AND OBJECTPROPERTY(id, 'IsUserTable') = 1"));
			}
			Assert.Equal(33, Count("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'P'"));
			Assert.Equal(6, Count("SELECT COUNT(*) FROM Roles"));

			DataSet ds = new Organizations().GetList();
			DataRow org = Db.NewRow(ds.Tables["Organizations"]);
			org["OrgID"] = "UPG";
			org["OrgParentID"] = "0";
			org["OrgName"] = "更新テスト";
			Assert.True(new Organizations().UpdateList(ds));

			// Re-running the installer with newcreate "0" must keep the row added above. With
			// validmsg "0" no triggers are expected and after the run with "1" four are, so these
			// two runs must stay in this order.
			Db.Install("0", "0");
			Assert.Equal("更新テスト", Db.Scalar("SELECT OrgName FROM Organizations WHERE OrgID = 'UPG'"));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'TR'"));

			Db.Install("0", "1");
			Assert.Equal(4, Count("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'TR'"));
		}

		[Fact]
		public void SqlErrorComesBackAsAFailedUpdate()
		{
			// 同じ組織の 2 度目の登録は主キー重複 (同じインスタンスで続けて呼ぶ)
			Organizations orgs = new Organizations();
			// One Organizations instance is reused so that LastException still holds the error
			// from the second UpdateList. That call inserts the same key again and is expected to
			// return false rather than throw.
			for (int i = 0; i < 2; i++)
			{
				DataSet ds = orgs.GetList();
				DataRow org = Db.NewRow(ds.Tables["Organizations"]);
				org["OrgID"] = "DB1";
				org["OrgParentID"] = "0";
				org["OrgName"] = "総務部";
				Assert.Equal(i == 0, orgs.UpdateList(ds));
			}
			Assert.IsType<SqlException>(orgs.LastException);
		}
	}
}
