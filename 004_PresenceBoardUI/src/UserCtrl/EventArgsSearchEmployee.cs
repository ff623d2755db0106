/*
 * Passes the EmployeeItem that a search uses as its key to event subscribers. It is set once in
 * the constructor and is read-only after that.
 */
using System;
using PresenceBoard.Controller.Item;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary>捜索機能で発生するイベント用引数、通知するのは検索キーになる従業員組織アイテム</summary>
	public class EventArgsSearchEmployee : System.EventArgs
	{
		public EventArgsSearchEmployee( EmployeeItem searchKey )
		{
			this.eiSearchKey = searchKey;
		}
		
		/// <summary>検索キーになる従業員組織アイテム</summary>
		public EmployeeItem SearchKey { get { return eiSearchKey; } }

		private EmployeeItem	eiSearchKey;
	}
}
