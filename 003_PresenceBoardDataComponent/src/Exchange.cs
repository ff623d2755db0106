using System;
using System.Net;
using System.IO;
using System.Xml;

namespace PresenceBoard.DataComponent
{
	/// <summary>
	/// Asks a mail server's public folder for one person's free/busy string over a time range.
	/// </summary>
	public class Exchange
	{
		private ICredentials credRequest = null;
		private string strServer = null;
		private Exception exLast = null;

		public Exchange()
		{
		}

		public Exchange(string server)
		{
			strServer = server;
		}

		public ICredentials Credentials
		{
			set
			{
				credRequest = value;
			}
			get
			{
				return credRequest;
			}
		}

		public string ServerName
		{
			set
			{
				strServer = value;
			}
			get
			{
				return strServer;
			}
		}

		public Exception LastException
		{
			get
			{
				return exLast;
			}
		}

		public string GetFreeBusy(string strEmailAddress, DateTime dtStart, DateTime dtEnd, int interval)
		{
			// HTTPS, so the credentials sent with the request travel encrypted.
			string pubUrl = @"https://" + strServer + @"/public/";
			WebResponse resFB = null;

			try                  
			{
				//add the basic components of the request
				string uriRequest = pubUrl + "?Cmd=freebusy";
				// The local time is formatted with a literal Z and seconds forced to 00. It is not
				// converted to UTC first, so pass UTC values.
				uriRequest += "&start=" + dtStart.ToString("yyyy-MM-ddTHH:mm:00Z");
				uriRequest += "&end=" + dtEnd.ToString("yyyy-MM-ddTHH:mm:00Z");
				uriRequest += "&interval=" + Convert.ToString(interval);

				//add the email address of the person whose free/busy data you wish to retrieve
				uriRequest += "&u=SMTP:" + strEmailAddress;


				//creat the HttpWebRequest
				HttpWebRequest wrFB = (HttpWebRequest)WebRequest.Create(uriRequest);

				//contenttype of the request is Xml no matter what. However, the content is actually ASCII
				wrFB.ContentType = @"text/xml";

				wrFB.Credentials = credRequest;
				// Sends credentials on the first request instead of waiting for a challenge.
				wrFB.PreAuthenticate = true;

				//set the user agent string
				wrFB.UserAgent = @"Mozilla/4.0 (compatible; MSIE 5.01; Windows NT)";

				//set the request method to GET
				wrFB.Method = "GET";

				//set the timeout to 30 seconds
				wrFB.Timeout = 30000;

				//get the response from the website
				resFB = wrFB.GetResponse();

				//retrieve the responsestream
				Stream FBxmlResponse = resFB.GetResponseStream();

				//create a new streamreader from the stream
				StreamReader srFB = new StreamReader(FBxmlResponse,System.Text.Encoding.ASCII);

				//dump all the responsestream into a string
				string strResult = srFB.ReadToEnd();

				//create a new XmlDocument
				XmlDocument xmldoc = new XmlDocument();
				// Leaves external DTDs and entities unresolved while the response is parsed.
				xmldoc.XmlResolver = null;

				xmldoc.LoadXml(strResult);

				//close the streamreader
				srFB.Close();

				//release the responsestream
				FBxmlResponse.Close();

				//find the free/busy data of the requested address
				XmlNamespaceManager manager = new XmlNamespaceManager(xmldoc.NameTable);
				manager.AddNamespace("a","WM");
				// The address is also pasted into the XPath, so a double quote in it breaks the
				// query.
				string xPathQuery = "//a:item[a:email= \"" + strEmailAddress + "\" ]";
				XmlNode FBNode = xmldoc.SelectSingleNode(xPathQuery , manager);
				// If no item matches, FBNode is null and the NullReferenceException is caught
				// below.
				return FBNode.SelectSingleNode("a:fbdata" , manager).InnerText;
			}
			catch(Exception ex)
			{
				exLast = ex;
			}
			finally
			{
				// Releases the connection also when reading or parsing the response failed.
				if(resFB != null) resFB.Close();
			}

			// Any failure, including no match, returns an empty string; check LastException to
			// tell these apart.
			return "";
		}

	}
}
