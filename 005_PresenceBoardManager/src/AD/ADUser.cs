/*
 * Holds one directory user's attributes as strings. FromSearchResult fills them from a
 * DirectorySearcher result. Single-valued attributes are copied through GetSearchResultProperty,
 * which takes the first value or "". Mail2 is taken from a prefixed proxy address, and the kana
 * and English names are parsed out of the description text. Manager keeps the raw manager
 * attribute, which ADUsers.InsertToDB later parses to resolve a manager ID.
 */
using System.Text.RegularExpressions;
using System.DirectoryServices;

namespace PresenceBoardManager.AD
{
	/// <summary>
	/// ディレクトリからとってくるユーザー情報。
	/// </summary>
	public class ADUser
	{

		public string ID
		{
			get
			{
				return strID;
			}
			set
			{
				strID = value;
			}
		}

		public string Alias
		{
			get
			{
				return strAlias;
			}
			set
			{
				strAlias = value;
			}
		}

		public string Title
		{
			get
			{
				return strTitle;
			}
			set
			{
				strTitle = value;
			}
		}

		public string FamilyName
		{
			get
			{
				return strFamilyName;
			}
			set
			{
				strFamilyName = value;
			}
		}

		public string FamilyNameE
		{
			get
			{
				return strFamilyNameE;
			}
			set
			{
				strFamilyNameE = value;
			}
		}

		public string FamilyNameKANA
		{
			get
			{
				return strFamilyNameKANA;
			}
			set
			{
				strFamilyNameKANA = value;
			}
		}

		public string GivenName
		{
			get
			{
				return strGivenName;
			}
			set
			{
				strGivenName = value;
			}
		}

		public string GivenNameE
		{
			get
			{
				return strGivenNameE;
			}
			set
			{
				strGivenNameE = value;
			}
		}

		public string GivenNameKANA
		{
			get
			{
				return strGivenNameKANA;
			}
			set
			{
				strGivenNameKANA = value;
			}
		}

		public string Phone1
		{
			get
			{
				return strPhone1;
			}
			set
			{
				strPhone1 = value;
			}
		}

		public string Phone2
		{
			get
			{
				return strPhone2;
			}
			set
			{
				strPhone2 = value;
			}
		}

		public string Mail1
		{
			get
			{
				return strMail1;
			}
			set
			{
				strMail1 = value;
			}
		}

		public string Mail2
		{
			get
			{
				return strMail2;
			}
			set
			{
				strMail2 = value;
			}
		}

		public string Manager
		{
			get
			{
				return strManager;
			}
			set
			{
				strManager = value;
			}
		}

		public string OrganizationName
		{
			get
			{
				return strOrganizationName;
			}
			set
			{
				strOrganizationName = value;
			}
		}

		/// <summary>
		/// Every field starts as an empty string, so an attribute that is absent or unmatched reads
		/// as "" and never as null.
		/// </summary>
		private string strID	=	"";
		private string strAlias	=	"";
		private string strTitle	=	"";

		private	string	strFamilyName		=	"";
		private	string	strFamilyNameE		=	"";
		private	string	strFamilyNameKANA	=	"";

		private	string	strGivenName		=	"";
		private	string	strGivenNameE		=	"";
		private	string	strGivenNameKANA	=	"";

		private	string	strPhone1			=	"";
		private	string	strPhone2			=	"";
		private	string	strMail1			=	"";
		private	string	strMail2			=	"";

		private	string	strManager			=	"";
		private	string  strOrganizationName	=	"";



		public static ADUser FromSearchResult(SearchResult sr)
		{
			ADUser user = new ADUser();

            // The account name becomes ID, which ADUsers.InsertToDB writes as @EmployeeID and also
            // as @ManagerID for users whose manager resolves to this user.
            user.ID = GetSearchResultProperty(sr, "samaccountname");
            // The raw distinguished name is kept here; only InsertToDB splits it into family and
            // given name.
            user.Manager = GetSearchResultProperty(sr, "manager");
            user.Alias = GetSearchResultProperty(sr, "mailnickname");
            user.Title = GetSearchResultProperty(sr, "title");
            user.FamilyName = GetSearchResultProperty(sr, "sn");
            user.GivenName = GetSearchResultProperty(sr, "givenname");
            user.Phone2 = GetSearchResultProperty(sr, "mobile");
            user.Phone1 = GetSearchResultProperty(sr, "telephonenumber");
            user.Mail1 = GetSearchResultProperty(sr, "mail");
            user.OrganizationName = GetSearchResultProperty(sr, "department");

            
            // Takes the first proxy address that starts with "Mail2:" in any letter case.
            // Substring(6) drops exactly that six-character prefix, so "MAIL2:xyz" gives "xyz". If
            // no entry matches, Mail2 stays "".
            if (sr.Properties["proxyaddresses"] != null)
            {
                foreach (object str in sr.Properties["proxyaddresses"])
                {
                    string val = str.ToString();
                    if (Regex.IsMatch(val, "^Mail2:",RegexOptions.IgnoreCase))
                    {
                        user.Mail2 = val.Substring(6);
                        break;
                    }
                }
            }
            
			if (sr.Properties["description"] != null && sr.Properties["description"].Count > 0)
			{
				string description = sr.Properties["description"][0].ToString();
				// Only the first description value is read. It must look like "A B (C D)", where A
				// becomes FamilyNameKANA, B becomes GivenNameKANA, C becomes FamilyNameE and D
				// becomes GivenNameE. The separators must be ASCII spaces, while the parentheses
				// may be ASCII or full-width. On no match, all four fields stay "".
				string pattern = @"^ *([^ ]+) +([^ \(（]+) *[\(（] *([^ ]+) +([^ ]+) *[\)）]";
				Match m = Regex.Match(description,pattern);
				if (m.Success)
				{
					user.FamilyNameKANA = m.Groups[1].Value;
					user.GivenNameKANA  = m.Groups[2].Value;
					user.FamilyNameE    = m.Groups[3].Value;
					user.GivenNameE     = m.Groups[4].Value;
							
				}
			}
			return user;
		}

        /// <summary>
        /// Returns the first value's text, or "" when the key is absent or has no values, so it
        /// never returns null. Any further values of a multi-valued attribute are ignored.
        /// </summary>
        private static string GetSearchResultProperty(SearchResult sr, string key)
        {
            string val = "";

            if (sr.Properties[key] != null && sr.Properties[key].Count > 0)
                val = sr.Properties[key][0].ToString();

            return val;

        }

    }
}
