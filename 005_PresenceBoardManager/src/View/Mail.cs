/*
 * Builds an HTML report of logged database changes from a DataSet and mails it to each configured
 * recipient. The DataSet needs a PBLOGList table of change entries (TableName, CommandType, LogID,
 * TimeStamp) and a PBLOG<name> table per logged table whose value columns each have a matching
 * _OLD column. GetBody walks four table names and three command types. For each non-empty group it
 * emits a count line and a table of header and detail rows. SendDeliminated reads Recipients, From
 * and Smtp from app settings and sends one mail per recipient.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Configuration;
using System.Web.Mail;

namespace PresenceBoardManager.View
{
	public class Mail
	{
		private DataSet dsLogs = null;
		/// <summary>
		/// The order of these two arrays sets the section and group order in the report.
		/// </summary>
		private string[] strCommands = new string[]{ "INSERT", "UPDATE", "DELETE" };
		private string[] strTableNames = new string[]{ "Admins", "Employees", "Organizations", "Titles" };
		private const string TBL_PB_ADMINS			= "PBLOGAdmins";
		private const string TBL_PB_EMPLOYEES		= "PBLOGEmployees";
		private const string TBL_PB_ORGANIZATIONS	= "PBLOGOrganiztions";
		private const string TBL_PB_TITLES			= "PBLOGTitles";
		private const string TBL_PB_LIST			= "PBLOGList";

		public Mail( DataSet ds )
		{
			dsLogs = ds;
		}
		private string GetBody()
		{
			string strBody = "";
			// PBLOGList must be present, otherwise the Rows access below fails.
			DataTable dtList = dsLogs.Tables[ TBL_PB_LIST ];

			//レコード数の取得
			strBody = GetFirstMsg( dtList.Rows.Count );
			// With no entries, the body is only the unchanged-database message.
			if( dtList.Rows.Count == 0 ) return strBody;

			foreach( string strTableName in strTableNames )
			{
				strBody += "<BR>" + GetTableName( strTableName );
				foreach( string strCommand in strCommands )
				{
					// Example: Employees with UPDATE selects list rows whose TableName is
					// 'Employees' and CommandType is 'UPDATE'.
					string strSelect = "TableName='" + strTableName + "' AND CommandType='" + strCommand + "'";
					DataRow[] drs = dtList.Select( strSelect );
					if( drs.Length > 0 )
					{
						strBody += GetRecordCount( strCommand, drs.Length );
						if( drs.Length > 0 )
						{
							//ヘッダ部の取得
							string strHeader = GetHeader( strTableName );

							//下線部の取得
							string strLine = GetLine( strTableName );

							//各データ部の取得
							string strDetails = GetDetails( drs );

							// Header and detail rows share one table, so the Time header lines up
							// with the time cell GetEditedInfo appends.
							strBody += new HtmlTag( strHeader + strDetails ).Table();
						}
					}
				}
			}
			return strBody;
		}
		private string GetFirstMsg( int count )
		{
			string strMsg = "";
			if( count == 0 )
				strMsg = new HtmlTag( "PresenceBoardのDBは変更されていません。" ).Td( 0, "", "" );
			else
				strMsg = new HtmlTag( "PresenceBoardのDBが更新されました。" ).Td( 0, "", "" );
			strMsg = new HtmlTag( strMsg ).Tr();
			strMsg = new HtmlTag( strMsg ).Table();
			return strMsg;
		}
		private string GetTableName( string strTableName )
		{
			string strTable = "[" + strTableName + "テーブル]";
			strTable = new HtmlTag( strTable ).B();
			strTable = new HtmlTag( strTable ).Td( 0, "", "" );
			strTable = new HtmlTag( strTable ).Tr();
			strTable = new HtmlTag( strTable ).Table();
			return strTable;
		}
		private string GetRecordCount( string strCommand, int intLen )
		{
			// Example: three INSERT entries give the INSERT label, a full-width space and a tab,
			// then 3 and the count unit.
			string strCount = "・レコードの" + GetCommandName( strCommand ) + "\u3000\t" + intLen + "件";
			strCount = new HtmlTag( strCount ).Td( 0, "", "" );
			strCount = new HtmlTag( strCount ).Tr();
			strCount = new HtmlTag( strCount ).Table();
			return strCount;
		}
		private string GetHeader( string strTableName )
		{
			string strHeader = "";
			foreach( DataColumn dc in dsLogs.Tables["PBLOG" + strTableName].Columns )
			{
				// Ordinal 0 is skipped and only odd ordinals are shown. Their names are also used
				// to find the _OLD partner in GetEditedInfo.
				if( dc.Ordinal > 0 && dc.Ordinal % 2 > 0 )
				{
					// The last odd columns are dropped except for Admins. With 9 columns (0–8),
					// Count-2 is 7, so headers come from ordinals 1, 3 and 5, or also 7 for
					// Admins.
					if( dsLogs.Tables["PBLOG" + strTableName].Columns.Count - 2 > dc.Ordinal || strTableName == "Admins" )
						strHeader += new HtmlTag( dc.ColumnName ).Td( 0, "Silver", "center" );
				}
			}
			strHeader += new HtmlTag( "Time" ).Td( 0, "Silver", "" );
			strHeader = new HtmlTag( strHeader ).Tr();
			return strHeader;
		}
		private string GetLine( string strTableName )
		{
			// The span covers every column of the log table, not just the displayed ones.
			int colSpan = dsLogs.Tables["PBLOG" + strTableName].Columns.Count;
			string line = "<HR>";
			line = new HtmlTag( line ).Td( colSpan, "", "" );
			line = new HtmlTag( line ).Tr();
			return line;
		}
		private string GetCommandName( string strCommandTyep )
		{
			// Any command other than INSERT or UPDATE gets the delete label.
			if( strCommandTyep == "INSERT" )
				return( "新規" );
			else if( strCommandTyep == "UPDATE" )
				return( "更新" );
			else
				return( "削除" );
		}
		private string GetDetails( DataRow[] drs )
		{
			string strDetails = "";
			foreach( DataRow dr in drs )
			{
				string strTableName = dr["TableName"].ToString();
				string strUpdTime = dr["TimeStamp"].ToString();
				string strLogID = dr["LogID"].ToString();
				string strCommand = dr["CommandType"].ToString();

				//各テーブルのレコードの取得
				strDetails += GetEditedInfo( strTableName, strLogID, strCommand, strUpdTime );
			}
			return strDetails;
		}
		private string GetEditedInfo( string strTableName, string strLogID, string strCommand, string strDateTime )
		{
			string strInfo = "";
			bool bChanged = false;
			// Only the first detail row with this LogID is used, and with none the entry adds
			// nothing.
			DataRow[] drs = dsLogs.Tables["PBLOG" + strTableName].Select( "LogID='" + strLogID + "'" );
			if( drs.Length == 0 ) return strInfo;
			foreach( DataColumn dc in dsLogs.Tables["PBLOG" + strTableName].Columns )
			{
				if( dc.Ordinal > 0 && dc.Ordinal % 2 > 0 )
				{
					if( dsLogs.Tables["PBLOG" + strTableName].Columns.Count - 2 > dc.Ordinal || strTableName == "Admins" )
					{
						//コマンド逆転
						string strColumnName = ( strCommand == "DELETE" ) ? dc.ColumnName + "_OLD" : dc.ColumnName;
						string strValue = drs[0][strColumnName].ToString();
						string strOldValue = drs[0][dc.ColumnName + "_OLD"].ToString();
						if( strValue != strOldValue )
							bChanged = true;

						// INSERT and DELETE show one value, and a changed UPDATE column shows
						// "new(old)" in red. Unchanged UPDATE columns show the old value.
						if( strCommand == "INSERT" || strCommand == "DELETE" )
						{
							strInfo += new HtmlTag( strValue ).Td( 1, "#fdf5e6", "" );;
						}
						else if( strCommand == "UPDATE" && strValue != strOldValue )
						{
							strInfo += new HtmlTag( new HtmlTag( strValue + "(" + strOldValue + ")" ).FONT( 3, "Red" ) ).Td( 1, "#fdf5e6", "" );
						}
						else
						{
							strInfo += new HtmlTag( strOldValue ).Td( 1, "#fdf5e6", "" );;
						}
					}
				}
			}
			// An UPDATE whose displayed columns all match their _OLD values produces no row.
			// TimeStamp must parse as a DateTime, and only its time of day is shown.
			if( bChanged || strCommand != "UPDATE" )
			{
				strInfo += new HtmlTag( DateTime.Parse( strDateTime ).TimeOfDay.ToString() ).Td( 1, "#fdf5e6", "" );;
				return new HtmlTag( strInfo ).Tr();
			}
			return "";
		}
		public bool SendDeliminated()
		{
			string Subject = "[メンテナンスデータ変更ログ報告] " + DateTime.Now;
			string strRecip = ConfigurationSettings.AppSettings["Recipients"];
			string strFrom = ConfigurationSettings.AppSettings["From"];

			try
			{
				string[] strTo = null;
				char[] c = new char[]{',',';','\t'};
				// Example: "a;b,,c" yields a, b, an empty piece and c, and the empty piece is
				// skipped. A missing Recipients setting makes Split throw inside the try.
				strTo = strRecip.Split( c );
				foreach( string str in strTo )
				{
					if( str != "" && str != null )
					{
						// The body is rebuilt for every recipient, and a failure stops the loop,
						// so later recipients receive nothing.
						SendMail( strFrom, str, Subject, GetBody() );
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure, including SMTP errors, is reported as a settings problem with the
				// original kept as the inner exception.
				throw new Exception("アプリケーション設定ファイル内のメール関連の項目のvalueが正しく設定されているかご確認ください。", ex);
			}
			return true;
		}
		private string GetSpan()
		{
			DataTable dt = dsLogs.Tables[TBL_PB_LIST];
			DateTime dtFrom;
			DateTime dtTo;
			string strSpan;

			if( dt.Rows.Count > 0 )
			{
				// The range comes from the first and last list rows in table order, reduced to
				// dates.
				dtFrom = DateTime.Parse( dt.Rows[0]["TimeStamp"].ToString() ).Date;
				dtTo = DateTime.Parse( dt.Rows[dt.Rows.Count - 1]["TimeStamp"].ToString() ).Date;
				strSpan = dtFrom.Year + "/" + dtFrom.Month + "/" + dtFrom.Day;
				// Example: rows on two different days give the first date as year/month/day, then
				// " ～ " and the full DateTime text of the last date.
				if( dtFrom != dtTo ) strSpan = strSpan + " ～ " + dtTo;

				return strSpan;
			}
			// An empty list falls back to today's date string.
			return DateTime.Today.ToString();;
		}

		private DataSet MakeDataSet()
		{
			// Create a dataset
			DataSet mailSet = new DataSet();
			// Builds a Recipients table with string columns Recipient and Sent.
			mailSet.Tables.Add("Recipients");
	
			// Add two columns to the table
			mailSet.Tables[0].Columns.Add("Recipient",Type.GetType("System.String"));
			mailSet.Tables[0].Columns.Add("Sent",Type.GetType("System.String"));
			return mailSet;
		}
		private string SendMail(string from, string to, string subject, string body)
		{
			try
			{
				MailMessage msg = new MailMessage();
				msg.From = from;
				msg.To = to;
				msg.Subject = subject;
				msg.Body = body;
				msg.BodyFormat = MailFormat.Html;	//	HTMLメール形式
				string smtp = ConfigurationSettings.AppSettings["Smtp"];
				// SmtpServer is a static setting, so it is reassigned from config before every
				// send.
				System.Web.Mail.SmtpMail.SmtpServer = smtp;
				System.Web.Mail.SmtpMail.Send(msg); // Sends a message
				return "Sent";
			}
			catch(Exception em)
			{
				throw em;
			}
		}
	}
}
