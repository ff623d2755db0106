/*
 * Seeds the organizations, title and employees that the site tests log in as. Ensure is serialized
 * by a lock and returns at once when employee yamada exists; otherwise it adds three
 * organizations, the 部長 title if absent, and three employees, then requests ApplicationListClear
 * from the site as pbadmin.
 */
using System;
using System.Data;
using PresenceBoard.Controller.DB;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// テスト用: サイトのテストが使う組織・役職・社員 (プロジェクトの DB クラスで登録)。
	/// htpasswd の yamada, sato, suzuki が社員、pbadmin は SystemAdministrator。
	/// </summary>
	internal static class WebData
	{
		internal static void Ensure()
		{
			// Locking the type keeps parallel tests in this process from seeding at the same time.
			lock (typeof(WebData))
			{
				// Manager のバルクデータ反映で置き換えられた時も登録し直す
				if (Db.Scalar("SELECT EmployeeID FROM Employees WHERE EmployeeID = 'yamada'") != null)
				{
					return;
				}
				// 100 hangs under parent "0", and 110 and 120 hang under 100.
				AddOrg("100", "0", "本社", "ホンシャ", 1);
				AddOrg("110", "100", "営業部", "エイギョウブ", 1);
				AddOrg("120", "100", "開発部", "カイハツブ", 2);

				if (Db.Scalar("SELECT TitleID FROM Titles WHERE TitleName = '部長'") == null)
				{
					DataSet titles = new Titles().GetList();
					DataRow title = Db.NewRow(titles.Tables["Titles"]);
					title["TitleName"] = "部長";
					title["TitleNameKANA"] = "ブチョウ";
					title["TitleOrder"] = 1;
					new Titles().UpdateList(titles);
				}
				// The title's ID is read back as a Guid so that yamada can be linked to it; sato
				// and suzuki get Guid.Empty and report to yamada.
				Guid manager = (Guid)Db.Scalar("SELECT TitleID FROM Titles WHERE TitleName = '部長'");

				AddEmployee("yamada", "110", "山田", "太郎", "ヤマダ", "タロウ", "Yamada", "Taro", "", manager, 1);
				AddEmployee("sato", "110", "佐藤", "花子", "サトウ", "ハナコ", "Sato", "Hanako", "yamada", Guid.Empty, 2);
				AddEmployee("suzuki", "120", "鈴木", "一郎", "スズキ", "イチロウ", "Suzuki", "Ichiro", "yamada", Guid.Empty, 3);

				new WebSession("pbadmin").Get("WebService/ApplicationService.asmx/ApplicationListClear");
			}
		}

		/// <summary>組織を登録する (登録済みなら何もしない)。</summary>
		internal static void AddOrg(string id, string parent, string name, string kana, int order)
		{
			DataSet ds = new Organizations().GetList();
			// The ID goes between quotes in a DataTable filter, so it must not contain a quote;
			// any match makes the call a no-op.
			if (ds.Tables["Organizations"].Select("OrgID = '" + id + "'").Length > 0)
			{
				return;
			}
			DataRow r = Db.NewRow(ds.Tables["Organizations"]);
			r["OrgID"] = id;
			r["OrgParentID"] = parent;
			r["OrgName"] = name;
			r["OrgNameKANA"] = kana;
			r["OrgTel"] = "03-0000-" + id;
			r["OrgOrder"] = order;
			new Organizations().UpdateList(ds);
		}

		internal static void AddEmployee(string id, string org, string family, string given, string familyKana, string givenKana,
			string familyE, string givenE, string managerID, Guid titleID, int order)
		{
			DataSet ds = new Employees().GetDetail("");
			DataRow r = Db.NewRow(ds.Tables["Employees"]);
			r["EmployeeID"] = id;
			r["Alias"] = id;
			r["OrgID"] = org;
			r["FamilyNameKNJ"] = family;
			r["GivenNameKNJ"] = given;
			r["FamilyNameKANA"] = familyKana;
			r["GivenNameKANA"] = givenKana;
			r["FamilyNameE"] = familyE;
			r["GivenNameE"] = givenE;
			r["ManagerID"] = managerID;
			r["TitleID"] = titleID;
			r["Mail1"] = id + "@example.com";
			// order is appended to a fixed prefix, so order 3 gives a number ending in 0003; an
			// order above 9 adds a digit.
			r["Telephone1"] = "03-1111-000" + order;
			r["Telephone2"] = "090-1111-000" + order;
			r["Gender"] = "M";
			r["EmployeeOrder"] = order;
			new Employees().UpdateList(ds);
		}
	}
}
