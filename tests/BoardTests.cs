/*
 * Drives the presence board over HTTP as logged-in users and checks the returned HTML and, for
 * status changes, the Schedules table. Each test builds a WebSession, opens the frameset or a
 * frame page, posts back controls by their event target and looks for markers in the markup.
 * OpenBoard and Row are internal so that other test classes can reach the list frame and cut out
 * one employee's row the same way.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;

using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// 在席一覧 (Default, ToolbarForm, TreeViewForm, ScheduleList) を HTTP で使う
	/// </summary>
	public class BoardTests
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test method, so WebData.Ensure runs
		/// before every test here.
		/// </summary>
		public BoardTests()
		{
			WebData.Ensure();
		}

		/// <summary>フレームセットの main フレームに表示するページを開く。</summary>
		internal static WebSession OpenBoard(string user)
		{
			// The root page is a frameset, and the list is reached only through the src of the
			// frame named main.
			WebSession web = new WebSession(user);
			web.Get("");
			// The src is HTML-encoded, so
			// ScheduleList.aspx?OrganizationID=110&amp;EmpID=yamada#yamada is decoded to a plain
			// ampersand before it is fetched; if no main frame is found the group is empty and the
			// root page is fetched again.
			string main = WebUtility.HtmlDecode(Regex.Match(web.Html, "name=\"main\" src=\"([^\"]*)\"").Groups[1].Value);
			web.Get(main);
			return web;
		}

		/// <summary>一覧の行 (社員ID の行の HTML)。</summary>
		internal static string Row(string html, string id)
		{
			// Matches lazily from a tr whose click handler is any ListOnClick variant with the
			// quoted ID, up to the first closing tr. Singleline lets the row span lines, and an
			// empty string comes back when no row matches.
			return Regex.Match(html, "<tr[^>]*ListOnClick\\w+\\(this,&quot;" + id + "&quot;.*?</tr>", RegexOptions.Singleline).Value;
		}

		private static int Position(string html, string id)
		{
			// Gives -1 when the employee has no row, so the order comparisons rely on both rows
			// being present.
			return html.IndexOf("ListOnClickEmp(this,&quot;" + id + "&quot;");
		}

		[Fact]
		public void OpenBoardShowsOwnDepartmentWithOwnRowMarked()
		{
			WebSession web = new WebSession("yamada");
			web.Get("");
			Assert.Contains("src=\"ScheduleList.aspx?OrganizationID=110&amp;EmpID=yamada#yamada\"", web.Html);
			Assert.Contains("src=\"TreeViewForm.aspx?OrganizationID=110&amp;EmpID=yamada\"", web.Html);
			Assert.Contains("src=\"ToolbarForm.aspx?OrganizationID=110&amp;EmpID=yamada\"", web.Html);

			web = OpenBoard("yamada");
			Assert.Contains("本社　営業部", web.Html);
			Assert.Contains("山田　太郎", Row(web.Html, "yamada"));
			Assert.Contains("class=\"ListSelected\"", Row(web.Html, "yamada"));
			Assert.Contains("佐藤　花子", Row(web.Html, "sato"));
			Assert.DoesNotContain("ListSelected", Row(web.Html, "sato"));
			Assert.DoesNotContain("鈴木", web.Html);

			web.Get("ToolbarForm.aspx?OrganizationID=110&EmpID=yamada");
			Assert.Contains("javascript:GoMySchedule(&quot;yamada&quot;, &quot;110&quot;)", web.Html);
			Assert.DoesNotContain("hlMaintenanceImg", web.Html);
		}

		[Fact]
		public void PickAnotherOrganisationInTheTree()
		{
			WebSession web = new WebSession("yamada");
			web.Get("TreeViewForm.aspx?OrganizationID=110");
			Assert.Contains("class=\"TreeSelected\" href=\"ScheduleList.aspx?OrganizationID=110\" target=\"main\">営業部</a>", web.Html);
			string link = Regex.Match(web.Html, "href=\"([^\"]*)\" target=\"main\">開発部</a>").Groups[1].Value;
			Assert.Equal("ScheduleList.aspx?OrganizationID=120", link);

			web.Get(link);
			Assert.Contains("本社　開発部", web.Html);
			Assert.Contains("鈴木　一郎", Row(web.Html, "suzuki"));
			Assert.DoesNotContain("山田", web.Html);
		}

		[Fact]
		public void SortListByColumn()
		{
			WebSession web = OpenBoard("yamada");
			Assert.True(Position(web.Html, "yamada") < Position(web.Html, "sato"));

			// 氏名 (カナ) の見出し: 昇順、もう一度で降順
			web.PostBack("dgScheduleList$ctl00$ctl00", "");
			Assert.True(Position(web.Html, "sato") < Position(web.Html, "yamada"));
			Assert.Contains("images/s_down.gif", web.Html);
			web.PostBack("dgScheduleList$ctl00$ctl00", "");
			Assert.True(Position(web.Html, "yamada") < Position(web.Html, "sato"));
			Assert.Contains("images/s_up.gif", web.Html);
		}

		[Fact]
		public void SetStatusInOneClickFromTheMenu()
		{
			WebSession web = OpenBoard("yamada");
			// The ctrlMenu argument has the form command:employee ID, so one postback applies the
			// first condition item to sato's row.
			web.PostBack("ctrlMenu", "Condition1:sato");
			Assert.Contains(">予定あり</td>", Row(web.Html, "sato"));
			Assert.Equal("予定あり", Db.Scalar("SELECT Condition FROM Schedules WHERE EmployeeID = 'sato'"));
		}

		[Fact]
		public void EditStatusInThePanel()
		{
			WebSession web = OpenBoard("sato");
			web.PostBack("ctrlMenu", "EditCondition:sato");
			Assert.Contains("id=\"ctrlScheduleEdit_lblName\">佐藤　花子</span>", web.Html);

			web.Click("ctrlScheduleEdit$btnUpdate", "ctrlScheduleEdit$radioCondition", "外出中",
				"ctrlScheduleEdit$ddlReturnTime", "15:30", "ctrlScheduleEdit$txtMemo", "客先訪問");
			string row = Row(web.Html, "sato");
			Assert.Contains(">外出中</td>", row);
			Assert.Contains(">15:30</td>", row);
			Assert.Contains(">客先訪問</td>", row);
		}

		[Fact]
		public void FailingRequestShowsTheErrorPage()
		{
			WebSession web = OpenBoard("yamada");
			// An ID with no employee makes the edit command fail, and the site redirects to its
			// error page with the invalid-index message.
			web.PostBack("ctrlMenu", "EditCondition:nobody");
			Assert.Contains("Error.aspx", web.Url);
			Assert.Contains("不正な配列インデックス", web.Html);
		}
	}
}
