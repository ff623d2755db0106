/*
 * Holds one employee's schedule entry: the employee ID and name, organization, memo, condition,
 * return time and an update time stamp. Each is a plain get/set property with no checks.
 */
using System;

namespace PresenceBoard.Controller.Item
{
	/// <summary>
	/// ScheduleItem の概要の説明です。
	/// </summary>
	public class ScheduleItem
	{
		/// <summary>
		/// スケジュールメモ
		/// </summary>
		private string strMemo;
		/// <summary>
		/// 社員状態
		/// </summary>
		private string strCondition;
		/// <summary>
		/// 社員の戻る時刻・日付
		/// </summary>
		private string strReturnTime;
        /// <summary>
        /// 社員ID
        /// </summary>
        private string strEmployeeID;
        /// <summary>
        /// 社員名
        /// </summary>
        private string strEmployeeName;
        /// <summary>
        /// 組織名
        /// </summary>
        private string strOrgName;
        /// <summary>
        /// 更新日時
        /// </summary>
        private DateTime dtTimeStamp;

		public string EmployeeID
		{
			get{ return strEmployeeID; }
			set{ strEmployeeID = value; }
		}

		public string EmployeeName
		{
			get{ return strEmployeeName; }
			set{ strEmployeeName = value; }
		}

		public string OrgName
		{
			get{ return strOrgName; }
			set{ strOrgName = value; }
		}

		public string Memo
		{
			get{ return strMemo; }
			set{ strMemo = value; }
		}
		
		public string Condition
		{
			get{ return strCondition; }
			set{ strCondition = value; }
		}

		/// <summary>
		/// Stored as text; nothing here parses or validates it as a time or date.
		/// </summary>
		public string ReturnTime
		{
			get{ return strReturnTime; }
			set{ strReturnTime = value; }
		}

		/// <summary>
		/// A DateTime cannot be null, so an unset stamp reads as DateTime.MinValue.
		/// </summary>
		public DateTime TimeStamp
		{
			get{ return dtTimeStamp; }
			set{ dtTimeStamp = value; }
		}
	}
}
