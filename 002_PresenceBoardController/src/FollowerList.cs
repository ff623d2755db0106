/*
 * Loads the list for one employee ID from Followers and keeps it in state under its own key. The
 * ID is a plain field set per instance, while the loaded set persists in state. GetList therefore
 * keeps returning the held set, whatever EmployeeID now holds, until that set is null.
 */
using System.Data;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.State;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// 部下一覧情報を取得するクラス
	/// </summary>
	public class FollowerList : PresenceBoardController
	{
		private string strSortKey = "EmployeeOrder";
		/// <summary>
		/// Empty by default, so an instance whose EmployeeID was never set passes an empty ID to
		/// the load.
		/// </summary>
		private string strEmployee = "";

		public string EmployeeID
		{
			get
			{
				return strEmployee;
			}
			set
			{
				strEmployee = value;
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

		protected override PresenceBoardState GetState()
		{
			return base.GetState("FollowerList");
		}
		/// <summary>
		/// 所属社員を返します
		/// </summary>
		/// <returns>所属社員</returns>
		protected override DataSet GetNewList() 
		{
			PresenceBoardState state =this.GetState();
			Followers flws = new Followers();
			DataSet ds = flws.GetList(strEmployee);
			if( ds != null)
			{
				// Stored only on success, so a null result leads to a new load on the next read.
				this.GetState().DataSet = ds;
			}else
			{
				if(flws.LastException != null) throw flws.LastException;
			}
			return ds;
		}

		protected override DataSet GetList() 
		{
			PresenceBoardState state =this.GetState();
			DataSet ds = state.DataSet;
			if(ds == null)
			{
				ds = this.GetNewList();
			}
			return ds;
		}
	}
}
