/*
 * Runs SQL scripts embedded in the assembly against a SQL Server named by setup parameters, as
 * part of an installer. Install passes the svname, newcreate and validmsg parameters to
 * AddDBTable, which picks the scripts. Database and table scripts run only when newcreate is "1",
 * procedures always run, and a trigger is created or dropped depending on validmsg. ExecuteSqlFile
 * splits each script on GO lines, and ExecuteSql sends each batch over a new Windows-authenticated
 * connection.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;


namespace DBInstaller
{
	[RunInstaller(true)]
	public class DBInstaller : Installer 
	{
		private System.ComponentModel.IContainer components;

		public DBInstaller()
		{
			//このメソッド呼び出しは、デザイナで必要です。
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) 
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		protected void AddDBTable(string strSVName , string strNew , string strMsg)
		{
			//セットアップ時、指定サーバにDBがなければ新規作成する
			//チェックボックスがONならトリガー有効化
			try
			{
				// Only the exact string "1" counts; a missing (null) or other value skips
				// creation, so PresenceBoard must already exist.
				if(strNew == "1")
				{
					//指定したSQLServerに既存のデータベースが無いのでsql文を実行しdb・テーブル・格納プロシージャそトリガーをつくる
					ExecuteSqlFile(strSVName , "master" , "CreateDB.txt");
					// These must follow the master script, because they connect with PresenceBoard
					// as the initial catalog.
					ExecuteSqlFile(strSVName , "PresenceBoard" , "CreateTable.txt");
					ExecuteSqlFile(strSVName , "PresenceBoard" , "pb_dl.txt");
				}

				//一旦を格納プロシージャを削除して新規作成
				ExecuteSqlFile(strSVName , "PresenceBoard" , "CreateProcedures.txt");

				// Either the create or the drop script runs on every install, so the trigger state
				// follows validmsg each time.
				if(strMsg == "1")
				{
					ExecuteSqlFile(strSVName , "PresenceBoard" , "CreateTrigger.txt");
				}
				else
				{
					ExecuteSqlFile(strSVName , "PresenceBoard" , "DropTrigger.txt");
				}
			}
			catch (Exception e)
			{
				throw new Exception("データベース異常が起きました。以下を確認し、再インストールを行ってください。\r\nエラーが続くようであれば、SQL Serverを再起動してください。\r\n1.指定したSQL Serverが存在し、アクセスする権限があるか？\r\n2.「バージョンアップ」を選択した場合、既存のPresenceBoardデータベースが存在するか？" );
			}

		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver); 
			AddDBTable(Context.Parameters["svname"] , Context.Parameters["newcreate"] , Context.Parameters["validmsg"]);
		}

		private void ExecuteSql( string ServerName, string DatabaseName, string Sql ) 
		{
			SqlConnection cnn = new SqlConnection();
			cnn.ConnectionString = "data source=" + ServerName +
				";initial catalog="+ DatabaseName +
				";integrated security=SSPI;";
			//統合セキュリティを有効にしたいのでintegrated security=SSPIを使用する

			SqlCommand cmd = new SqlCommand( Sql, cnn );
			// Each batch uses its own connection, and the finally block closes it even when the
			// batch throws.
			cmd.Connection.Open();
			try
			{
				cmd.Connection.ChangeDatabase( DatabaseName );
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		private void ExecuteSqlFile( string svName , string dbName , string Name)
		{
			//埋め込みリソースのSQLファイルをGO区切りで実行
			Assembly objExecAssembly = Assembly.GetExecutingAssembly();
			// The resource name is the assembly name, a dot, then the script file name.
			Stream objStream = objExecAssembly.GetManifestResourceStream (objExecAssembly .GetName().Name + "." + Name  );
			StreamReader objReader = new StreamReader (objStream);
			string strNowLine;
			string strSql = "";
      
      

			while ( objReader.Peek() != -1 )
			{
				strNowLine = objReader.ReadLine();
				// Only a line exactly equal to GO ends a batch, and that GO line is not sent;
				// lines after the last GO never run.
				if(strNowLine != "GO")
				{
					strSql = strSql + "\r\n" + strNowLine;
				}
				else
				{
					ExecuteSql( svName , dbName , strSql);
					strSql = "";
				}

			}
			objReader.Close();
		}
	}
}
