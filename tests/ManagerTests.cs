/*
 * Drives the Windows Forms manager in-process. It fills controls on the bulk-import and data-list
 * forms, clicks buttons through ManagerUi, and checks the staging tables, the production tables,
 * the site, the mail folder and the backup database. Each import writes BALKLOADDATA tables
 * suffixed with its effective date as yyyyMMdd. Applying a set, by button or by the /BALKLOAD
 * command, replaces the production tables with it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PresenceBoardManager;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// Manager (005): バルクデータの取込と反映、AD、変更履歴のメール、バックアップ
	/// </summary>
	public class ManagerTests
	{
		public ManagerTests()
		{
			WebData.Ensure();
		}

		private static string DataPath(string name)
		{
			// Sample XML files are read from the data folder under the test base directory.
			return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), name);
		}

		private static T Get<T>(object form, string name)
		{
			return ManagerUi.Get<T>(form, name);
		}

		/// <summary>社員一覧のタブを開き、組織ツリーで組織を選ぶ。</summary>
		private static void SelectOrg(FrmDataList frm, string orgID)
		{
			Get<TabControl>(frm, "tabList").SelectedTab = Get<TabPage>(frm, "tabEmployees");
			// DoEvents lets the form process the tab change before the tree node is selected.
			Application.DoEvents();
			TreeView orgs = Get<TreeView>(frm, "tvOrgs");
			orgs.SelectedNode = Node(orgs.Nodes, orgID);
		}

		private static TreeNode Node(TreeNodeCollection nodes, string orgID)
		{
			foreach (TreeNode node in nodes)
			{
				// Searches depth-first on the node Tag, which must hold a string or null; null
				// comes back when no node matches, and setting it clears the selection.
				TreeNode found = (string)node.Tag == orgID ? node : Node(node.Nodes, orgID);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static int Count(string sql)
		{
			return Convert.ToInt32(Db.Scalar(sql));
		}

		/// <summary>バルクデータインポート画面で XML を取り込む。</summary>
		private static List<string> Import(string path, int xmlType, bool useAD, DateTime date)
		{
			using (FrmSetBalkLoad frm = new FrmSetBalkLoad())
			{
				// The form is shown and pumped once so that its controls exist before they are
				// filled in; using disposes it after the run.
				frm.Show();
				Application.DoEvents();
				Get<TextBox>(frm, "txtXmlPath").Text = path;
				Get<ComboBox>(frm, "cmbXmlType").SelectedIndex = xmlType;
				Get<CheckBox>(frm, "chkUseAD").Checked = useAD;
				Get<MonthCalendar>(frm, "mcEffectiveDate").SetDate(date);
				// The run button is clicked inside ManagerUi.Run, whose returned strings the tests
				// read as the messages shown, with the outcome first.
				return ManagerUi.Run(delegate { Get<Button>(frm, "btnRun").PerformClick(); });
			}
		}

		[Fact]
		public void ImportStandardAndExcelXmlIntoDatedSetsAndStopAFileWithAMistake()
		{
			// Index 0 is used with the standard XML and 1 with the Excel one. Each case uses a
			// date of its own, because the tables are named after the effective date.
			Assert.Contains("処理が完了しました。", Import(DataPath("Standard.xml"), 0, false, new DateTime(2030, 1, 1)));
			Assert.Equal("110", Db.Scalar("SELECT OrgID FROM BALKLOADDATAEmployees20300101 WHERE EmployeeID = 'E001'"));
			Assert.Equal(2, Count("SELECT COUNT(*) FROM BALKLOADDATAOrganizations20300101"));
			Assert.Equal(3, Count("SELECT AdminLevel FROM BALKLOADDATAAdmins20300101"));

			Assert.Contains("処理が完了しました。", Import(DataPath("Excel2002.xml"), 1, false, new DateTime(2030, 1, 2)));
			Assert.Equal("210", Db.Scalar("SELECT OrgID FROM BALKLOADDATAEmployees20300102 WHERE EmployeeID = 'E201'"));
			Assert.Equal("0", Db.Scalar("SELECT OrgParentID FROM BALKLOADDATAOrganizations20300102 WHERE OrgID = '100'"));

			// 要素の間に空白のない XML も同じく読む
			string bad = Path.GetTempFileName();
			// Removing all whitespace between tags checks that reading does not depend on
			// whitespace nodes.
			File.WriteAllText(bad, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(DataPath("Standard.xml")), ">\\s+<", "><"));
			Assert.Contains("処理が完了しました。", Import(bad, 0, false, new DateTime(2030, 1, 5)));
			Assert.Equal("110", Db.Scalar("SELECT OrgID FROM BALKLOADDATAEmployees20300105 WHERE EmployeeID = 'E001'"));
			Assert.Equal("Manager", Db.Scalar("SELECT TitleNameE FROM BALKLOADDATATitles20300105"));

			File.WriteAllText(bad, File.ReadAllText(DataPath("Standard.xml")).Replace("<Gender>M</Gender>", "<Gender>X</Gender>"));
			// An invalid gender value stops the run and writes the error log in the start-up
			// folder. No staging table is left for that date.
			List<string> messages = Import(bad, 0, false, new DateTime(2030, 1, 4));
			Assert.Contains("不適切なデータを発見したため、処理を中断しました。", messages[0]);
			Assert.Contains("'X'は不正な値です。", File.ReadAllText(Path.Combine(Application.StartupPath, "BalkLoadErrorLog.txt")));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM sysobjects WHERE name LIKE 'BALKLOADDATA%20300104'"));

			// 役職の項目長の超過も止める
			File.WriteAllText(bad, File.ReadAllText(DataPath("Standard.xml")).Replace("<TitleNameE>Manager</TitleNameE>", "<TitleNameE>" + new string('M', 51) + "</TitleNameE>"));
			Assert.Contains("不適切なデータを発見したため、処理を中断しました。", Import(bad, 0, false, new DateTime(2030, 1, 6))[0]);
			File.Delete(bad);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM sysobjects WHERE name LIKE 'BALKLOADDATA%20300106'"));
		}

		[Fact]
		public void ImportEmployeesFromActiveDirectory()
		{
			Assert.Contains("処理が完了しました。", Import(DataPath("ForAD.xml"), 0, true, new DateTime(2030, 1, 3)));
			DataTable emps = Db.Query("SELECT e.*, t.TitleName FROM BALKLOADDATAEmployees20300103 e LEFT OUTER JOIN BALKLOADDATATitles20300103 t ON e.TitleID = t.TitleID ORDER BY EmployeeID");
			Assert.Equal(2, emps.Rows.Count);
			DataRow kobayashi = emps.Rows[0], takahashi = emps.Rows[1];
			Assert.Equal("100", kobayashi["OrgID"]);
			Assert.Equal("小林", kobayashi["FamilyNameKNJ"]);
			Assert.Equal("110", takahashi["OrgID"]);
			Assert.Equal("タカハシ", takahashi["FamilyNameKANA"]);
			Assert.Equal("Ken", takahashi["GivenNameE"]);
			Assert.Equal("ken.takahashi@example.net", takahashi["Mail2"]);
			Assert.Equal("部長", takahashi["TitleName"]);
		}

		[Fact]
		public void BrowseStagingSetsAndApplyThem()
		{
			Import(DataPath("Standard.xml"), 0, false, new DateTime(2030, 1, 5));
			try
			{
				using (FrmDataList frm = new FrmDataList())
				{
					frm.Show();
					ComboBox dates = Get<ComboBox>(frm, "cmbSelectDate");
					dates.SelectedValue = "20300105";
					// Setting SelectedValue from code does not raise SelectionChangeCommitted, so
					// its handler is invoked by name to load the chosen set.
					ManagerUi.Raise(frm, "cmbSelectDate_SelectionChangeCommitted", dates);
					TreeView orgs = Get<TreeView>(frm, "tvOrgs");
					Assert.Equal("本社", orgs.Nodes[0].Text);
					SelectOrg(frm, "110");
					DataTable emps = (DataTable)Get<DataGrid>(frm, "dgEmployee").DataSource;
					Assert.Equal("E001", emps.Rows[0]["EmployeeID"]);

					// 今すぐデータを反映: 本番のテーブルが置き換わり、サイトのキャッシュも消える
					ManagerUi.Run(delegate { Get<Button>(frm, "btnCreate").PerformClick(); });
					Assert.Equal(1, Count("SELECT COUNT(*) FROM Employees"));
					Assert.Equal("山田", Db.Scalar("SELECT FamilyNameKNJ FROM Employees WHERE EmployeeID = 'E001'"));
					Assert.Equal(0, Count("SELECT COUNT(*) FROM sysobjects WHERE name LIKE 'BALKLOADDATA%20300105'"));
				}
				string tree = new WebSession("pbadmin").Get("TreeViewForm.aspx");
				Assert.Contains(">営業部</a>", tree);
				Assert.DoesNotContain("開発部", tree);

				// /BALKLOAD は今日の日付のバルクデータを反映する
				Import(DataPath("Excel2002.xml"), 1, false, DateTime.Today);
				ManagerUi.Command("/BALKLOAD");
				Assert.Equal("中村", Db.Scalar("SELECT FamilyNameKNJ FROM Employees WHERE EmployeeID = 'E201'"));
				Assert.Equal(1, Count("SELECT COUNT(*) FROM Employees"));

				// 反映に失敗した実行はエラーログを残し、本番のテーブルは元のまま
				string today = DateTime.Today.ToString("yyyyMMdd");
				// Today's set gets empty copies of three tables and an Employees table holding
				// only EmployeeID, so applying it fails and the production rows must survive.
				foreach (string table in new string[] { "Titles", "Organizations", "Admins" })
				{
					Db.Query("SELECT * INTO BALKLOADDATA" + table + today + " FROM " + table + " WHERE 1 = 0");
				}
				Db.Query("CREATE TABLE BALKLOADDATAEmployees" + today + " (EmployeeID varchar(15))");
				// One second is taken off so that a log written within the same second still
				// counts as new.
				DateTime before = DateTime.Now.AddSeconds(-1);
				ManagerUi.Command("/BALKLOAD");
				string[] logs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*TaskScheduleErrLog.txt");
				Assert.Contains(logs, delegate(string f) { return File.GetLastWriteTime(f) >= before; });
				Assert.Equal("中村", Db.Scalar("SELECT FamilyNameKNJ FROM Employees WHERE EmployeeID = 'E201'"));
				Assert.Equal(1, Count("SELECT COUNT(*) FROM Employees"));
			}
			finally
			{
				// Restores the shared web data, because this test replaced the production tables.
				WebData.Ensure();
			}
		}

		private static string MailFolder
		{
			get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationSettings.AppSettings["MailFolder"])); }
		}

		/// <summary>受け取ったメールの本文 (新しいものから)。</summary>
		private static List<string> Mails()
		{
			List<string> mails = new List<string>();
			// Messages are read from the new subfolder, newest first by last write time; an empty
			// list comes back before any mail exists.
			string dir = Path.Combine(MailFolder, "new");
			if (!Directory.Exists(dir))
			{
				return mails;
			}
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(delegate(string a, string b) { return File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)); });
			foreach (string file in files)
			{
				mails.Add(File.ReadAllText(file));
			}
			return mails;
		}

		[Fact]
		public void ShowTheChangeLogAndMailIt()
		{
			WebData.Ensure();
			WebData.AddOrg("160", "100", "広報部", "コウホウブ", 6);
			// Earlier mails may already be present, so counts are compared with the number taken
			// before the test.
			int before = Mails().Count;
			using (FrmDataList frm = new FrmDataList())
			{
				frm.Show();
				Application.DoEvents();
				ManagerUi.Run(delegate { Get<MenuItem>(frm, "menuHistory").PerformClick(); });
				DataTable log = (DataTable)Get<DataGrid>(frm, "dgOrg").DataSource;
				// The history view lists the inserted organisation from the change log with
				// command type INSERT.
				Assert.Contains(log.Select("OrgName = '広報部'"), delegate(DataRow r) { return (string)r["CommandType"] == "INSERT"; });

				ManagerUi.Run(delegate { Get<Button>(frm, "btnCreate").PerformClick(); });
			}
			List<string> mails = Mails();
			// Sending the log is expected to add two mails and empty the log tables; the newest
			// mail contains the Organizations section with the new organisation.
			Assert.Equal(before + 2, mails.Count);
			Assert.Contains("[Organizationsテーブル]", mails[0]);
			Assert.Contains("広報部", mails[0]);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM PBLOGList"));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM PBLOGOrganizations"));

			// /LOG (大文字小文字は問わない)
			WebData.AddOrg("161", "100", "法務部", "ホウムブ", 7);
			ManagerUi.Command("/log");
			mails = Mails();
			// Two more mails arrive and the newest names the organisation added since.
			Assert.Equal(before + 4, mails.Count);
			Assert.Contains("法務部", mails[0]);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM PBLOGList"));
		}

		[Fact]
		public void BackUpAndBrowseBackups()
		{
			WebData.Ensure();
			string today = DateTime.Today.ToString("yyyyMMdd");
			using (FrmDataList frm = new FrmDataList())
			{
				frm.Show();
				Application.DoEvents();
				ManagerUi.Run(delegate { Get<MenuItem>(frm, "menuDbBackUp").PerformClick(); });
				ManagerUi.Run(delegate { Get<Button>(frm, "btnCreate").PerformClick(); });
				// The backup is a database named PBBACKUP plus today's date, queried through
				// three-part names, and it becomes the selected date in the list.
				Assert.Equal("山田", Db.Scalar("SELECT FamilyNameKNJ FROM PBBACKUP" + today + ".dbo.Employees WHERE EmployeeID = 'yamada'"));

				ComboBox dates = Get<ComboBox>(frm, "cmbSelectDate");
				Assert.Equal(today, dates.SelectedValue);
				SelectOrg(frm, "110");
				DataTable emps = (DataTable)Get<DataGrid>(frm, "dgEmployee").DataSource;
				Assert.Equal(1, emps.Select("EmployeeID = 'yamada'").Length);
			}

			// /BACKUP は今日のバックアップを作り直す
			WebData.AddEmployee("backup1", "110", "控", "一", "ヒカエ", "イチ", "Hikae", "Ichi", "", Guid.Empty, 30);
			ManagerUi.Command("/BACKUP");
			// backup1 was added after the first backup, so finding it shows that /BACKUP rebuilt
			// today's database.
			Assert.Equal("控", Db.Scalar("SELECT FamilyNameKNJ FROM PBBACKUP" + today + ".dbo.Employees WHERE EmployeeID = 'backup1'"));
		}
	}
}
