/*
 * Maps one employee field key to the settings a drop-down row needs: a caption, the text shown for
 * the current value, the ID to preselect and which kind of list to bind. GetTableRowConfig is the
 * only code here that fills it. It reads the named columns from a DataRow and returns a new
 * config, or null for a key it does not handle.
 */
#region using

using System.Data;
using PresenceBoard.DataComponent;
using PresenceBoard.UI.Decorator;

#endregion

namespace PresenceBoard.UI.Deginer
{
	/// <summary>
	/// DropDownListを構成するクラス
	/// </summary>
	public class DDLTableRowConfig
	{

		/// <summary>
		/// キー名
		/// </summary>
		protected string strKeyName = null;

		/// <summary>
		/// DropDownListタイトル名
		/// </summary>
		protected string strTitle = null;

		/// <summary>
		/// DropDownList内の文字列
		/// </summary>
		protected string strDropDownSelectText = null;

		/// <summary>
		/// EmployeeInfoで表示する文字列
		/// </summary>
		protected string strEmployeeInfoValue = null;

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		protected string strErrorMsg = null;
		
		/// <summary>
		/// DropDownListの種類
		/// </summary>
		protected DdlType dtDownListType;

		#region プロパティ

		/// <summary>
		/// DropDownList内の文字列プロパティ
		/// </summary>
		public string DropDownSelectText
		{
			get
			{
				return this.strDropDownSelectText;
			}			
			set
			{
				this.strDropDownSelectText = value;
			}
		}
		
		/// <summary>
		/// DropDownListタイトル名プロパティ
		/// </summary>
		public string Title
		{
			get
			{
				return this.strTitle;
			}			
			set
			{
				this.strTitle = value;
			}
		}

		/// <summary>
		/// EmployeeInfoで表示する文字列プロパティ
		/// </summary>
		public string EmployeeInfoValue
		{
			get
			{
				return this.strEmployeeInfoValue;
			}			
			set
			{
				this.strEmployeeInfoValue = value;
			}
		}
		
		/// <summary>
		/// DropDownListの種類プロパティ
		/// </summary>
		public DdlType DownListType
		{
			get
			{
				return this.dtDownListType;
			}			
			set
			{
				this.dtDownListType = value;
			}
		}
		
		#endregion
		
		#region コンストラクタ

		#endregion		
		
		#region パブリックメソッド
		
		/// <summary>
		/// TableRowConfigを取得する
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static DDLTableRowConfig GetTableRowConfig(DataRow dr, string key)
		{
			DDLTableRowConfig config = new DDLTableRowConfig();

			// Each handled key names an ID column, and the display text comes from a matching name
			// column where one is read. For "TitleID" the caption is タイトル, EmployeeInfoValue is
			// the row's TitleName, DropDownSelectText is its TitleID and the type is TITLES.
			switch (key)
			{
				case "OrgID":
					config.Title = "組織";
					// A DBNull column value becomes an empty string through ToString. A column
					// name that is not in the row's table throws.
					config.EmployeeInfoValue = dr["OrgName"].ToString();
					config.DropDownSelectText = dr["OrgID"].ToString();
					config.DownListType = DdlType.ORGANIZATION;
					break;
				case "ManagerID":
					config.Title = "上長";
					// No name column is read for a manager, so the shown value and the value to
					// select are both the raw ManagerID.
					config.EmployeeInfoValue = dr["ManagerID"].ToString();
					config.DropDownSelectText = dr["ManagerID"].ToString();
					config.DownListType = DdlType.EMPLOYEE;
					break;
				case "TitleID":
					config.Title = "タイトル";
					config.EmployeeInfoValue = dr["TitleName"].ToString();
					config.DropDownSelectText = dr["TitleID"].ToString();
					config.DownListType = DdlType.TITLES;
					break;
				default:
					// Any other key, null included, gives null, so callers must check the result
					// before using it.
					config = null;
					break;
			}

			return config;
		}

		#endregion

	}
}
