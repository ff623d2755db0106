using System;
using System.Data;
using System.Data.SqlClient;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;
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
				"BackEmployees", "PBLOGEmployees", "PBLOGList", "BALKLOADDATAEmployees" })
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

			Db.Install("0", "0");
			Assert.Equal("更新テスト", Db.Scalar("SELECT OrgName FROM Organizations WHERE OrgID = 'UPG'"));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'TR'"));

			Db.Install("0", "1");
			Assert.Equal(4, Count("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'TR'"));
		}

		[Fact]
		public void DataClassesSelectChangeAndCallProcedures()
		{
			Assert.Equal(6, new Roles().GetList().Tables["Roles"].Rows.Count);

			// 組織 DB1 の下に DB2、DB1 に社員 1 人 (UpdateList → my_Insert*)
			DataSet orgs = new Organizations().GetList();
			DataRow parent = Db.NewRow(orgs.Tables["Organizations"]);
			parent["OrgID"] = "DB1";
			parent["OrgParentID"] = "0";
			parent["OrgName"] = "総務部";
			DataRow child = Db.NewRow(orgs.Tables["Organizations"]);
			child["OrgID"] = "DB2";
			child["OrgParentID"] = "DB1";
			child["OrgName"] = "総務課";
			Assert.True(new Organizations().UpdateList(orgs));

			DataSet emps = new Employees().GetDetail("");
			DataRow emp = Db.NewRow(emps.Tables["Employees"]);
			emp["EmployeeID"] = "dbtest";
			emp["OrgID"] = "DB1";
			emp["FamilyNameKNJ"] = "山田";
			emp["GivenNameKNJ"] = "太郎";
			emp["Gender"] = "M";
			Assert.True(new Employees().UpdateList(emps));

			// 戻り値: 社員あり 1, 子組織あり 2, どちらもなし 0
			Assert.Equal(1, new Organizations().HasChild("DB1"));
			Assert.Equal(0, new Organizations().HasChild("DB2"));
			emps = new Employees().GetDetail("dbtest");
			emps.Tables["Employees"].Rows[0]["OrgID"] = "DB2";
			Assert.True(new Employees().UpdateList(emps));
			Assert.Equal(2, new Organizations().HasChild("DB1"));
			Assert.True(new Employees().IsEmployeeExist(Guid.Empty.ToString()));

			// OUTPUT パラメータ
			DateTime now = new DateTime(2026, 12, 13, 10, 30, 0);
			Assert.True(new Schedules().UpdateSchedule("dbtest", "12:30", "外出中", "客先", now));
			ScheduleItem item = new Schedules().GetSchedule("dbtest");
			Assert.Equal("山田　太郎", item.EmployeeName);
			Assert.Equal("外出中", item.Condition);
			Assert.Equal("12:30", item.ReturnTime);
			Assert.Equal("総務課", item.OrgName);
			Assert.Equal(now, item.TimeStamp);

			// 削除 (my_DeleteEmployee)
			emps = new Employees().GetDetail("dbtest");
			emps.Tables["Employees"].Rows[0].Delete();
			Assert.True(new Employees().UpdateList(emps));
			Assert.Equal(0, new Employees().GetDetail("dbtest").Tables["Employees"].Rows.Count);

			// SQL のエラーは失敗として返る (主キー重複)
			orgs = new Organizations().GetList();
			DataRow dup = Db.NewRow(orgs.Tables["Organizations"]);
			dup["OrgID"] = "DB1";
			dup["OrgParentID"] = "0";
			Organizations failing = new Organizations();
			Assert.False(failing.UpdateList(orgs));
			Assert.IsType<SqlException>(failing.LastException);
		}
	}
}
