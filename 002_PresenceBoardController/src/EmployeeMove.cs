/*
 * Loads and saves the employee list of one organization. The employee set is held in state under
 * its own key, together with the organization it was loaded for and a selection set with the same
 * columns. GetList reloads when the request names a different organization. The parameterless
 * Update writes the held set and keeps it. Update(DataSet) writes the given set and drops both
 * held sets, so the next read reloads.
 */
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.State;
using System.Data;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// 所属社員移動リスト情報を取得するクラス
	/// </summary>
	public class EmployeeMove:PresenceBoardController
	{
		private string strSortKey = "TitleOrder,EmployeeOrder";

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
		public bool IsReload
		{
			get
			{
				return this.RequestParams.IsReload;
			}
		}
		
		public DataSet GetSelectedList()
		{
			PresenceBoardState state = this.GetState();
			DataSet ds = state.SelectedSet;
			if(ds == null)
			{
				// Clone copies the tables' columns but no rows, so this needs the employee set
				// loaded first and starts empty.
				ds = this.GetState().DataSet.Clone();
				state.SelectedSet = ds;
			}
			return ds;
		}

		public void ClearSelectedList()
		{
			DataSet ds = this.GetSelectedList();
			// Clear removes all rows but keeps the columns, so later additions still fit the
			// selection set.
			ds.Clear();
		}
		
		/// <summary>
		/// 変更情報を更新し、社員リストを再取得します
		/// ダイアログ情報を上書きせずにセッションに保存する必要があります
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
			// GetList returns the same held set when the organization is unchanged, so this
			// re-queries only if the request now names another organization.
			state.DataSet = GetList();
			state.SelectedSet = null;

			return bolIsSucceeded;
		}

		/// <summary>
		/// データセットを指定して、組織変更情報を更新します。社員リストは再取得しません
		/// ダイアログからの更新時には正しい動作をしません
		/// </summary>
		/// <param name="ds">更新に使うデータセット</param>
		/// <returns>更新が正常に行われたかどうか</returns>
		public bool Update(DataSet ds)
		{
			bool bolIsSucceeded = false;
			if(ds != null)
			{
				Employees emp = new Employees();
				bolIsSucceeded = emp.UpdateList(ds);
				if(!bolIsSucceeded)
				{
					if(emp.LastException != null) throw emp.LastException;
				}
			}
			PresenceBoardState state = this.GetState();
			// Dropping the held set makes the next GetList reload from the data source.
			state.DataSet = null;
			state.SelectedSet = null;

			return bolIsSucceeded;
		}

		protected override PresenceBoardState GetState()
		{
			return base.GetState("EmployeeMove");
		}
		/// <summary>
		/// 所属社員リストを返します
		/// </summary>
		/// <returns>所属社員リスト</returns>
		protected override DataSet GetList() 
		{
			DataSet ds =this.GetState().DataSet;
            if (ds == null || this.GetState().SelectedOrganization != this.RequestParams.OrganizationID)
			{
				ds = this.GetNewList();
			}
			return ds;
		}
		/// <summary>
		/// 所属社員リストを新規に作成します
		/// </summary>
		/// <returns>所属社員リスト</returns>
		protected override DataSet GetNewList() 
		{
			PresenceBoardState state = this.GetState();
            string strOrgID = this.RequestParams.OrganizationID;
			Employees emp = new Employees();
			DataSet ds = emp.GetList(strOrgID);
			// Organization and set are recorded before the null check, so a failed load leaves the
			// set null and the next GetList reloads.
			state.SelectedOrganization = strOrgID;
			state.DataSet = ds;
			if( ds == null)
			{
                if (emp.LastException != null) throw emp.LastException;
			}
			return ds;
		}
	}
}
