// Stand-in for IIS Windows sign-in. nginx checks the user against htpasswd and passes the name
// on as the REMOTE_USER server variable; this module makes that name the request's user, as IIS
// does for a Windows account. With no name the user stays anonymous.
using System;
using System.Security.Principal;
using System.Web;

namespace PresenceBoard.RemoteUser
{
	public class RemoteUserModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.AuthenticateRequest += new EventHandler(OnAuthenticateRequest);
		}

		private void OnAuthenticateRequest(object sender, EventArgs e)
		{
			HttpContext context = ((HttpApplication)sender).Context;
			string user = context.Request.ServerVariables["REMOTE_USER"];
			if (user != null && user != "")
			{
				context.User = new GenericPrincipal(new GenericIdentity(user, "Basic"), new string[0]);
			}
		}

		public void Dispose()
		{
		}
	}
}
