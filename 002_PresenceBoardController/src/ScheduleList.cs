/*
 * Provides the schedule list of the requested organization with free/busy data added. Reads try
 * three sources in order: the set this instance already holds, a cached set stored per
 * organization ID, and finally a fresh load. The fresh load fills in free/busy information and
 * replaces the cache entry. Update edits one employee's row, writes the whole set, then reloads so
 * the instance holds fresh data.
 */
using System.Data;
using System.Configuration;
using System.Net;

using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.State;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// スケジュール情報リストを管理するクラス
	/// </summary>
	public class ScheduleList : PresenceBoardController
	{
		private string strSortKey = "EmployeeOrder, EmployeeNameKANA";

		/// <summary>
		/// スケジュールリストのキャッシュ
		/// </summary>
		private DataSet scheduleSet = null;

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
			return base.GetState("ScheduleList");
		}
		/// <summary>
		/// スケジュール情報変更点を元にスケジュールリストを更新します
		/// 戻り値で、スケジュールリストが更新されたかどうか確認できます
		/// </summary>
		/// <param name="item">更新スケジュール情報</param>
		/// <returns>スケジュール情報が更新されたかどうか</returns>
		public bool Update(ScheduleItem item)
		{
			bool bolIsUpdated = false;

			DataSet ds = this.GetList();

			if(ds != null)
			{
				Schedules sche = new Schedules();
				// Only the first row whose EmployeeID text matches is edited and written. With no
				// match nothing is written and false is returned, though the reload below still
				// runs.
				foreach(DataRow row in ds.Tables["Schedules"].Rows)
				{
					if(row["EmployeeID"].ToString() == item.EmployeeID)
					{
						row["Memo"] = item.Memo;
						row["Condition"] = item.Condition;
						row["TimeStamp"] = item.TimeStamp;
						row["ReturnTime"] = item.ReturnTime;
						
						bolIsUpdated = sche.UpdateList(ds);
						if(!bolIsUpdated)
						{
							if(sche.LastException != null) throw sche.LastException;
							break;
						}
						break;						
					}
				}
			}
			// Reloads even after a failed or skipped write, so the cache entry for the
			// organization is replaced as well.
			this.scheduleSet = GetNewList();
			return bolIsUpdated;
		}
		
		
		/// <summary>
		/// スケジュールリストを取得します
		/// </summary>
		/// <returns>スケジュールリスト</returns>
		protected override DataSet GetList()
		{
			PresenceBoardState state = this.GetState();
			string strOrgID = this.RequestParams.OrganizationID;
			//前回のスケジュール情報を取得する
			DataSet ds = this.scheduleSet;
			//サーバーから最速でスケジュールを取得できない場合は、
			//DBに保存した過去のフリーバズ情報から取得するようにする
			if(ds == null)
			{
				CacheScehdule cache = new CacheScehdule();
				ds = cache.GetScheduleList(strOrgID);
			}
			//スケジュール情報を取得する
			if(ds == null)
			{
				ds = this.GetNewList();
			}
			// Remembering the set lets later reads on this instance skip both the cache and the
			// load.
			this.scheduleSet = ds;
			return ds;
		}
		/// <summary>
		/// スケジュールリストを新規に取得します
		/// </summary>
		/// <returns>スケジュールリスト</returns>
		protected override DataSet GetNewList() 
		{
			Schedules sche = new Schedules();
			string strOrgID = this.RequestParams.OrganizationID;
			DataSet ds = sche.GetList(strOrgID);
			if( ds != null)
			{
				FreeBusyInfo info = new FreeBusyInfo();
				//サービスアカウント
				bool bolIsUseServiceAccount = ConfigurationSettings.AppSettings["UseServiceAccount"] == bool.TrueString;
				
				if(bolIsUseServiceAccount)
				{
					string id = ConfigurationSettings.AppSettings["ServiceAccountID"];
					string pass = ConfigurationSettings.AppSettings["ServiceAccountPass"];
					string domain = ConfigurationSettings.AppSettings["ServiceAccountDomain"];
					info.Credentials = new NetworkCredential(id, pass, domain);
				}
				else
				{
					info.Credentials = CredentialCache.DefaultCredentials;
				}

				info.SetFreeBusyInfo(ds.Tables["Schedules"]);
				// AcceptChanges marks the filled rows unchanged, so the free/busy values added
				// here are not pending changes of the set.
				ds.AcceptChanges();

				//キャッシュを更新する
				CacheScehdule cache = new CacheScehdule();
				// The old entry is removed first, and a new one is added only when the free/busy
				// fill raised no error, so a failed fill leaves no cached list for this
				// organization.
				cache.RemoveScheduleList(strOrgID);
				if(info.LastException == null)
				{
					cache.AddScheduleList(strOrgID, ds);
				}
			}
			else
			{
				if(sche.LastException != null) throw sche.LastException;
			}
			return ds;
		}
	}

}
