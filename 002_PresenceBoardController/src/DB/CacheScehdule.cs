using System;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Configuration;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// CacheScehdule の概要の説明です。
	/// </summary>
	public class CacheScehdule
	{
		protected const string CACHE_KEY_PREFIX = "Schedule";

		/// <summary>
		/// Cached only when the CacheTime setting is all digits; a missing or non-numeric value
		/// means nothing is cached. Cache.Add leaves an existing entry in place rather than
		/// replacing it.
		/// </summary>
		public void AddScheduleList(string orgID, DataSet ds)
		{
			string CacheTime = ConfigurationSettings.AppSettings["CacheTime"];

			if (CacheTime != null && System.Text.RegularExpressions.Regex.IsMatch(CacheTime, @"^\d+$"))
			{
				DateTime ddt = DateTime.Now.AddSeconds(int.Parse(CacheTime));

				// In order for caching to work on a global level, you must use the application's global cache instance
				HttpContext.Current.Cache.Add(CACHE_KEY_PREFIX +  orgID , ds, null,
					ddt, System.Web.Caching.Cache.NoSlidingExpiration,
					System.Web.Caching.CacheItemPriority.High, null);
			}
		}

		/// <summary>
		/// Returns null once the entry has expired or was never added, so callers must handle a
		/// miss.
		/// </summary>
		public DataSet GetScheduleList(string orgID)
		{
			return (DataSet)HttpContext.Current.Cache[CACHE_KEY_PREFIX + orgID];
		}
	
		public void RemoveScheduleList(string orgID)
		{
			HttpContext.Current.Cache.Remove(CACHE_KEY_PREFIX + orgID);
		}
	}
}
