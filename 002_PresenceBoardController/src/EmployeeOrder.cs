/*
 * Loads and saves the employees of one title within one organization, held in state under its own
 * key. A change of TitleID drops the held set, and a change of the request's organization makes
 * GetList reload. The held set therefore follows the latest title and organization pair. Update
 * writes the held set and then reads the list again through GetList.
 */
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.State;
using System.Data;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// 社員順を変更するクラス
	/// </summary>
	public class EmployeeOrder: PresenceBoardController
	{
		private string strSortKey = "EmployeeOrder";
		
		public string TitleID
		{
			get
			{
				PresenceBoardState state = this.GetState();
				return state.TitleID;
			}
			set
			{
				PresenceBoardState state = this.GetState();
				if(state.TitleID != value)
				{
					// Dropping the set makes the next GetList load by the new title; setting the
					// same title keeps it.
					state.DataSet = null;
				}
				state.TitleID = value;
			}
		}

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

		/// <summary>
		/// 変更情報を更新し、リストを再取得します
		/// </summary>
		/// <returns>更新が正常に行われたかどうか</returns>
		public bool Update()
		{
			bool bolIsSucceeded = false;
			PresenceBoardState state = this.GetState();

			DataSet ds = state.DataSet;
			if(ds != null)
			{
				Employees emp = new Employees();
				bolIsSucceeded = emp.UpdateList(ds);
				if(!bolIsSucceeded)
				{
					if(emp.LastException != null) throw emp.LastException;
				}
			}
			// Unless the organization changed, GetList hands back the same set that was just
			// written, without re-querying.
			state.DataSet = GetList();

			return bolIsSucceeded;
		}

		protected override PresenceBoardState GetState()
		{
			return base.GetState("EmployeeOrder");
		}
		/// <summary>
		/// 所属社員リストを新規に作成します
		/// </summary>
		/// <returns>所属社員リスト</returns>
		protected override DataSet GetNewList() 
		{
			PresenceBoardState state = this.GetState();
			Employees emp = new Employees();
			DataSet ds = emp.GetList(state.TitleID, this.RequestParams.OrganizationID);
			if( ds != null)
			{
				GetState().DataSet = ds;
			}
			else
			{
				if(emp.LastException != null) throw emp.LastException;
			}
			return ds;
		}
		/// <summary>
		/// 所属社員リストを返します
		/// </summary>
		/// <returns>所属社員リスト</returns>
		protected override DataSet GetList() 
		{
			PresenceBoardState state =this.GetState();
			DataSet ds = state.DataSet;
			string strOrgID = this.RequestParams.OrganizationID;
			if(ds == null || state.SelectedOrganization != strOrgID)
			{
				ds = this.GetNewList();
				// Recorded only after a load that did not throw, so a failed load is retried on
				// the next call.
				state.SelectedOrganization = strOrgID;
			}
			return ds;
		}
	}
}
