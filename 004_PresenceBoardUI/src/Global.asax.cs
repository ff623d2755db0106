/*
 * Application class whose only active handler is `Application_Error`. It captures each unhandled
 * exception and stores it with `ApplicationList.SetLastError`, where the Error page later reads it
 * with `GetLastError`. All other application and session events are empty.
 */
namespace PresenceBoard.UI
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using PresenceBoard.Controller;

	public class Global : System.Web.HttpApplication
	{
		#region Designer で生成されたメソッド
		public Global()
		{
			InitializeComponent();
		}
	
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{
			// `Server.GetLastError` is read here, before anything clears the error; the stored
			// exception is often an `HttpUnhandledException` wrapper, which the Error page
			// unwraps.
			Exception ex = Server.GetLastError();

			ApplicationList appList = new ApplicationList();
			appList.SetLastError(ex);
		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
		#region Web フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
		#endregion
	}
}
