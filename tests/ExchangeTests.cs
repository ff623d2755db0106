/*
 * Checks that meetings from the calendar file are merged into the presence list. The test adds an
 * organisation and three employees, appends busy periods for them, records manual statuses at
 * chosen times and reads each employee's row on the list page.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using PresenceBoard.Controller.DB;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// Exchange の空き時間情報を在席一覧に重ねる (UseExchange = True、stubs/Exchange)
	/// </summary>
	public class ExchangeTests
	{
		[Fact]
		public void CurrentMeetingsFromExchangeShowOnTheBoard()
		{
			WebData.Ensure();
			WebData.AddOrg("150", "100", "企画部", "キカクブ", 5);
			WebData.AddEmployee("meet1", "150", "会議", "一", "カイギ", "イチ", "Kaigi", "Ichi", "", Guid.Empty, 1);
			WebData.AddEmployee("meet2", "150", "会議", "二", "カイギ", "ニ", "Kaigi", "Ni", "", Guid.Empty, 2);
			WebData.AddEmployee("meet3", "150", "会議", "三", "カイギ", "サン", "Kaigi", "San", "", Guid.Empty, 3);

			// meet1, meet2 は今の時刻に会議中、meet3 は明日だけ予定がある
			DateTime now = DateTime.Now;
			string format = "yyyy-MM-ddTHH:mm";
			// The file name comes from the ExchangeCalendar setting, resolved against the test
			// base directory; lines are appended, so entries from earlier runs stay in the file.
			string path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationSettings.AppSettings["ExchangeCalendar"]));
			// Each line holds the address, start, end, busy status and subject separated by tabs,
			// with times to the minute.
			File.AppendAllText(path,
				"meet1@example.com\t" + now.AddMinutes(-20).ToString(format) + "\t" + now.AddMinutes(60).ToString(format) + "\tBusy\t会議\n"
				+ "meet2@example.com\t" + now.AddMinutes(-20).ToString(format) + "\t" + now.AddMinutes(60).ToString(format) + "\tBusy\t会議\n"
				+ "meet3@example.com\t" + now.AddDays(1).ToString(format) + "\t" + now.AddDays(1).AddHours(1).ToString(format) + "\tBusy\t会議\n");

			// meet1 は会議の前、meet2 は会議の開始後、meet3 は今、手で状況を登録した
			Assert.True(new Schedules().UpdateSchedule("meet1", "", "在席", "", now.AddHours(-3)));
			Assert.True(new Schedules().UpdateSchedule("meet2", "", "来客中", "応接室", now));
			Assert.True(new Schedules().UpdateSchedule("meet3", "", "外出中", "", now));

			WebSession web = new WebSession("yamada");
			web.Get("ScheduleList.aspx?OrganizationID=150");
			// meet1's status is three hours old and its meeting began twenty minutes ago, so the
			// meeting replaces it. meet2's status was set after its meeting began and is kept, as
			// is meet3's, whose meeting lies a day ahead.
			Assert.Contains(">予定あり(M)</td>", BoardTests.Row(web.Html, "meet1"));
			Assert.Contains(">来客中</td>", BoardTests.Row(web.Html, "meet2"));
			Assert.Contains(">応接室</td>", BoardTests.Row(web.Html, "meet2"));
			Assert.Contains(">外出中</td>", BoardTests.Row(web.Html, "meet3"));
		}
	}
}
