namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// 画面名を定義するクラス
	/// </summary>
	public class PageName
	{
		/// <summary>フレームページ</summary>
		public const string DEFAULT				= "Default.aspx";
		/// <summary>前画面のツリー表示</summary>
		public const string TREEVIEW_FORM		= "TreeViewForm.aspx";
		/// <summary>ポータル検索フォーム</summary>
		public const string PORTALSERCH_FORM	= "PortalSearchForm.aspx";
		/// <summary>検索結果フォーム</summary>
		public const string SEARCHRESULT_FORM	= "SearchResultForm.aspx";
		/// <summary>予定表形式表示</summary>
		public const string SCHEDULELIST_FORM	= "ScheduleList.aspx";
		/// <summary>組織編集フォーム</summary>
		public const string ORGANIZATION_FORM	= "OrganizationEditForm.aspx";
		/// <summary>社員情報表示フォーム</summary>
		public const string EMPLOYEE_INFO_SHOW_FORM	= "EmployeeInfoForm.aspx";
		/// <summary>並び順変更フォーム</summary>
		public const string EMPLOYEE_ORDER_FORM = "EmployeeOrderForm.aspx";
		/// <summary>社員情報編集フォーム</summary>
		public const string EMPLOYEE_INFO_EDIT_FORM	= "EmployeeInfoEditForm.aspx";
		/// <summary>組織移動フォーム</summary>
		public const string EMPLOYEE_MOVE_FORM	= "EmployeeMoveForm.aspx";
		/// <summary>役職編集フォーム</summary>
		public const string TITLE_FORM			= "TitleForm.aspx";
		/// <summary>エラー表示フォーム</summary>
		public const string ERROR_FORM			= "ErrorForm.aspx";
		/// <summary>システム管理者・権限設定フォーム</summary>
		public const string ADMIN_FORM			= "AdminForm.aspx";
		/// <summary>ツールバーフォーム</summary>
		public const string TOOLBAR_FORM		= "ToolbarForm.aspx";
		/// <summary>部下一覧フォーム</summary>
		public const string FOLLOWERLIST_FORM	= "FollowerListForm.aspx";
	}
}
