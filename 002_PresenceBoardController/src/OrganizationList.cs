/*
 * Loads the organization tree below one organization ID and writes edits to it. The set is held in
 * state under its own key, together with the ID it was loaded for. IsShowRoot replaces the
 * request's ID with "0" in both GetList and GetNewList, so the ID recorded in state matches the
 * one actually loaded. After a successful write, ApplicationList is told to update the
 * "Organizations" table, the same table IsOrganizationExist searches.
 */
using System;
using System.Data;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.State;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// Summary description for OrganizationList.
	/// </summary>
	public class OrganizationList : PresenceBoardController
	{
		/// <summary>
		/// Kept per instance rather than in state, so it is false on each new instance until set.
		/// </summary>
		private bool bolIsShowRoot = false;
		private string strSortKey = "OrgOrder, OrgNameKANA";

		/// <summary>
		/// ソート条件を取得します
		/// </summary>
		public override string SortKey 
		{
			get
			{
				if(base.SortKey == null)
				{
					this.GetState().SortKey = this.strSortKey;
				}
				return this.GetState().SortKey;
			}
		}
		
		public bool IsShowRoot
		{
			get
			{
				return this.bolIsShowRoot;
			}
			set
			{
				this.bolIsShowRoot = value;
			}
		}

		/// <summary>
		/// 組織リストの編集を始めたオブジェクトから呼び出します
		/// </summary>
		public bool Update()
		{
			bool bolIsSucceeded = false;
			// Only the set already held in state is written; with none held, nothing is written
			// and false is returned.
			DataSet ds = this.GetState().DataSet;

			if(ds != null)
			{
                Organizations org = new Organizations();
                bolIsSucceeded = org.UpdateList(ds);
                if (bolIsSucceeded)
                {
                    ApplicationList al = new ApplicationList();
                    // Called only after a successful write, with the table name that
                    // IsOrganizationExist reads.
                    al.UpdateTable("Organizations");
                }
                else
                {
                    if (org.LastException != null) throw org.LastException;
                }
			}
			return bolIsSucceeded;
		}
        /// <summary>
        /// 組織IDが存在しているか検査します
        /// 見つからない場合、falseを返します
        /// </summary>
        /// <param name="orgID"></param>
        /// <returns></returns>
        public bool IsOrganizationExist(string orgID)
        {
            bool bolIsOrgExist = false;
            ApplicationList list = new ApplicationList();
            DataTable dt = list.GetTable("Organizations");
            if (dt != null)
            {
                // Quotes are doubled for the filter literal, e.g. ID a'b gives OrgID='a''b'.
                DataRow[] rows = dt.Select("OrgID='" + orgID.Replace("'","''") + "'");
                if (rows.Length > 0)
                {
                    bolIsOrgExist = true;
                }
            }
            return bolIsOrgExist;
        }
		/// <summary>
		/// 指定した組織の子組織情報を取得します
		/// </summary>
		public int HasChild(string strOrgID)
		{
			Organizations org = new Organizations();
			return org.HasChild(strOrgID);
		}

		protected override PresenceBoardState GetState()
		{
			return base.GetState("Organization");
		}

		/// <summary>
		/// 表示するツリーの新規リストを取得する
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetNewList()
		{
			Organizations org = new Organizations();
			DataSet ds = null;

			string strOrgID = this.RequestParams.OrganizationID;
			if(IsShowRoot)
			{
				strOrgID = "0";
			}
			// With no requested ID and IsShowRoot off, no load is attempted.
			if(strOrgID != null)
			{
				ds = org.GetList(strOrgID);
			}

			if( ds != null )
			{
				GetState().DataSet = ds;
			}
			else
			{
				if(org.LastException != null) throw org.LastException;
			}
			return ds;
		}
		/// <summary>
		/// 表示するツリーのリストを取得する
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetList()
		{
			PresenceBoardState state = this.GetState();
			DataSet ds = state.DataSet;
			string strOrgID = this.RequestParams.OrganizationID;
			if(IsShowRoot)
			{
				strOrgID = "0";
			}
			if(ds == null || state.SelectedOrganization != strOrgID)
			{
				ds = this.GetNewList();
				// Recorded only after GetNewList returns, so a thrown load leaves the old ID and
				// the next call retries.
				state.SelectedOrganization = strOrgID;
			}
			// A fetch that returned null gives null, not the set still held in state.
			return ds;
		}
	}

}
