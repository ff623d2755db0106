/*
 * Builds, from an organization table with OrgID, OrgName and OrgParentID columns, a map from each
 * OrgID to a full name made of its ancestors' names joined by the delimiter. GetOrgID resolves
 * such a full name back to its ID, ignoring case.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;

namespace PresenceBoardManager.AD
{
	public class OrgFullNames
	{

		NameValueCollection nvcOrgs = null;

		public OrgFullNames(DataTable orgList,string delimiter)
		{
			nvcOrgs = GetOrgFullNameCollection(orgList,delimiter);
		}

		public NameValueCollection OrganizationFullNameCollection
		{
			get
			{
				return nvcOrgs;
			}
		
		}

		// Create FullNames Collection
		private NameValueCollection GetOrgFullNameCollection(DataTable dt,string delimiter)
		{

			NameValueCollection nvcTmp = null;
			nvcTmp = new NameValueCollection();
			foreach (DataRow row in dt.Rows)
			{
				string	strResult = row["OrgName"].ToString();  // Org Name
				string	strOrgParentId	=	row["OrgParentID"].ToString();
				// The walk stops at a null, empty or "0" parent. For example, with 1 "A" (parent
				// 0), 2 "B" (parent 1) and delimiter "/", ID 2 maps to "A/B". If a parent ID has
				// no row, parentRows[0] throws.
				while ( strOrgParentId != null && strOrgParentId.Length>0 && strOrgParentId != "0" )
				{
					// Quotes are doubled so the ID stays a valid string literal inside the Select
					// expression.
					DataRow[] parentRows = dt.Select("OrgID='" + strOrgParentId.Replace("'","''") + "'");
					string strParentOrgName = parentRows[0]["OrgName"].ToString();
					strResult = strParentOrgName + delimiter + strResult;
					strOrgParentId	=	parentRows[0]["OrgParentID"].ToString();
				}
				nvcTmp.Add(row["OrgID"].ToString(),strResult );
			}
			
			return (nvcTmp);
		}

		// Get Org ID from Org Full Name
		public string GetOrgID ( string strOrgFullName )
		{
			// Returns the first ID whose full name matches under the current culture, ignoring
			// case; it returns null when there is no match or no map.
			string strRetVal = null;

			if(nvcOrgs != null)
			{
				foreach ( string orgID in nvcOrgs.Keys )
				{
					CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
					int i = ci.CompareInfo.Compare(nvcOrgs[orgID],strOrgFullName,CompareOptions.IgnoreCase);
					if ( i == 0 )
					{
						strRetVal = orgID;
						break;
					}
				}
			}
			return strRetVal;
			}
	}
}
