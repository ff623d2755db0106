using System;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Globalization;

namespace PresenceBoardManager.AD
{
	/// <summary>
	/// AD から取得した人員のリスト。
	/// </summary>
	public class ADUsers
	{
		// SearchResult オブジェクトから ADUser オブジェクトへの変換を行います。
		// 【関係式】
		//	ADUser.ID					SearchResult.samaccountname
		//	ADUser.Alias				SearchResult.mailnickname
		//	ADUser.Title				SearchResult.title
		//	ADUser.FamilyName			SearchResult.sn
		//	ADUser.GivenName			SearchResult.givenname

		private ArrayList alUsers;
		/// <summary>
		/// This field is static and shared. Each LoadFromAD call overwrites it, and InsertToDB
		/// reads whatever the last load stored.
		/// </summary>
		private static NameValueCollection nvcOrganizations = new NameValueCollection();
		
	
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private ADUsers()
		{
			alUsers = new ArrayList();
		}

		
		/// <summary>
		/// リストの末尾に新たなユーザーデータを追加します。
		/// </summary>
		/// <param name="newUser">新しいユーザー</param>
		public void Add(ADUser newUser)
		{
			alUsers.Add(	newUser	);
		}

		/// <summary>
		/// 指定された AD ユーザーをリストから削除します。
		/// </summary>
		/// <param name="newUser">削除するユーザー</param>
		public void Remove(ADUser newUser)
		{
			alUsers.Remove(newUser);
		}

		
		/// <summary>
		/// 指定されたインデックスにある ADUser オブジェクトを取得します。
		/// </summary>
		/// <param name="index">取得する ADUser オブジェクトのインデックス</param>
		/// <returns>取得された ADUser オブジェクト。</returns>
		public ADUser this[int index]
		{
			get
			{
				return (ADUser)alUsers[index];
			}
		}

		/// <summary>
		/// リストの含む AD ユーザーオブジェクトの数。
		/// </summary>
		public int Count
		{
			get
			{
				return alUsers.Count;
			}
		}


		/// <summary>
		/// SearchResult オブジェクトをもとに ADUsers オブジェクトを取得します。
		/// </summary>
		/// <param name="path">AD LDAP アドレス。</param>
		/// <param name="user">ユーザー。</param>
		/// <param name="password">パスワード。</param>
		/// <returns>ADUsers オブジェクト。</returns>
		public static ADUsers LoadFromAD(string path,string user,string password, NameValueCollection organizations)
		{

            // Stored for InsertToDB, which maps departments back to organisation IDs.
            nvcOrganizations = organizations;

			DirectoryEntry de = new DirectoryEntry(path,user,password);
            DirectorySearcher ds = new DirectorySearcher(de);
        


            // Builds an OR filter with one department clause per organisation full name. Each
            // value is escaped so that brackets or asterisks in a name are matched literally.
            string filter = "(|";
            foreach (string key in nvcOrganizations.Keys)
            {
                filter += "(department=" + EscapeFilterValue(nvcOrganizations[key]) + ")";
            }

            filter += ")";


            ds.Filter = filter;

            ds.PropertiesToLoad.Clear();
            ds.PropertiesToLoad.Add("manager");
            ds.PropertiesToLoad.Add("mailnickname");
            ds.PropertiesToLoad.Add("title");
            ds.PropertiesToLoad.Add("sn");
            ds.PropertiesToLoad.Add("givenname");
            ds.PropertiesToLoad.Add("samaccountname");
            ds.PropertiesToLoad.Add("mobile");
            ds.PropertiesToLoad.Add("description");
            ds.PropertiesToLoad.Add("telephonenumber");
            ds.PropertiesToLoad.Add("proxyaddresses");
            ds.PropertiesToLoad.Add("mail");
            ds.PropertiesToLoad.Add("mobile");
            ds.PropertiesToLoad.Add("department");
		

            // All matches are loaded at once. The list keeps the order the directory returns.
            SearchResultCollection src	= ds.FindAll();
            ADUsers		 users	= new ADUsers();
			
			foreach (SearchResult sr in src)
			{
                users.Add(ADUser.FromSearchResult(sr));
			}
			return users;
		}

		/// <summary>
		/// LDAP フィルタの値として使えるように特殊文字をエスケープします。
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			// A null name becomes an empty value, giving the clause "(department=)".
			if (value == null)
				return "";

			// The backslash is replaced first. Otherwise the backslashes added by the later
			// replacements would be escaped again.
			return value.Replace("\\", "\\5c")
				.Replace("*", "\\2a")
				.Replace("(", "\\28")
				.Replace(")", "\\29")
				.Replace("\0", "\\00");
		}

        /// <summary>
        /// ID に一致する Manager を取得します。
        /// </summary>
        public ADUser FindUser(string id)
        {
            // Returns the first user whose ID matches exactly (case-sensitive), or null.
            ADUser user = null;

            foreach ( ADUser temp in GetList() )
            {
                if(temp.ID == id)
                {
                    user = temp;
                    break;
                }

            }
            return user;
        }

