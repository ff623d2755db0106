/*
 * Exercises employee search, the employee card, the edit and registration form and the subordinate
 * list over HTTP. Tests submit forms through WebSession.Click, passing the button first and then
 * field name and value pairs. They then read the result page or the Employees table. What a user
 * may see or change depends on whether they are the employee, the employee's manager or the
 * pbadmin administrator.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// 社員検索、社員情報、社員情報の編集・登録、部下一覧を HTTP で使う
	/// </summary>
	public class EmployeePagesTests
	{
		public EmployeePagesTests()
		{
			// Runs before every test, since xUnit builds a new instance of the class per test.
			WebData.Ensure();
		}

		private static bool Listed(string html, string id)
		{
			// A result row is recognised by its click handler carrying the quoted employee ID; the
			// handler name is matched exactly as the page spells it.
			return html.Contains("SerachListOnClick(this,&quot;" + id + "&quot;)");
		}

		[Fact]
		public void SearchByNameAndByDetailsAndSortTheResults()
		{
			WebSession web = new WebSession("yamada");
			web.Get("PortalSearchForm.aspx");
			web.Click("ctrlEmployeeSearch$btnSearch", "ctrlEmployeeSearch$txtFamilyNameKNJ", "佐藤");
			Assert.Contains("SearchResultForm.aspx", web.Url);
			Assert.True(Listed(web.Html, "sato"));
			Assert.False(Listed(web.Html, "yamada"));

			// 詳細な項目 (所属) で検索
			web.Click("ctrlEmployeeSearch$btnExpand");
			// The family-name box is posted empty so that only the partial organisation name
			// filters this search.
			web.Click("ctrlEmployeeSearch$btnSearch", "ctrlEmployeeSearch$txtFamilyNameKNJ", "", "ctrlEmployeeSearch$txtOrgName", "開発");
			Assert.True(Listed(web.Html, "suzuki"));
			Assert.False(Listed(web.Html, "sato"));

			// 該当なしは空の一覧
			web.Click("ctrlEmployeeSearch$btnSearch", "ctrlEmployeeSearch$txtOrgName", "該当なし");
			// With no match the result grid is still rendered, only without rows.
			Assert.Contains("id=\"dgSearchResult\"", web.Html);
			Assert.DoesNotContain("SerachListOnClick", web.Html);

			// 全員を検索して氏名 (カナ) で並べ替え
			web.Click("ctrlEmployeeSearch$btnSearch", "ctrlEmployeeSearch$txtOrgName", "");
			// The postback target is taken from the header link whose text starts with the name
			// heading, so the test does not depend on the grid's generated control name.
			string header = Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">氏名").Groups[1].Value;
			web.PostBack(header, "");
			Assert.True(web.Html.IndexOf("&quot;sato&quot;") < web.Html.IndexOf("&quot;yamada&quot;"));
			web.PostBack(header, "");
			Assert.True(web.Html.IndexOf("&quot;yamada&quot;") < web.Html.IndexOf("&quot;sato&quot;"));

			// ダブルクリックで、見つけた社員の部門の在席一覧へ
			Assert.Contains("SerachListOnDblClick(this,&quot;110&quot;,&quot;sato&quot;,false)", web.Html);
			// Another user opens the frameset with the organisation and ID that the double-click
			// handler passes. Both values reach the list and tree frames, so the list marks that
			// employee's row.
			web = new WebSession("suzuki");
			web.Get("Default.aspx?OrganizationID=110&EmpID=sato");
			Assert.Contains("src=\"ScheduleList.aspx?OrganizationID=110&amp;EmpID=sato#sato\"", web.Html);
			Assert.Contains("src=\"TreeViewForm.aspx?OrganizationID=110&amp;EmpID=sato\"", web.Html);
			web.Get("ScheduleList.aspx?OrganizationID=110&EmpID=sato");
			Assert.Contains("class=\"ListSelected\"", BoardTests.Row(web.Html, "sato"));
		}

		[Fact]
		public void EmployeeCardShowsFieldsByTheViewersRights()
		{
			// 他の社員: 従業員番号は見えず、編集ボタンも無い
			WebSession web = new WebSession("suzuki");
			web.Get("EmployeeInfoForm.aspx?EmpID=sato");
			Assert.Contains("佐藤 花子", web.Html);
			Assert.Contains("<a href=\"EmployeeInfoForm.aspx?EmpID=yamada\">山田　太郎</a>", web.Html);
			Assert.DoesNotContain("従業員番号", web.Html);
			Assert.DoesNotContain("name=\"btnEdit\"", web.Html);

			// 上長: 従業員番号が見え、編集できる
			web = new WebSession("yamada");
			web.Get("EmployeeInfoForm.aspx?EmpID=sato");
			Assert.Contains("従業員番号", web.Html);
			// Spaces are removed before matching so that the spacing inside the generated script
			// call does not matter.
			Assert.Contains("PageShow(&quot;EmployeeInfoEditForm.aspx&quot;,&quot;sato&quot;", web.Html.Replace(" ", ""));

			// 上長のいない社員には上長のリンクが無い、写真の無い社員は代わりの画像
			web.Get("EmployeeInfoForm.aspx?EmpID=yamada");
			Assert.Contains("src=\"images/sorry.jpg\"", web.Html);
			// yamada has no manager, so the card may hold neither a link to another card nor a
			// link with an empty ID.
			Assert.DoesNotContain("EmployeeInfoForm.aspx?EmpID=\"", web.Html);
			Assert.DoesNotContain("<a href=\"EmployeeInfoForm.aspx", web.Html);

			web.Get("EmployeeInfoForm.aspx?EmpID=nobody");
			Assert.Contains("未登録の社員(nobody)", web.Html);

			// 上長が登録されていない社員
			WebData.AddEmployee("kimura", "120", "木村", "純", "キムラ", "ジュン", "Kimura", "Jun", "kato", Guid.Empty, 9);
			web.Get("EmployeeInfoForm.aspx?EmpID=kimura");
			Assert.Contains("<a href=\"EmployeeInfoForm.aspx?EmpID=kato\">未登録の社員(kato)</a>", web.Html);
		}

		[Fact]
		public void EditAsTheEmployeeAsTheBossAndAsAnAdministrator()
		{
			// 本人: 写真と電話を変更できる
			WebSession web = new WebSession("sato");
			web.Get("EmployeeInfoEditForm.aspx?EmpID=sato");
			// An employee editing their own record gets no alias box.
			Assert.DoesNotContain("txtAlias", web.Html);
			web.Click("btnEdit", "txtTelephone1", "03-2222-0002", "chkAllowPict", "on", "txtPictURL", "images/sato.jpg");
			// After saving, the response script sends the browser back to the same employee's
			// card.
			Assert.Contains("PageShow( \"EmployeeInfoForm.aspx\", \"sato\"", web.Html);
			Assert.Equal("03-2222-0002", Db.Scalar("SELECT Telephone1 FROM Employees WHERE EmployeeID = 'sato'"));
			web.Get("EmployeeInfoForm.aspx?EmpID=sato");
			Assert.Contains("src=\"images/sato.jpg\"", web.Html);

			// 上長: 部下の職種を変更できる
			web = new WebSession("yamada");
			web.Get("EmployeeInfoEditForm.aspx?EmpID=sato");
			web.Click("btnEdit", "txtJobDesc", "営業");
			Assert.Equal("営業", Db.Scalar("SELECT JobDesc FROM Employees WHERE EmployeeID = 'sato'"));

			// 管理者: エイリアスを変更できる
			web = new WebSession("pbadmin");
			web.Get("EmployeeInfoEditForm.aspx?EmpID=suzuki");
			web.Click("btnEdit", "txtAlias", "ichiro");
			Assert.Equal("ichiro", Db.Scalar("SELECT Alias FROM Employees WHERE EmployeeID = 'suzuki'"));
		}

		[Fact]
		public void RegisterNewEmployeesFromATemplate()
		{
			WebSession web = new WebSession("pbadmin");
			web.Get("EmployeeInfoEditForm.aspx?OrganizationID=120&IsNew=True&MainFrameUrl=EmployeeMoveForm.aspx");
			Assert.Contains("新規社員登録", web.Html);
			// 氏名の文字数の検証は、超えるまで表示されない
			Assert.Contains("<span id=\"cvlFamilyNameKNJ\" style=\"display:none;color:Red;\">", web.Html);

			// 一覧から選んだ社員をテンプレートにする
			web.Click("btnUseTemp", "ctrlDdlSelSerach$ddlSelect", "yamada");
			// The selected option may be rendered with either attribute order, so one form is
			// rewritten into the other before matching.
			Assert.Contains("value=\"yamada\" selected", web.Html.Replace("selected=\"selected\" value=\"yamada\"", "value=\"yamada\" selected"));
			web.Click("btnEdit", "txtEmployeeID", "tanaka", "txtAlias", "tanaka", "txtFamilyNameKNJ", "田中", "txtGivenNameKNJ", "次郎",
				"txtFamilyNameKANA", "タナカ", "txtGivenNameKANA", "ジロウ", "txtFamilyNameE", "Tanaka", "txtGivenNameE", "Jiro");
			// The new employee takes the template's organisation, 110, not the OrganizationID=120
			// from the query string.
			Assert.Equal("110", Db.Scalar("SELECT OrgID FROM Employees WHERE EmployeeID = 'tanaka'"));
			Assert.Equal("田中", Db.Scalar("SELECT FamilyNameKNJ FROM Employees WHERE EmployeeID = 'tanaka'"));

			// エイリアスで選ぶ
			web = new WebSession("pbadmin");
			web.Get("EmployeeInfoEditForm.aspx?OrganizationID=120&IsNew=True&MainFrameUrl=EmployeeMoveForm.aspx");
			// Searching by alias selects that employee as the template. The new employee then gets
			// sato's manager, which the card test shows is yamada.
			web.Click("ctrlDdlSelSerach$btnSerach", "ctrlDdlSelSerach$txtAlias", "sato");
			web.Click("btnUseTemp");
			web.Click("btnEdit", "txtEmployeeID", "ito", "txtAlias", "ito", "txtFamilyNameKNJ", "伊藤", "txtGivenNameKNJ", "三郎",
				"txtFamilyNameKANA", "イトウ", "txtGivenNameKANA", "サブロウ", "txtFamilyNameE", "Ito", "txtGivenNameE", "Saburo");
			Assert.Equal("yamada", Db.Scalar("SELECT ManagerID FROM Employees WHERE EmployeeID = 'ito'"));
		}

		[Fact]
		public void ListSubordinatesAndOpenOne()
		{
			WebSession web = new WebSession("yamada");
			web.Get("FollowerListForm.aspx?EmpID=yamada");
			Assert.Contains("山田 太郎", web.Html);
			// Both subordinates of yamada are listed with their double-click handlers.
			Assert.Contains("FollowerListOnDblClick(this,&quot;sato&quot;)", web.Html);
			Assert.Contains("FollowerListOnDblClick(this,&quot;suzuki&quot;)", web.Html);

			web.Get("EmployeeInfoForm.aspx?EmpID=sato");
			Assert.Contains("佐藤 花子", web.Html);
		}
	}
}
