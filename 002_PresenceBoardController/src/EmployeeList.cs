/*
 * Serves employee search results and an alias lookup list. The search condition and any result set
 * live in the state fetched under its own key. GetList queries the search only when no set is held
 * there and a condition exists. The query result is returned but not stored back, so later calls
 * query again. The alias list is loaded fresh on every call, so IsAliasExist and GetEmployee each
 * run a full load before filtering it in memory.
 */
using System;
using System.Data;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.State;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// 社員一覧情報を取得するクラス
	/// </summary>
	public class EmployeeList : PresenceBoardController
	{
		/// <summary>
		/// Default ordering, used when the base property yields no sort key: EmployeeOrder, then
		/// EmployeeNameKANA.
		/// </summary>
		private string strSortKey = "EmployeeOrder,EmployeeNameKANA";

		public EmployeeItem EmployeeCondition 
		{
			get
			{
				PresenceBoardState state = this.GetState();
				return state.SearchKey;
			}
			set
			{
				PresenceBoardState state = this.GetState();
				state.SearchKey = value;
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
		/// 全ての所属社員のエイリアス名を持つデータテーブルを返します
		/// </summary>
		/// <returns></returns>
		public DataSet GetSelectList()
		{
			Employees emp = new Employees();
			DataSet ds = emp.GetSelectList();
			if(ds == null)
			{
				if(emp.LastException != null) throw emp.LastException;
			}
			return ds;
		}

		public bool IsAliasExist(string strAlias)
		{
			// The table indexer yields null when the set has no table of that name, and then false
			// is returned.
			DataTable dt = this.GetSelectList().Tables["Employees"];
			bool bolIsExist = false;
	
			if(dt != null)
			{
				// Doubling single quotes keeps the value inside the filter literal, e.g. O'Neil
				// becomes Alias='O''Neil'.
				strAlias = strAlias.Replace("'","''");
				DataRow[] dra = dt.Select("Alias='" + strAlias + "'");
				bolIsExist = dra.Length > 0;
			}

			return bolIsExist;
		}

		public DataRow GetEmployee(string strAlias)
		{
			DataRow drEmployee = null;
			DataTable dt = this.GetSelectList().Tables["Employees"];
			if(dt != null)
			{
				strAlias = strAlias.Replace("'","''");
				DataRow[] dra = dt.Select("Alias='" + strAlias + "'");
				// Only the first match is returned when several rows share an alias.
				if(dra.Length > 0) drEmployee = dra[0];
			}

			return drEmployee;
		}

		protected override PresenceBoardState GetState()
		{
			return base.GetState("EmployeeSearch");
		}
		/// <summary>
		/// 所属社員リストを返します
		/// </summary>
		/// <returns>所属社員リスト</returns>
		protected override DataSet GetList() 
		{
			// With no set held and no condition, null is returned without querying.
			DataSet ds =this.GetState().DataSet;
			if (ds == null && EmployeeCondition != null)
			{
				ds = this.GetNewList();
			}
			return ds;
		}
		/// <summary>
		/// 社員リストを新規に作成します
		/// </summary>
		/// <returns>社員リスト</returns>
		protected override DataSet GetNewList() 
		{
			SearchResults sr = new SearchResults();
			DataSet ds = sr.GetList( this.EmployeeCondition);
			if( ds == null)
			{
				if(sr.LastException != null) throw sr.LastException;
			}
			return ds;
		}
	}
}
