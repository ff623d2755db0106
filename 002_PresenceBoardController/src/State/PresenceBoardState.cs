/*
 * Holds one screen's cached data and selections: the current DataSet, a second selected set, the
 * sort key, search criteria, and the selected organization, employee and title. Key names the
 * screen using the constants below. The controllers keep one state per session and replace it when
 * the key differs, while ApplicationList keeps one in the application store. The constructor is
 * internal, so states can be created only inside this assembly.
 */
using System.Data;
using PresenceBoard.Controller.Item;

namespace PresenceBoard.Controller.State
{
	/// <summary>
	/// PresenceBoardState の概要の説明です。
	/// </summary>
	public class PresenceBoardState
	{
		public const string ADMIN_LIST = "AdminList";
		public const string EMPLOYEE_EDIT = "EmployeeEdit";
		public const string EMPLOYEE_INFO = "EmployeeInfo";
		public const string EMPLOYEE_MOVE = "EmployeeMove";
		public const string EMPLOYEE_ORDER = "EmployeeOrder";
		public const string EMPLOYEE_SEARCH = "EmployeeSearch";
		public const string ORGANIZATION = "Organization";
		public const string SCHEDULE_LIST = "ScheduleList";
		public const string TITLE_LIST = "TitleList";
		public const string APPLICATION_LIST = "ApplicationList";
		public const string FOLLOWER_LIST = "FollowerList";


		/// <summary>
		/// The cached list that the controllers' GetList returns. Null means the next read loads
		/// from the database.
		/// </summary>
		private DataSet dsCurrent = null;
		private DataSet dsSelected = null;
		private EmployeeItem searchKey = null;
		private string strSortKey = null;
		private string strKey = null;
		private string strSelectedOrganization = null;
		private string strSelectedEmployee = null;
		private string strTitleID = null;


		public string SelectedOrganization
		{
			set { strSelectedOrganization = value; }
			get { return strSelectedOrganization; }
		}

		public string Key
		{
			set { strKey = value; }
			get { return strKey; }
		}

		public string SortKey
		{
			set { strSortKey = value; }
			get { return strSortKey; }
		}

		public DataSet DataSet
		{
			set	{ dsCurrent = value;}
			get { return dsCurrent; }
		}

		public string SelectedEmployee
		{
			set { strSelectedEmployee = value; }
			get { return strSelectedEmployee; }
		}

		public DataSet SelectedSet
		{
			set	{ dsSelected = value;}
			get { return dsSelected; }
		}

		public string TitleID
		{
			set	{ strTitleID = value;}
			get { return strTitleID; }
		}

		public EmployeeItem SearchKey
		{
			set	{ searchKey = value; }
			get { return searchKey; }
		}

		/// <summary>
		/// Every state starts with its screen key; the other fields stay null until a controller
		/// fills them.
		/// </summary>
		internal PresenceBoardState(string key)
		{
			Key = key;
		}
	}
}
