/*
 * Exercises the management-mode pages and the web services, both as the pbadmin administrator and
 * as an ordinary user. Maintenance pages keep added, edited, moved and deleted rows across
 * postbacks and write them only on btnUpdateDB, or btnUpdate on the order page, which the tests
 * confirm through Column. Rows written straight to the database show on the site only after
 * ApplicationListClear clears its cached lists.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using PresenceBoard.Controller.DB;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// 管理モード (社員・表示順・組織・役職・管理者の保守) と Web サービスを HTTP で使う
	/// </summary>
	public class ManagementTests
	{
		public ManagementTests()
		{
			WebData.Ensure();
		}

		private static string Manage(WebSession web, string page, string org)
		{
			// Opens a maintenance page with itself as MainFrameUrl, for example Manage(web,
			// "TitleForm.aspx", "110") requests
			// TitleForm.aspx?OrganizationID=110&MainFrameUrl=TitleForm.aspx, and returns the page
			// HTML.
			return web.Get(page + "?OrganizationID=" + org + "&MainFrameUrl=" + page);
		}

		private static object Column(string table, string column, string key, string id)
		{
			// Returns null when no row matches the key.
			return Db.Scalar("SELECT " + column + " FROM " + table + " WHERE " + key + " = '" + id + "'");
		}

		[Fact]
		public void SwitchToManagementModeAndBackAndRefuseOrdinaryEmployees()
		{
			WebSession web = new WebSession("pbadmin");
			web.Get("ToolbarForm.aspx?OrganizationID=110");
			// For an administrator the toolbar offers the switch into management mode, whose main
			// frame is EmployeeMoveForm.
			Assert.Contains("ChangeApplicationMode(&quot;Default.aspx?MainFrameUrl=EmployeeMoveForm.aspx&quot;)", web.Html);

			web.Get("Default.aspx?MainFrameUrl=EmployeeMoveForm.aspx");
			Assert.Contains("name=\"main\" src=\"EmployeeMoveForm.aspx?OrganizationID=", web.Html);
			web.Get("ToolbarForm.aspx?OrganizationID=110&MainFrameUrl=EmployeeMoveForm.aspx");
			// Once in management mode, the toolbar switches back to the plain Default.aspx and
			// links the four other maintenance pages.
			Assert.Contains("ChangeApplicationMode(&quot;Default.aspx&quot;)", web.Html);
			foreach (string page in new string[] { "AdminForm", "OrganizationEditForm", "TitleForm", "EmployeeOrderForm" })
			{
				Assert.Contains("MainFrameUrl=" + page + ".aspx&quot;", web.Html);
			}
			web.Get("TreeViewForm.aspx?OrganizationID=110&MainFrameUrl=EmployeeMoveForm.aspx");
			Assert.Contains("href=\"EmployeeMoveForm.aspx?OrganizationID=120&amp;MainFrameUrl=EmployeeMoveForm.aspx\"", web.Html);
			// 自身のクエリを持つメインフレーム URL はエンコードして渡す
			web.Get("TreeViewForm.aspx?OrganizationID=110&MainFrameUrl=" + WebUtility.UrlEncode("EmployeeMoveForm.aspx?IsNew=True"));
			Assert.Contains("&amp;MainFrameUrl=EmployeeMoveForm.aspx%3fIsNew%3dTrue\"", web.Html);
			web.Get("Default.aspx");
			Assert.DoesNotContain("MainFrameUrl", web.Html);

			web = new WebSession("yamada");
			web.Get("ToolbarForm.aspx?OrganizationID=110");
			Assert.DoesNotContain("hlMaintenanceImg", web.Html);
			foreach (string page in new string[] { "EmployeeMoveForm", "EmployeeOrderForm", "OrganizationEditForm", "TitleForm", "AdminForm" })
			{
				// Every maintenance page must send an ordinary employee to the error page with the
				// no-permission message.
				Manage(web, page + ".aspx", "110");
				Assert.Contains("Error.aspx", web.Url);
				Assert.Contains("現在のログインユーザーでは、ページは見れません。", web.Html);
			}
		}

		[Fact]
		public void FirstRunWithoutOrganisationsLeadsToTheOrganisationEditor()
		{
			WebSession web = new WebSession("pbadmin");
			// SELECT INTO and DELETE run as one batch that moves every organisation into a side
			// table. The finally block copies them back and drops that table even when an
			// assertion fails.
			Db.Query("SELECT * INTO FirstRunOrganizations FROM Organizations DELETE FROM Organizations");
			try
			{
				// The cached organisation list is cleared so that the empty table takes effect; it
				// is cleared again after the restore so that later tests see the organisations.
				web.Get("WebService/ApplicationService.asmx/ApplicationListClear");
				web.Get("");
				// With no organisations, the frameset opens the organisation editor at
				// OrganizationID=0 instead of the board.
				Assert.Contains("name=\"main\" src=\"OrganizationEditForm.aspx?OrganizationID=0&amp;MainFrameUrl=OrganizationEditForm.aspx#\"", web.Html);
				web.Get("OrganizationEditForm.aspx?OrganizationID=0&MainFrameUrl=OrganizationEditForm.aspx");
				Assert.Contains("alert('組織情報が存在しません", web.Html);
				Assert.DoesNotContain("chkShowRoot", web.Html);
			}
			finally
			{
				Db.Query("INSERT INTO Organizations SELECT * FROM FirstRunOrganizations DROP TABLE FirstRunOrganizations");
				web.Get("WebService/ApplicationService.asmx/ApplicationListClear");
			}
		}

		[Fact]
		public void AddEditReorderAndDeleteOrganisations()
		{
			WebSession web = new WebSession("pbadmin");
			Manage(web, "OrganizationEditForm.aspx", "120");
			Assert.DoesNotContain(">営業部</td>", web.Html);
			// btnNew only adds rows on the page, and new rows take the page's organisation, 120,
			// as their parent.
			web.Click("btnNew", "txtOrgID", "121", "txtOrgName", "第一課", "txtOrgNameKANA", "ダイイチカ");
			web.Click("btnNew", "txtOrgID", "122", "txtOrgName", "第二課", "txtOrgNameKANA", "ダイニカ");
			web.Click("btnUpdateDB");
			Assert.Equal("120", Column("Organizations", "OrgParentID", "OrgID", "121"));
			Assert.Equal("第二課", Column("Organizations", "OrgName", "OrgID", "122"));

			// 修正と並べ替え
			Manage(web, "OrganizationEditForm.aspx", "120");
			web.ClickRow("122");
			web.Click("btnUpdate", "txtOrgName", "第二営業課");
			// Moving 121 down puts the renamed 122 above it, so after saving 122 has the smaller
			// OrgOrder.
			web.ClickInRow("121", "▼");
			web.Click("btnUpdateDB");
			Assert.Equal("第二営業課", Column("Organizations", "OrgName", "OrgID", "122"));
			Assert.True(Convert.ToInt32(Column("Organizations", "OrgOrder", "OrgID", "122")) < Convert.ToInt32(Column("Organizations", "OrgOrder", "OrgID", "121")));

			// 社員のいる組織、子組織のある組織は削除できない
			Manage(web, "OrganizationEditForm.aspx", "100");
			web.ClickInRow("110", "削除");
			Assert.Contains("削除しようとした組織には社員が存在します。", web.Html);
			Manage(web, "OrganizationEditForm.aspx", "0");
			// The root is listed only once chkShowRoot is posted as checked; the arguments are the
			// target, the event argument, then field name and value pairs.
			web.PostBack("chkShowRoot", "", "chkShowRoot", "on");
			web.ClickInRow("100", "削除");
			Assert.Contains("削除しようとした組織に属している組織が存在します。", web.Html);
			Assert.Equal("本社", Column("Organizations", "OrgName", "OrgID", "100"));

			Manage(web, "OrganizationEditForm.aspx", "120");
			web.ClickInRow("121", "削除");
			// Deleting a row removes it from the page at once, but the table keeps it until
			// btnUpdateDB.
			Assert.DoesNotContain(">121</td>", web.Html);
			web.Click("btnUpdateDB");
			Assert.Null(Column("Organizations", "OrgName", "OrgID", "121"));
		}

		[Fact]
		public void AddEditReorderAndDeleteTitles()
		{
			WebSession web = new WebSession("pbadmin");
			Manage(web, "TitleForm.aspx", "110");
			web.Click("btnNew", "txtTitleName", "課長", "txtTitleNameKANA", "カチョウ");
			web.Click("btnNew", "txtTitleName", "主任", "txtTitleNameKANA", "シュニン");
			web.Click("btnUpdateDB");
			Assert.NotNull(Column("Titles", "TitleID", "TitleName", "主任"));

			Manage(web, "TitleForm.aspx", "110");
			web.ClickRow("主任");
			web.Click("btnUpdate", "txtTitleName", "係長", "txtTitleNameKANA", "カカリチョウ");
			// The row is renamed from 主任 to 係長 and moved above 課長, so after saving the old name is
			// gone and 係長 has the smaller TitleOrder.
			web.ClickInRow("係長", "▲");
			web.Click("btnUpdateDB");
			Assert.Null(Column("Titles", "TitleID", "TitleName", "主任"));
			Assert.True(Convert.ToInt32(Column("Titles", "TitleOrder", "TitleName", "係長")) < Convert.ToInt32(Column("Titles", "TitleOrder", "TitleName", "課長")));

			// 社員のいる役職は削除できない
			Manage(web, "TitleForm.aspx", "110");
			web.ClickInRow("部長", "削除");
			Assert.Contains("削除しようとしたタイトルに社員が存在します。", web.Html);
			// After the refused deletion the same page still accepts deleting the unused title.
			web.ClickInRow("課長", "削除");
			web.Click("btnUpdateDB");
			Assert.Null(Column("Titles", "TitleID", "TitleName", "課長"));
			Assert.NotNull(Column("Titles", "TitleID", "TitleName", "部長"));
		}

		[Fact]
		public void CollectEmployeesAcrossDepartmentsMoveAndDeleteThem()
		{
			WebData.AddEmployee("move1", "110", "移動", "一", "イドウ", "イチ", "Idou", "Ichi", "", Guid.Empty, 10);
			WebData.AddEmployee("move2", "120", "移動", "二", "イドウ", "ニ", "Idou", "Ni", "", Guid.Empty, 11);
			WebSession web = new WebSession("pbadmin");
			web.Get("EmployeeMoveForm.aspx?OrganizationID=110&MainFrameUrl=EmployeeMoveForm.aspx&IsReload=True");
			web.ClickRow("move1");
			// Rows clicked under one organisation stay collected when another organisation is
			// opened, which is why move1 from 110 is still listed at 120.
			Manage(web, "EmployeeMoveForm.aspx", "120");
			web.ClickRow("move2");
			Assert.Contains(">move1</td>", web.Html);
			Manage(web, "EmployeeMoveForm.aspx", "100");
			// btnMoveGroup moves every collected employee into the organisation now open, here
			// 100.
			web.Click("btnMoveGroup");
			Assert.Equal("100", Column("Employees", "OrgID", "EmployeeID", "move1"));
			Assert.Equal("100", Column("Employees", "OrgID", "EmployeeID", "move2"));

			Manage(web, "EmployeeMoveForm.aspx", "100");
			web.ClickRow("move1");
			web.ClickRow("move2");
			web.Click("btnDelEmps");
			Assert.Null(Column("Employees", "OrgID", "EmployeeID", "move1"));
			Assert.Null(Column("Employees", "OrgID", "EmployeeID", "move2"));
		}

		[Fact]
		public void ReorderEmployeesAndResetToKanaOrder()
		{
			WebData.AddOrg("130", "100", "総務部", "ソウムブ", 3);
			WebData.AddEmployee("order1", "130", "井上", "一", "イノウエ", "イチ", "Inoue", "Ichi", "", Guid.Empty, 1);
			WebData.AddEmployee("order2", "130", "阿部", "二", "アベ", "ニ", "Abe", "Ni", "", Guid.Empty, 2);

			WebSession web = new WebSession("pbadmin");
			Manage(web, "EmployeeOrderForm.aspx", "130");
			// order1 starts with order 1 and order2 with 2; moving order1 down and saving swaps
			// them.
			web.ClickInRow("order1", "▼");
			web.Click("btnUpdate");
			Assert.True(Convert.ToInt32(Column("Employees", "EmployeeOrder", "EmployeeID", "order2")) < Convert.ToInt32(Column("Employees", "EmployeeOrder", "EmployeeID", "order1")));

			// btnDefault resets the list to kana order, in which order2's kana sorts first, and
			// saves it. The later move of order2 is dropped by btnCancel, so the page and the
			// table keep order2 first.
			web.Click("btnDefault");
			web.Click("btnUpdate");
			web.ClickInRow("order2", "▼");
			web.Click("btnCancel");
			Assert.True(web.Html.IndexOf(">order2</td>") < web.Html.IndexOf(">order1</td>"));
			Assert.True(Convert.ToInt32(Column("Employees", "EmployeeOrder", "EmployeeID", "order2")) < Convert.ToInt32(Column("Employees", "EmployeeOrder", "EmployeeID", "order1")));
		}

		[Fact]
		public void AddChangeAndRemoveAdministrators()
		{
			WebData.AddEmployee("admin1", "120", "管理", "一", "カンリ", "イチ", "Kanri", "Ichi", "", Guid.Empty, 20);
			WebData.AddEmployee("admin2", "120", "管理", "二", "カンリ", "ニ", "Kanri", "Ni", "", Guid.Empty, 21);
			// admin2 is deleted first so the insert can run again on a rerun, and it gets level 2
			// so that its row can be told apart later.
			Db.Query("DELETE FROM Admins WHERE EmployeeID = 'admin2' INSERT INTO Admins (EmployeeID, AdminLevel) VALUES ('admin2', 2)");
			WebSession web = new WebSession("pbadmin");
			Manage(web, "AdminForm.aspx", "110");
			web.Click("btnNew", "ctrlDdlSelSerach$ddlSelect", "admin1", "rdoAdminLevel", "3");
			web.Click("btnUpdateDB");
			// The boxed int 3 equals the column value only when AdminLevel comes back as an int.
			Assert.Equal(3, Column("Admins", "AdminLevel", "EmployeeID", "admin1"));

			Manage(web, "AdminForm.aspx", "110");
			web.ClickRow("admin1");
			web.Click("btnUpdate", "rdoAdminLevel", "4");
			web.Click("btnUpdateDB");
			Assert.Equal(4, Column("Admins", "AdminLevel", "EmployeeID", "admin1"));

			// エイリアスで指定: 管理者ならその行と権限を選ぶ
			Manage(web, "AdminForm.aspx", "110");
			// An alias that belongs to an administrator selects that row and checks its level; a
			// non-administrator selects nothing, and an unknown alias shows a message.
			web.Click("ctrlDdlSelSerach$btnSerach", "ctrlDdlSelSerach$txtAlias", "admin1");
			Assert.Contains("class=\"ListSelected\"", web.RowOf("admin1"));
			Assert.Contains("value=\"4\" checked=\"checked\"", web.Html);
			web.Click("ctrlDdlSelSerach$btnSerach", "ctrlDdlSelSerach$txtAlias", "sato");
			Assert.DoesNotContain("ListSelected", web.Html);
			web.Click("ctrlDdlSelSerach$btnSerach", "ctrlDdlSelSerach$txtAlias", "nobody");
			Assert.Contains("指定したエイリアスは、存在しません。", web.Html);

			// 選択中の行を削除すると選択は解除され、更新ボタンは次の行 (admin2) を変えない
			Manage(web, "AdminForm.aspx", "110");
			web.ClickRow("admin1");
			web.ClickInRow("admin1", "削除");
			// With the selected row deleted, btnUpdate must not apply level 4 to admin2, which
			// keeps level 2.
			web.Click("btnUpdate", "rdoAdminLevel", "4");
			Assert.Contains(">2</td>", web.RowOf("admin2"));
			web.Click("btnUpdateDB");
			Assert.Null(Column("Admins", "AdminLevel", "EmployeeID", "admin1"));
		}

		private static string Soap(string service, string method, string parameters)
		{
			// Builds a SOAP 1.1 request by hand. The SOAPAction header and the element namespace
			// have to match the service's, and callers pass the parameters as ready-made XML
			// elements.
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(WebSession.Site + "WebService/" + service + ".asmx");
			req.Method = "POST";
			req.ContentType = "text/xml; charset=utf-8";
			req.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
			byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
				+ method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>");
			using (Stream s = req.GetRequestStream())
			{
				s.Write(body, 0, body.Length);
			}
			// GetResponse throws a WebException on an error status, so a failing call fails the
			// test instead of returning an error body.
			using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
			using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
			{
				return r.ReadToEnd();
			}
		}

		[Fact]
		public void WebServicesOverSoap()
		{
			// キャッシュの消去で、直接登録した組織がツリーに出る
			WebData.AddOrg("140", "100", "監査室", "カンサシツ", 4);
			WebSession web = new WebSession("yamada");
			web.Get("TreeViewForm.aspx");
			Assert.DoesNotContain("監査室", web.Html);
			Assert.Contains("ApplicationListClearResponse", Soap("ApplicationService", "ApplicationListClear", ""));
			web.Get("TreeViewForm.aspx");
			Assert.Contains("監査室", web.Html);

			Assert.Contains("<OrgName>監査室</OrgName>", Soap("DataAccessService", "GetOrgList", ""));
			Assert.Contains("<EmployeeID>sato</EmployeeID>", Soap("DataAccessService", "GetEmpList", "<OrgId>110</OrgId>"));
			Assert.Contains("<TitleName>部長</TitleName>", Soap("DataAccessService", "GetTitleList", ""));
			Assert.Contains("GetAdminListResult", Soap("DataAccessService", "GetAdminList", ""));
			string found = Soap("DataAccessService", "SerachEmployee", "<FamilyNameKNJ>鈴木</FamilyNameKNJ><FamilyNameKANA /><GivenNameKNJ /><GivenNameKANA /><Email /><OrgName /><JobDesc /><Telephone /><TitleName />");
			Assert.Contains("<EmployeeID>suzuki</EmployeeID>", found);
			Assert.DoesNotContain("<EmployeeID>sato</EmployeeID>", found);

			// A return time with text after it is rejected, while plain 17:30 is stored and read
			// back through GetSchedule.
			Assert.Contains("<UpdateScheduleResult>false</UpdateScheduleResult>",
				Soap("DataAccessService", "UpdateSchedule", "<EmpId>suzuki</EmpId><ReturnTime>17:30頃</ReturnTime><Condition>外出中</Condition><Memo>x</Memo>"));
			Assert.Contains("<UpdateScheduleResult>true</UpdateScheduleResult>",
				Soap("DataAccessService", "UpdateSchedule", "<EmpId>suzuki</EmpId><ReturnTime>17:30</ReturnTime><Condition>会議</Condition><Memo>本社</Memo>"));
			string schedule = Soap("DataAccessService", "GetSchedule", "<EmpID>suzuki</EmpID>");
			Assert.Contains("<Condition>会議</Condition>", schedule);
			Assert.Contains("<ReturnTime>17:30</ReturnTime>", schedule);
		}
	}
}