		/// <summary>
		/// FamilyName および GivenName に一致する Manager を取得します。
		/// </summary>
		private	ADUser	FindUser(string familyName,string givenName)
		{
			// Matches on the kanji surname and given name held in sn and givenname. The first
			// exact match wins.
			ADUser user = null;
			foreach ( ADUser temp in GetList() )
			{
				if( temp.FamilyName == familyName
					&&
					temp.GivenName == givenName
					)
				{
					user = temp;
					break;
				}
					
			}
			return user;
		}

		/// <summary>
		/// ArrayList オブジェクトを取得します。
		/// </summary>
		/// <returns></returns>
	    public System.Collections.ICollection GetList()
	    {
		    return alUsers;
	    }



		// InsertCommand.Parameters[0] : @EmployeeID         nvarchar
		// InsertCommand.Parameters[1] : @Alias              nvarchar
		// InsertCommand.Parameters[2] : @FamilyNameE        nvarchar
		// InsertCommand.Parameters[3] : @FamilyNameKNJ      nvarchar
		// InsertCommand.Parameters[4] : @FamilyNameKANA     nvarchar
		// InsertCommand.Parameters[5] : @GivenNameE         nvarchar
		// InsertCommand.Parameters[6] : @GivenNameKNJ       nvarchar
		// InsertCommand.Parameters[7] : @GivenNameKANA      nvarchar
		// InsertCommand.Parameters[8] : @Telephone1         nvarchar
		// InsertCommand.Parameters[9] : @Telephone2         nvarchar
		// InsertCommand.Parameters[10]: @Mail1              nvarchar
		// InsertCommand.Parameters[11]: @Mail2              nvarchar
		// InsertCommand.Parameters[12]: @TitleName          nvarchar
		// InsertCommand.Parameters[13]: @OrgID              nvarchar
		// InsertCommand.Parameters[14]: @ManagerID          nvarchar

		public void InsertToDB(SqlCommand cmd)
		{
			int i;
			
			foreach (ADUser user in this.GetList())
			{

				cmd.Parameters["@EmployeeID"].Value		=	user.ID;
				cmd.Parameters["@Alias"].Value			=	user.Alias;
				cmd.Parameters["@FamilyNameE"].Value	=	user.FamilyNameE;
				cmd.Parameters["@FamilyNameKNJ"].Value	=	user.FamilyName;
				cmd.Parameters["@FamilyNameKANA"].Value	=	user.FamilyNameKANA;
				cmd.Parameters["@GivenNameE"].Value		=	user.GivenNameE;
				cmd.Parameters["@GivenNameKNJ"].Value	=	user.GivenName;
				cmd.Parameters["@GivenNameKANA"].Value	=	user.GivenNameKANA;
				cmd.Parameters["@Telephone1"].Value		=	user.Phone1;
				cmd.Parameters["@Telephone2"].Value		=	user.Phone2;
				cmd.Parameters["@Mail1"].Value			=	user.Mail1;
				cmd.Parameters["@Mail2"].Value			=	user.Mail2;
				cmd.Parameters["@TitleName"].Value		=	user.Title;

				// Reset for each user, so an OrgID from the previous user is not carried over.
				cmd.Parameters["@OrgID"].Value = null;

				foreach (string key in nvcOrganizations.Keys)
				{
					CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
					// Comparison uses the current culture and ignores case.
					i = ci.CompareInfo.Compare(nvcOrganizations[key],user.OrganizationName,CompareOptions.IgnoreCase);

					if( i == 0 )
					{
						cmd.Parameters["@OrgID"].Value = key;
						break;
					}

				}

				// 経営企画本部は org_id がない
				if ( cmd.Parameters["@OrgID"].Value == null )
					cmd.Parameters["@OrgID"].Value = nvcOrganizations.Keys[0];

				// The manager value is a distinguished name. Manager is never null here, so an
				// empty manager simply fails the regex.
				String strManager = user.Manager;
				// Reset for each user, so a ManagerID from the previous user is not carried over.
				cmd.Parameters["@ManagerID"].Value = "";

				if ( strManager != null )
				{
                    // Takes the two space-separated words (ASCII or full-width) after "CN=", up to
                    // the first comma. Example: "CN=山田 太郎,OU=..." gives 山田 and 太郎.
                    Match m			=	Regex.Match(strManager,"^CN=*([^ \u3000]+)[ \u3000]+([^, \u3000]+)[ \u3000]*,");

					if( m.Success )
					{
						String strManagerFamilyName = m.Groups[1].Value;	// managerの横文字姓
						String strManagerGivenName  = m.Groups[2].Value;	// managerの横文字名

						
						// The manager is only found if they are in the same loaded department set.
						ADUser userManager = FindUser(strManagerFamilyName,strManagerGivenName);
						
						if ( userManager != null )
							cmd.Parameters["@ManagerID"].Value = userManager.ID;
					}
				}

				// One execute per user. Any SQL error stops the loop partway through.
				cmd.ExecuteNonQuery();
			
			}
		}
	}
}
