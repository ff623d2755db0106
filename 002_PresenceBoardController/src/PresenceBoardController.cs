namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.State;
	using PresenceBoard.Controller.Item;

	using System;
	using System.Data ;
	using System.Web ;

	/// <summary>
	/// リクエストのやりとりをする抽象クラス
	/// </summary>
	public abstract class PresenceBoardController
	{
		
		// Holds the current HTTP context.
		private HttpContext ctx = HttpContext.Current ;

		/// <summary>
		/// 特定のテーブルを返す。テーブルがない場合は、新しく、取得し直す。
		/// </summary>
		/// <param name="strTableName"></param>
		/// <returns></returns>
		public DataTable GetTable(string strTableName){
			// This may reuse the cached set from GetList. A table name that is not in the set
			// gives null.
			DataSet ds = GetList();

			if(ds == null){
				return null;
			}

			return ds.Tables[strTableName];        
		}

		/// <summary>
		/// 特定のテーブルを返す。新しく、取得し直す場合は、こちらを使用。
		/// </summary>
		/// <param name="strTableName"></param>
		/// <returns></returns>
		public DataTable GetNewTable(string strTableName){
			DataSet ds = GetNewList();

			if(ds == null){
				return null;
			}

			return ds.Tables[strTableName];        
		}


		/// <summary>
		/// A new Query is built from the current request on each access.
		/// </summary>
		public Query RequestParams
		{
			get{ return new Query(ctx.Request); }
		}


		/// <summary>
		/// ソートのための文字列
		/// </summary>
		public virtual string SortKey
		{
			set{ GetState().SortKey = value; }
			get{ return GetState().SortKey; }
		}


		/// <summary>
		/// 新しく情報を取得するメソッド
		/// </summary>
		/// <returns></returns>
		protected abstract DataSet GetNewList();

		/// <summary>
		/// 情報を取得するメソッド
		/// </summary>
		/// <returns></returns>
		protected abstract DataSet GetList();

		/// <summary>
		/// 現在の状態を表すオブジェクトを返す。
		/// 存在しない場合は、新たに作成してから返す。
		/// </summary>
		/// <returns></returns>
		protected abstract PresenceBoardState GetState();

		/// <summary>
		/// Only one state object is held per session, under "CurrentState". Moving to a controller
		/// with a different key throws the previous state away, along with its cached DataSet and
		/// selections.
		/// </summary>
		protected virtual PresenceBoardState GetState(string key)
		{
			PresenceBoardState state = GetCurrentState(key);
			if(state == null || state.Key != key){
				state = new PresenceBoardState(key);
				SetSessionValue("CurrentState", state);
			}
			return state;
		}

		/// <summary>
		/// 現在の状態を表すオブジェクトを返す。
		/// なければ、かならず Null を返す。
		/// </summary>
		/// <returns></returns>
		protected PresenceBoardState GetCurrentState(string key)
		{
			// Casting null gives null, so a missing session entry returns null. A non-state object
			// under this key would throw InvalidCastException.
			PresenceBoardState state = (PresenceBoardState)GetSessionValue("CurrentState");
			return state;
		}

		/// <summary>
		/// Session の特定のキーから値を取得する 
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		protected Object GetSessionValue(string strKey)
		{		
			// A missing key only writes a trace warning and returns null. It is not treated as an
			// error.
			Object item = ctx.Session[strKey] ;
			if(item == null){
				ctx.Trace.Warn(this.GetType().ToString(), "Session[ " + strKey + "] == null");				
			}

			return item;
		}

		/// <summary>
		/// Application の特定のキーから値を取得する 
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		protected Object GetApplicationValue(string strKey)
		{		
			Object item = ctx.Application[strKey] ;
			if(item == null){
				ctx.Trace.Warn(this.GetType().ToString(), "Application[ " + strKey + "] == null");				
			}

			return item;
		}

		/// <summary>
		/// Application の特定のキーに値をセットする
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		protected void SetApplicationValue(string strKey, Object item)
		{
			// Application state is shared by all users and is written here without locking.
			ctx.Application[strKey] = item;
		}

		/// <summary>
		/// Session の特定のキーに値をセットする
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		protected void SetSessionValue(string strKey, Object item)
		{
			ctx.Session[strKey] = item;
		}

	}
}
