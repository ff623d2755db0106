/*
 * Overlays Exchange free/busy status on the board rows of a DataTable. SetFreeBusyInfo copies each
 * non-Org row into a ScheduleItem. CheckFreeBusy replaces that item's condition when a meeting
 * began after the item's last update, and any changed fields are written back to the row.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text.RegularExpressions;

using PresenceBoard.DataComponent;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.Consts;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// FreeBusyInfo の概要の説明です。
	/// </summary>
	public class FreeBusyInfo : Exchange
	{
		/// <summary>
		/// Holds the last exception CheckFreeBusy caught; a failure only makes that row keep its
		/// board values.
		/// </summary>
		private Exception exLast = null;

		public FreeBusyInfo()
		{
			this.ServerName = System.Configuration.ConfigurationSettings.AppSettings["ExchangeServer"];
		}

		private bool CheckFreeBusy(string mail, ScheduleItem  item)
		{
			bool hit = false;
			string freebusy = "";
	
			try
			{
				// When UseExchange is not exactly "True", freebusy stays empty, the loop does not
				// run and no row is changed.
				bool useExchange = (System.Configuration.ConfigurationSettings.AppSettings["UseExchange"] == "True");

				if (useExchange == true)
				{
					freebusy = this.GetFreeBusy(mail, DateTime.Today.AddHours(-9), DateTime.Today.AddHours(15), 30);
				}

				int hh = DateTime.Now.Hour;
				int mi = DateTime.Now.Minute;

				// Half-hour slot of the current time: 14:45 gives 14*2 + 45/30 = 29.
				int nowPos = hh * 2 + mi / 30;

				int pos = 0;

				int mtg = 0;
				int value = 0;
				int next = 0;

				for(int cnt = 0; cnt < freebusy.Length; cnt++)
				{
					value = int.Parse(freebusy.Substring(cnt, 1));

					// A digit above INT_BE_OUT_SCHEDULE ends the scan with mtg left at 0, so no overlay.
					if (value > FreeBusy.INT_BE_OUT_SCHEDULE)
					{
						break;
					}

					// next holds the previous digit, so pos moves to the first slot of each busy
					// run up to now. For digits 0,0,2,2 at slots 26 to 29, with now at 29, pos
					// ends at 28.
					if (cnt <= nowPos && value > 0 && next == 0)
					{
						pos = cnt; 
					}

					if (cnt == nowPos)
					{
						mtg = value;
						break;
					}

					next = value;					
				}

				if(mtg > 0)
				{
					int itemPos = item.TimeStamp.Hour * 2 + (item.TimeStamp.Minute / 30);

					// Anything stamped before today counts as slot -1, so any meeting in progress
					// wins.
					if(item.TimeStamp < DateTime.Today)
					{
						itemPos = -1;
					}

					// The meeting overrides the board only if it began after the item's last
					// update. A 13:10 stamp (slot 26) loses to a run starting at slot 28, but a
					// 14:10 stamp (slot 28) does not.
					if(pos > itemPos)
					{
						if (mtg == FreeBusy.INT_TENTATIVE_SCHEDULE)
						{
							item.Condition = "仮の予定(M)";
						}
						else if (mtg == FreeBusy.INT_HAS_SCHEDULE)
						{
							item.Condition = "予定あり(M)";
						}
						else if (mtg == FreeBusy.INT_BE_OUT_SCHEDULE)
						{
							item.Condition = "外出中(M)";
						}

						item.Memo = "";
						item.ReturnTime = "";

						hit = true;
					}
				}
			}
			catch(System.Exception e)
			{
				exLast = e;
			}

			return hit;
		}

		internal void SetFreeBusyInfo(DataTable dt)
		{
			foreach(DataRow dr in dt.Rows)
			{
				if(dr["Type"].ToString() != "Org")
				{
					string ns = "";

					ScheduleItem item = new ScheduleItem();
 
					ns = dr["TimeStamp"].ToString();

					if(ns != null && ns.Length > 0)
					{
						item.TimeStamp = (DateTime)dr["TimeStamp"];
					}
		
					if(dr["Condition"].ToString() == "予定なし")
					{
						dr["Condition"] = "";
					}

					item.Condition = dr["Condition"].ToString();
					item.ReturnTime = dr["ReturnTime"].ToString();
					item.Memo = dr["Memo"].ToString();

					string mail = dr["Mail1"].ToString();

					if(CheckFreeBusy(mail, item))
					{
						dr["Condition"] = item.Condition;
						dr["ReturnTime"] = item.ReturnTime;
						dr["Memo"] = item.Memo;
					}

					string srtrn = dr["ReturnTime"].ToString();

					// An empty or all-space return time, including full-width spaces, is shown as
					// <BR>.
					if(Regex.IsMatch(srtrn, "^[ \u3000]*$"))
					{
						dr["ReturnTime"] = "<BR>";
					}

					if(Regex.IsMatch(item.Condition, "^外出中"))
					{
						dr["Telephone1"] = dr["Telephone2"];
					}
				}
			}
		}
	}
}
