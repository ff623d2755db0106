/*
 * Appends timestamped text blocks to a log file named by the ErrLogPath app setting. The exception
 * overload formats the message and stack trace and passes them to the text overload.
 */
using System;
using System.IO;
using System.Configuration;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// Summary description for Logger.
	/// </summary>
	public class Logger
	{
		public Logger()
		{
		}

		/// <summary>
		/// テキストファイルを書き込みます
		/// </summary>
		/// <param name="text">書き込みテキスト</param>
		public static void Write(string text)
		{
			string strErrorLogPath = ConfigurationSettings.AppSettings["ErrLogPath"];
			// Without the setting nothing is written and no error is raised.
			if(strErrorLogPath !=  null)
			{
				// The true argument appends to an existing file and creates the file when it is
				// missing.
				StreamWriter sw = new StreamWriter(strErrorLogPath, true);
				sw.WriteLine("DateTime : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
				sw.WriteLine(text);
				sw.WriteLine("-----------------------------------------------------------------\n");
				sw.Close();
			}
		}

		/// <summary>
		/// 例外情報をテキストファイルに書き込みます
		/// </summary>
		/// <param name="ex">例外</param>
		public static void Write(Exception ex)
		{
			string strText = "";
			strText += "Message : " + ex.Message + "\n";
			strText += "StackTrace : " + "\n" + ex.StackTrace + "\n";
			Write(strText);
		}
	}
}
