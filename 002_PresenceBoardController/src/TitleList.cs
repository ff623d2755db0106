/*
 * Loads the title list into state under its own key and writes edits back. GetList loads only when
 * no set is held, so every later read returns that held set, including edits not yet written.
 * Update writes the held set and, on success, has ApplicationList update its "Titles" table.
 */
using System.Data;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.State;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// Summary description for TitleList.
	/// </summary>
	public class TitleList : PresenceBoardController
	{
		private string strSortKey = "TitleOrder, TitleNameKANA";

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
		/// 役職リストの編集を始めたオブジェクトから呼び出します
		/// </summary>
		public bool Update()
		{
			bool bolIsSucceeded = false;
			// Only the state-held set is written; with none held, false is returned without a
			// write.
			DataSet ds = this.GetState().DataSet;

			if(ds != null)
			{
                Titles t = new Titles();
                bolIsSucceeded = t.UpdateList(ds);
                if (bolIsSucceeded)
                {
                    ApplicationList al = new ApplicationList();
                    al.UpdateTable("Titles");
                }
                else
                {
                    if (t.LastException != null) throw t.LastException;
                }
			}
			return bolIsSucceeded;
		}
		/// <summary>
		/// その役職に対応する社員が組織内に存在するかどうかを取得します
		/// </summary>
		/// <param name="strTitleID">役職</param>
		/// <returns>社員が存在するかどうか</returns>
		public bool IsEmployeeExist(string strTitleID)
		{
			Employees emp = new Employees();
			// Delegates with the title ID alone; no organization is passed.
			return emp.IsEmployeeExist(strTitleID);
		}

		protected override PresenceBoardState GetState()
		{
			return base.GetState("TitleList");
		}
		/// <summary>
		/// 役職の新規リストを取得する
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetNewList()
		{
			Titles t = new Titles();

			DataSet ds = t.GetList();
			if( ds != null)
			{
				// Stored only on success, so a null result triggers a new load on the next read.
				GetState().DataSet = ds;
			}
			else
			{
				if(t.LastException != null) throw t.LastException;
			}
			return ds;
		}
		/// <summary>
		/// 役職のリストを取得する
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetList()
		{
			DataSet ds = GetState().DataSet;
			if(ds == null)
			{
				ds = this.GetNewList();
			}
			return ds;
		}
	}

}
