using System;
using System.Data;

namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// テーブルカラム名を定義するクラス
	/// </summary>
	public class TableColumn
	{
		#region 社員情報テーブル定数
		/// <summary>社員情報：社員ID</summary>
		public const string EMPLOYEE_ID			= "EmployeeID";
		/// <summary>社員情報：社員ID型</summary>
		public const SqlDbType EMPLOYEE_ID_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：社員ID型長</summary>
		public const int EMPLOYEE_ID_LENGTH		= 15;
		
		/// <summary>社員情報：InfoMasterのID</summary>
		public const string ALIAS				= "Alias";
		/// <summary>社員情報：InfoMasterのID型</summary>
		public const SqlDbType ALIAS_TYPE		= SqlDbType.VarChar;
		/// <summary>社員情報：InfoMasterのID型長</summary>
		public const int ALIAS_LENGTH			= 15;
		
		/// <summary>社員情報：人事コード</summary>
		public const string PERSON_NBR			= "PersonNbr";
		/// <summary>社員情報：人事コード型</summary>
		public const SqlDbType PERSON_NBR_TYPE	= SqlDbType.Int;
		/// <summary>社員情報：人事コード型長</summary>
		public const int PERSON_NBR_LENGTH		= 9;
		
		/// <summary>社員情報：苗字（英名）</summary>
		public const string FAMILY_NAME_E		= "FamilyNameE";
		/// <summary>社員情報：苗字（英名）型</summary>
		public const SqlDbType FAMILY_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：苗字（英名）型長</summary>
		public const int FAMILY_NAME_E_LENGTH		= 40;
		
		/// <summary>社員情報：苗字（漢字名）</summary>
		public const string FAMILY_NAME_KNJ		= "FamilyNameKNJ";
		/// <summary>社員情報：苗字（漢字名）型</summary>
		public const SqlDbType FAMILY_NAME_KNJ_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：苗字（漢字名）型長</summary>
		public const int FAMILY_NAME_KNJ_LENGTH	= 40;
		
		/// <summary>社員情報：苗字（フリガナ）</summary>
		public const string FAMILY_NAME_KANA	= "FamilyNameKANA";
		/// <summary>社員情報：苗字（フリガナ）型</summary>
		public const SqlDbType FAMILY_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：苗字（フリガナ）型長</summary>
		public const int FAMILY_NAME_KANA_LENGTH	= 40;
		
		/// <summary>社員情報：名前（英名）</summary>
		public const string GIVEN_NAME_E		= "GivenNameE";
		/// <summary>社員情報：名前（英名）型</summary>
		public const SqlDbType GIVEN_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：名前（英名）型長</summary>
		public const int GIVEN_NAME_E_LENGTH	= 40;
		
		/// <summary>社員情報：名前（漢字名）</summary>
		public const string GIVEN_NAME_KNJ		= "GivenNameKNJ";
		/// <summary>社員情報：名前（漢字名）型</summary>
		public const SqlDbType GIVEN_NAME_KNJ_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：名前（漢字名）型長</summary>
		public const int GIVEN_NAME_KNJ_LENGTH	= 40;
		
		/// <summary>社員情報：名前（フリガナ）</summary>
		public const string GIVEN_NAME_KANA		= "GivenNameKANA";
		/// <summary>社員情報：名前（フリガナ）型</summary>
		public const SqlDbType GIVEN_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：名前（フリガナ）型長</summary>
		public const int GIVEN_NAME_KANA_LENGTH	= 40;
		
		/// <summary>社員情報：旧姓（英名）</summary>
		public const string BIRTH_NAME_E		= "BirthNameE";
		/// <summary>社員情報：旧姓（英名）型</summary>
		public const SqlDbType BIRTH_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：旧姓（英名）型長</summary>
		public const int BIRTH_NAME_E_LENGTH	= 40;
		
		/// <summary>社員情報：旧姓（漢字名）</summary>
		public const string BIRTH_NAME_KNJ		= "BirthNameKNJ";
		/// <summary>社員情報：旧姓（漢字名）型</summary>
		public const SqlDbType BIRTH_NAME_KNJ_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：旧姓（漢字名）型長</summary>
		public const int BIRTH_NAME_KNJ_LENGTH	= 40;
		
		/// <summary>社員情報：旧姓（フリガナ）</summary>
		public const string BIRTH_NAME_KANA		= "BirthNameKANA";
		/// <summary>社員情報：旧姓（フリガナ）型</summary>
		public const SqlDbType BIRTH_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：旧姓（フリガナ）型長</summary>
		public const int BIRTH_NAME_KANA_LENGTH = 40;
		
		/// <summary>社員情報：上司のID</summary>
		public const string MANAGER_ID		= "ManagerID";
		/// <summary>社員情報：上司のID型</summary>
		public const SqlDbType MANAGER_ID_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：上司のID型長</summary>
		public const int MANAGER_ID_LENGTH		= 15;
		
		/// <summary>社員情報：電話番号１</summary>
		public const string TELEPHONE1			= "Telephone1";
		/// <summary>社員情報：電話番号１型</summary>
		public const SqlDbType TELEPHONE1_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：電話番号１型長</summary>
		public const int TELEPHONE1_LENGTH	    = 30;
		
		/// <summary>社員情報：電話番号２</summary>
		public const string TELEPHONE2		    = "Telephone2";
		/// <summary>社員情報：電話番号２型</summary>
		public const SqlDbType TELEPHONE2_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：電話番号２型長</summary>
		public const int TELEPHONE2_LENGTH		= 30;
		
		/// <summary>社員情報：メール１</summary>
		public const string MAIL1			= "Mail1";
		/// <summary>社員情報：メール１型</summary>
		public const SqlDbType MAIL1_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：メール１型長</summary>
		public const int MAIL1_LENGTH		= 255;
		
		/// <summary>社員情報：メール２</summary>
		public const string MAIL2			= "Mail2";
		/// <summary>社員情報：メール２型</summary>
		public const SqlDbType MAIL2_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：メール２型長</summary>
		public const int MAIL2_LENGTH		= 255;
		
		/// <summary>社員情報：写真表示許可</summary>
		public const string ALLOW_PICT		= "AllowPict";
		/// <summary>社員情報：写真表示許可型</summary>
		public const SqlDbType ALLOW_PICT_TYPE	= SqlDbType.Int;
		/// <summary>社員情報：写真表示許可型長</summary>
		public const int ALLOW_PICT_LENGTH	= 4;
		
		/// <summary>社員情報：写真URL</summary>
		public const string PICT_URL		= "PictURL";
		/// <summary>社員情報：写真URL型</summary>
		public const SqlDbType PICT_URL_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：写真URL型長</summary>
		public const int PICT_URL_LENGTH	= 255;
		
		/// <summary>社員情報：IDカード番号</summary>
		public const string CARD_CODE		= "CardCode";
		/// <summary>社員情報：IDカード番号型</summary>
		public const SqlDbType CARD_CODE_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：IDカード番号型長</summary>
		public const int CARD_CODE_LENGTH	= 10;
		
		/// <summary>社員情報：性別</summary>
		public const string GENDER			= "Gender";
		/// <summary>性別：男性</summary>
		public const string GENDER_MALE		= "M";
		/// <summary>性別：女性</summary>
		public const string GENDER_FEMALE	= "F";
		/// <summary>社員情報：性別型</summary>
		public const SqlDbType GENDER_TYPE	= SqlDbType.Char;
		/// <summary>社員情報：性別型長</summary>
		public const int GENDER_LENGTH		= 1;
		
		/// <summary>社員情報：建屋</summary>
		public const string BLDG			= "Bldg";
		/// <summary>社員情報：建屋型</summary>
		public const SqlDbType BLDG_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：建屋型長</summary>
		public const int BLDG_LENGTH		= 20;
		
		/// <summary>社員情報：座席</summary>
		public const string ADDRESS			= "Address";
		/// <summary>社員情報：座席型</summary>
		public const SqlDbType ADDRESS_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：座席型長</summary>
		public const int ADDRESS_LENGTH		= 6;
		
		/// <summary>社員情報：業務詳細</summary>
		public const string JOB_DESC		= "JobDesc";
		/// <summary>社員情報：業務詳細型</summary>
		public const SqlDbType JOB_DESC_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：業務詳細型長</summary>
		public const int JOB_DESC_LENGTH	= 255;
		
		/// <summary>社員情報：経費部署</summary>
		public const string COST_CENTER			= "CostCenter";
		/// <summary>社員情報：経費部署型</summary>
		public const SqlDbType COST_CENTER_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：経費部署型長</summary>
		public const int COST_CENTER_LENGTH		= 10;
		
		/// <summary>社員情報：会社</summary>
		public const string COMPANY			= "Company";
		/// <summary>社員情報：会社型</summary>
		public const SqlDbType COMPANY_TYPE	= SqlDbType.VarChar;
		/// <summary>社員情報：会社型長</summary>
		public const int COMPANY_LENGTH		= 30;
		
		/// <summary>社員情報：ステイタス</summary>
		public const string STATUS			= "Status";
		/// <summary>社員情報：ステイタス型</summary>
		public const SqlDbType STATUS_TYPE	= SqlDbType.Char;
		/// <summary>社員情報：ステイタス型長</summary>
		public const int STATUS_LENGTH		= 1;
		
		/// <summary>社員情報：FLAG</summary>
		public const string FLAG			= "Flag";
		/// <summary>社員情報：FLAG型</summary>
		public const SqlDbType FLAG_TYPE	= SqlDbType.Char;
		/// <summary>社員情報：FLAG型長</summary>
		public const int FLAG_LENGTH		= 1;
		
		/// <summary>社員情報：並び順</summary>
		public const string EMPLOYEE_ORDER			= "EmployeeOrder";
		/// <summary>社員情報：並び順型</summary>
		public const SqlDbType EMPLOYEE_ORDER_TYPE	= SqlDbType.Int;
		/// <summary>社員情報：並び順型長</summary>
		public const int EMPLOYEE_ORDER_LENGTH		= 4;
		#endregion

		#region 組織情報テーブル定数
		/// <summary>組織情報：組織ID</summary>
		public const string ORG_ID			= "OrgID";
		/// <summary>組織情報：組織ID型</summary>
		public const SqlDbType ORG_ID_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織ID型長</summary>
		public const int ORG_ID_LENGTH		= 10;
		
		/// <summary>組織情報：組織親ID</summary>
		public const string ORG_PARENT_ID		= "OrgParentID";
		/// <summary>組織情報：組織親ID型</summary>
		public const SqlDbType ORG_PARENT_ID_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織親ID型長</summary>
		public const int ORG_PARENT_ID_LENGTH	= 10;
		
		/// <summary>組織情報：組織略称</summary>
		public const string ORG_SHORT_NAME		= "OrgShortName";
		/// <summary>組織情報：組織略称型</summary>
		public const SqlDbType ORG_SHORT_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織略称型長</summary>
		public const int ORG_SHORT_NAME_LENGTH		= 40;
		
		/// <summary>組織情報：組織略称（英語）</summary>
		public const string ORG_SHORT_NAME_E	= "OrgShortNameE";
		/// <summary>組織情報：組織略称（英語）型</summary>
		public const SqlDbType ORG_SHORT_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織略称（英語）型長</summary>
		public const int ORG_SHORT_NAME_E_LENGTH		= 40;
		
		/// <summary>組織情報：組織略称（フリガナ）</summary>
		public const string ORG_SHORT_NAME_KANA		= "OrgShortNameKANA";
		/// <summary>組織情報：組織略称（フリガナ）型</summary>
		public const SqlDbType ORG_SHORT_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織略称（フリガナ）型長</summary>
		public const int ORG_SHORT_NAME_KANA_LENGTH		= 40;
		
		/// <summary>組織情報：組織正式名称</summary>
		public const string ORG_NAME		= "OrgName";
		/// <summary>組織情報：組織正式名称型</summary>
		public const SqlDbType ORG_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織正式名称型長</summary>
		public const int ORG_NAME_LENGTH	= 40;
		
		/// <summary>組織情報：組織正式名称（英語名）</summary>
		public const string ORG_NAME_E		= "OrgNameE";
		/// <summary>組織情報：組織正式名称（英語名）型</summary>
		public const SqlDbType ORG_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織正式名称（英語名）型長</summary>
		public const int ORG_NAME_E_LENGTH	= 40;
		
		/// <summary>組織情報：組織正式名称（フリガナ）</summary>
		public const string ORG_NAME_KANA		= "OrgNameKANA";
		/// <summary>組織情報：組織正式名称（フリガナ）型</summary>
		public const SqlDbType ORG_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織正式名称（フリガナ）型長</summary>
		public const int ORG_NAME_KANA_LENGTH		= 40;
		
		/// <summary>組織情報：組織代表番号</summary>
		public const string ORG_TEL			= "OrgTel";
		/// <summary>組織情報：組織代表番号型</summary>
		public const SqlDbType ORG_TEL_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織代表番号型長</summary>
		public const int ORG_TEL_LENGTH		= 30;
		
		/// <summary>組織情報：組織代表メール</summary>
		public const string ORG_MAIL			= "OrgMail";
		/// <summary>組織情報：組織代表メール型</summary>
		public const SqlDbType ORG_MAIL_TYPE	= SqlDbType.VarChar;
		/// <summary>組織情報：組織代表メール型長</summary>
		public const int ORG_MAIL_LENGTH		= 255;
		
		/// <summary>組織情報：表示順</summary>
		public const string ORG_ORDER			= "OrgOrder";
		/// <summary>組織情報：表示順型</summary>
		public const SqlDbType ORG_ORDER_TYPE	= SqlDbType.Int;
		/// <summary>組織情報：表示順型長</summary>
		public const int ORG_ORDER_LENGTH		= 4;
		#endregion

		#region 権限情報テーブル定数
		/// <summary>権限情報：権限ID</summary>
		public const string ROLE_ID			= "RoleID";
		/// <summary>権限情報：権限ID型</summary>
		public const SqlDbType ROLE_ID_TYPE	= SqlDbType.VarChar;
		/// <summary>権限情報：権限ID型長</summary>
		public const int ROLE_ID_LENGTH		= 50;
		
		/// <summary>権限情報：権限管理レベル</summary>
		public const string ROLE_ADMIN_LEVEL			= "RoleAdminLevel";
		/// <summary>権限情報：権限管理レベル型</summary>
		public const SqlDbType ROLE_ADMIN_LEVEL_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：権限管理レベル型長</summary>
		public const int ROLE_ADMIN_LEVEL_LENGTH		= 4;
		
		/// <summary>権限情報：権限名</summary>
		public const string ROLE_NAME		= "RoleName";
		/// <summary>権限情報：権限名型</summary>
		public const SqlDbType ROLE_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>権限情報：権限名型長</summary>
		public const int ROLE_NAME_LENGTH	= 50;
		
		/// <summary>権限情報：管理ページ表示権限</summary>
		public const string ROLE_ADMIN_PAGE			= "RoleAdminPage";
		/// <summary>権限情報：管理ページ表示権限型</summary>
		public const SqlDbType ROLE_ADMIN_PAGE_TYPE	= SqlDbType.Bit;
		/// <summary>権限情報：管理ページ表示権限型長</summary>
		public const int ROLE_ADMIN_PAGE_LENGTH		= 1;
		
		/// <summary>権限情報：移動ページ表示権限</summary>
		public const string ROLE_MOVE_PAGE		= "RoleMovePage";
		/// <summary>権限情報：移動ページ表示権限型</summary>
		public const SqlDbType ROLE_MOVE_PAGE_TYPE	= SqlDbType.Bit;
		/// <summary>権限情報：移動ページ表示権限型長</summary>
		public const int ROLE_MOVE_PAGE_LENGTH		= 1;
		
		/// <summary>権限情報：並び順変更ページ表示権限</summary>
		public const string ROLE_ORDER_PAGE			= "RoleOrderPage";
		/// <summary>権限情報：並び順変更ページ表示権限型</summary>
		public const SqlDbType ROLE_ORDER_PAGE_TYPE	= SqlDbType.Bit;
		/// <summary>権限情報：並び順変更ページ表示権限型長</summary>
		public const int ROLE_ORDER_PAGE_LENGTH		= 1;
		
		/// <summary>権限情報：部門編集ページ表示権限</summary>
		public const string ROLE_ORG_PAGE		= "RoleOrgPage";
		/// <summary>権限情報：部門編集ページ表示権限型</summary>
		public const SqlDbType ROLE_ORG_PAGE_TYPE	= SqlDbType.Bit;
		/// <summary>権限情報：部門編集ページ表示権限型長</summary>
		public const int ROLE_ORG_PAGE_LENGTH		= 1;
		
		/// <summary>権限情報：役職編集ページ表示権限</summary>
		public const string ROLE_TITLE_PAGE			= "RoleTitlePage";
		/// <summary>権限情報：役職編集ページ表示権限型</summary>
		public const SqlDbType ROLE_TITLE_PAGE_TYPE	= SqlDbType.Bit;
		/// <summary>権限情報：役職編集ページ表示権限型長</summary>
		public const int ROLE_TITLE_PAGE_LENGTH		= 1;
		
		/// <summary>権限情報：社員ID変更権限</summary>
		public const string ROLE_EMPLOYEE_ID		= "RoleEmployeeID";
		/// <summary>権限情報：社員ID変更権限型</summary>
		public const SqlDbType ROLE_EMPLOYEE_ID_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：社員ID変更権限型長</summary>
		public const int ROLE_EMPLOYEE_ID_LENGTH		= 4;
		
		/// <summary>権限情報：InfoMasterのID変更権限</summary>
		public const string ROLE_ALIAS		= "RoleAlias";
		/// <summary>権限情報：InfoMasterのID変更権限型</summary>
		public const SqlDbType ROLE_ALIAS_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：InfoMasterのID変更権限型長</summary>
		public const int ROLE_ALIAS_LENGTH	= 4;
		
		/// <summary>権限情報：人事コード</summary>
		public const string ROLE_PERSON_NBR		= "RolePersonNbr";
		/// <summary>権限情報：人事コード型</summary>
		public const SqlDbType ROLE_PERSON_NBR_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：人事コード型</summary>
		public const int ROLE_PERSON_NBR_LENGTH		= 4;
		
		/// <summary>権限情報：組織ID</summary>
		public const string ROLE_ORG_ID			= "RoleOrgID";
		/// <summary>権限情報：組織ID型</summary>
		public const SqlDbType ROLE_ORG_ID_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：組織ID型長</summary>
		public const int ROLE_ORG_ID_LENGTH		= 4;
		
		/// <summary>権限情報：苗字（英名）</summary>
		public const string ROLE_FAMIILY_NAME_E			= "RoleFamiilyNameE";
		/// <summary>権限情報：苗字（英名）型</summary>
		public const SqlDbType ROLE_FAMIILY_NAME_E_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：苗字（英名）型長</summary>
		public const int ROLE_FAMIILY_NAME_E_LENGTH		= 4;
		
		/// <summary>権限情報：苗字（漢字名）</summary>
		public const string ROLE_FAMILY_NAME_KNJ		= "RoleFamilyNameKNJ";
		/// <summary>権限情報：苗字（漢字名）型</summary>
		public const SqlDbType ROLE_FAMILY_NAME_KNJ_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：苗字（漢字名）型長</summary>
		public const int ROLE_FAMILY_NAME_KNJ_LENGTH		= 4;
		
		/// <summary>権限情報：苗字（フリガナ）</summary>
		public const string ROLE_FAMILY_NAME_KANA		= "RoleFamilyNameKANA";
		/// <summary>権限情報：苗字（フリガナ）型</summary>
		public const SqlDbType ROLE_FAMILY_NAME_KANA_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：苗字（フリガナ）型長</summary>
		public const int ROLE_FAMILY_NAME_KANA_LENGTH		= 4;
		
		/// <summary>権限情報：名前（英名）</summary>
		public const string ROLE_GIVEN_NAME_E			= "RoleGivenNameE";
		/// <summary>権限情報：名前（英名）型</summary>
		public const SqlDbType ROLE_GIVEN_NAME_E_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：名前（英名）型長</summary>
		public const int ROLE_GIVEN_NAME_E_LENGTH		= 4;
		
		/// <summary>権限情報：名前（漢字名）</summary>
		public const string ROLE_GIVE_NAME_KNJ			= "RoleGiveNameKNJ";
		/// <summary>権限情報：名前（漢字名）型</summary>
		public const SqlDbType ROLE_GIVE_NAME_KNJ_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：名前（漢字名）型長</summary>
		public const int ROLE_GIVE_NAME_KNJ_LENGTH		= 4;
		
		/// <summary>権限情報：名前（フリガナ）</summary>
		public const string ROLE_GIVEN_NAME_KANA		= "RoleGivenNameKANA";
		/// <summary>権限情報：名前（フリガナ）型</summary>
		public const SqlDbType ROLE_GIVEN_NAME_KANA_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：名前（フリガナ）型長</summary>
		public const int ROLE_GIVEN_NAME_KANA_LENGTH		= 4;
		
		/// <summary>権限情報：旧姓（英名）</summary>
		public const string ROLE_BIRTH_NAME_E		= "RoleBirthNameE";
		/// <summary>権限情報：旧姓（英名）型</summary>
		public const SqlDbType ROLE_BIRTH_NAME_E_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：旧姓（英名）型長</summary>
		public const int ROLE_BIRTH_NAME_E_LENGTH	= 4;
		
		/// <summary>権限情報：旧姓（漢字名）</summary>
		public const string ROLE_BIRTH_NAME_KNJ			= "RoleBirthNameKNJ";
		/// <summary>権限情報：旧姓（漢字名）型</summary>
		public const SqlDbType ROLE_BIRTH_NAME_KNJ_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：旧姓（漢字名）型長</summary>
		public const int ROLE_BIRTH_NAME_KNJ_LENGTH		= 4;
		
		/// <summary>権限情報：旧姓（フリガナ）</summary>
		public const string ROLE_BIRTH_NAME_KANA		= "RoleBirthNameKANA";
		/// <summary>権限情報：旧姓（フリガナ）型</summary>
		public const SqlDbType ROLE_BIRTH_NAME_KANA_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：旧姓（フリガナ）型長</summary>
		public const int ROLE_BIRTH_NAME_KANA_LENGTH	= 4;
		
		/// <summary>権限情報：上司のID</summary>
		public const string ROLE_MANAGER_ID		= "RoleManagerID";
		/// <summary>権限情報：上司のID型</summary>
		public const SqlDbType ROLE_MANAGER_ID_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：上司のID型長</summary>
		public const int ROLE_MANAGER_ID_LENGTH		= 4;
		
		/// <summary>権限情報：電話番号１</summary>
		public const string ROLE_TELEPHONE1		= "RoleTelephone1";
		/// <summary>権限情報：電話番号１型</summary>
		public const SqlDbType ROLE_TELEPHONE1_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：電話番号１型長</summary>
		public const int ROLE_TELEPHONE1_LENGTH		= 4;
		
		/// <summary>権限情報：電話番号２</summary>
		public const string ROLE_TELEPHONE2		= "RoleTelephone2";
		/// <summary>権限情報：電話番号２型</summary>
		public const SqlDbType ROLE_TELEPHONE2_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：電話番号２型長</summary>
		public const int ROLE_TELEPHONE2_LENGTH		= 4;
		
		/// <summary>権限情報：メール１</summary>
		public const string ROLE_MAIL1			= "RoleMail1";
		/// <summary>権限情報：メール１型</summary>
		public const SqlDbType ROLE_MAIL1_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：メール１型長</summary>
		public const int ROLE_MAIL1_LENGTH		= 4;
		
		/// <summary>権限情報：メール２</summary>
		public const string ROLE_MAIL2			= "RoleMail2";
		/// <summary>権限情報：メール２型</summary>
		public const SqlDbType ROLE_MAIL2_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：メール２型長</summary>
		public const int ROLE_MAIL2_LENGTH		= 4;
		
		/// <summary>権限情報：写真表示許可</summary>
		public const string ROLE_ALLOW_PICT		= "RoleAllowPict";
		/// <summary>権限情報：写真表示許可型</summary>
		public const SqlDbType ROLE_ALLOW_PICT_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：写真表示許可型長</summary>
		public const int ROLE_ALLOW_PICT_LENGTH		= 4;
		
		/// <summary>権限情報：写真URL</summary>
		public const string ROLE_PICT_URL		= "RolePictURL";
		/// <summary>権限情報：写真URL型</summary>
		public const SqlDbType ROLE_PICT_URL_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：写真URL型長</summary>
		public const int ROLE_PICT_URL_LENGTH		= 4;
		
		/// <summary>権限情報：IDカード番号</summary>
		public const string ROLE_CARD_CODE		= "RoleCardCode";
		/// <summary>権限情報：IDカード番号型</summary>
		public const SqlDbType ROLE_CARD_CODE_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：IDカード番号型長</summary>
		public const int ROLE_CARD_CODE_LENGTH		= 4;
		
		/// <summary>権限情報：性別</summary>
		public const string ROLE_GENDER			= "RoleGender";
		/// <summary>権限情報：性別型</summary>
		public const SqlDbType ROLE_GENDER_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：性別型長</summary>
		public const int ROLE_GENDER_LENGTH		= 4;
		
		/// <summary>権限情報：役職ID</summary>
		public const string ROLE_TITLE_ID		= "RoleTitleID";
		/// <summary>権限情報：役職ID型</summary>
		public const SqlDbType ROLE_TITLE_ID_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：役職ID型長</summary>
		public const int ROLE_TITLE_ID_LENGTH		= 4;
		
		/// <summary>権限情報：建屋</summary>
		public const string ROLE_BLDG		= "RoleBldg";
		/// <summary>権限情報：建屋型</summary>
		public const SqlDbType ROLE_BLDG_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：建屋型長</summary>
		public const int ROLE_BLDG_LENGTH	= 4;
		
		/// <summary>権限情報：座席</summary>
		public const string ROLE_ADDRESS		= "RoleAddress";
		/// <summary>権限情報：座席型</summary>
		public const SqlDbType ROLE_ADDRESS_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：座席型長</summary>
		public const int ROLE_ADDRESS_LENGTH	= 4;
		
		/// <summary>権限情報：業務詳細</summary>
		public const string ROLE_JOB_DESC		= "RoleJobDesc";
		/// <summary>権限情報：業務詳細型</summary>
		public const SqlDbType ROLE_JOB_DESC_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：業務詳細型長</summary>
		public const int ROLE_JOB_DESC_LENGTH	= 4;
		
		/// <summary>権限情報：経費部署</summary>
		public const string ROLE_COST_CENTER		= "RolecostCenter";
		/// <summary>権限情報：経費部署型</summary>
		public const SqlDbType ROLE_COST_CENTER_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：経費部署型長</summary>
		public const int ROLE_COST_CENTER_LENGTH	= 4;
		
		/// <summary>権限情報：会社</summary>
		public const string ROLE_COMPANY	= "RoleCompany";
		/// <summary>権限情報：会社型</summary>
		public const SqlDbType ROLE_COMPANY_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：会社型長</summary>
		public const int ROLE_COMPANY_LENGTH	= 4;
		
		/// <summary>権限情報：ステイタス</summary>
		public const string ROLE_STATUS			= "RoleStatus";
		/// <summary>権限情報：ステイタス型</summary>
		public const SqlDbType ROLE_STATUS_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：ステイタス型長</summary>
		public const int ROLE_STATUS_LENGTH		= 4;
		
		/// <summary>権限情報：FLAG</summary>
		public const string ROLE_FLAG		= "RoleFlag";
		/// <summary>権限情報：FLAG型</summary>
		public const SqlDbType ROLE_FLAG_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：FLAG型長</summary>
		public const int ROLE_FLAG_LENGTH	= 4;
		
		/// <summary>権限情報：並び順</summary>
		public const string ROLE_EMPLOYEE_ORDER			= "RoleEmployeeOrder";
		/// <summary>権限情報：並び順型</summary>
		public const SqlDbType ROLE_EMPLOYEE_ORDER_TYPE	= SqlDbType.Int;
		/// <summary>権限情報：並び順型長</summary>
		public const int ROLE_EMPLOYEE_ORDER_LENGTH		= 4;
		#endregion

		#region 予定情報テーブル定数
		/// <summary>予定情報：予定ID</summary>
		public const string SCHEDULE_ID			= "ScheduleID";
		/// <summary>予定情報：予定ID型</summary>
		public const SqlDbType SCHEDULE_ID_TYPE	= SqlDbType.Int;
		/// <summary>予定情報：予定ID型長</summary>
		public const int SCHEDULE_ID_LENGTH		= 4;
		
		/// <summary>予定情報：意思表示文言</summary>
		public const string CONDITION			= "Condition";
		/// <summary>予定情報：意思表示文言型</summary>
		public const SqlDbType CONDITION_TYPE	= SqlDbType.VarChar;
		/// <summary>予定情報：意思表示文言型長</summary>
		public const int CONDITION_LENGTH		= 20;
		
		/// <summary>予定情報：帰席予定時間</summary>
		public const string RETURN_TIME			= "ReturnTime";
		/// <summary>予定情報：帰席予定時間型</summary>
		public const SqlDbType RETURN_TIME_TYPE	= SqlDbType.Char;
		/// <summary>予定情報：帰席予定時間型長</summary>
		public const int RETURN_TIME_LENGTH		= 5;
		
		/// <summary>予定情報：メモ</summary>
		public const string MEMO				= "Memo";
		/// <summary>予定情報：メモ型</summary>
		public const SqlDbType MEMO_TYPE		= SqlDbType.VarChar;
		/// <summary>予定情報：メモ型長</summary>
		public const int MEMO_LENGTH			= 255;
		
		/// <summary>予定情報：タイムスタンプ</summary>
		public const string TIME_STAMP			= "TimeStamp";
		/// <summary>予定情報：タイムスタンプ型</summary>
		public const SqlDbType TIME_STAMP_TYPE	= SqlDbType.DateTime;
		/// <summary>予定情報：タイムスタンプ型長</summary>
		public const int TIME_STAMP_LENGTH		= 8;
		#endregion

		#region 役職情報テーブル定数
		/// <summary>役職情報：役職ID</summary>
		public const string TITLE_ID			= "TitleID";
		/// <summary>役職情報：役職ID型</summary>
		public const SqlDbType TITLE_ID_TYPE	= SqlDbType.UniqueIdentifier;
		/// <summary>役職情報：役職ID型長</summary>
		public const int TITLE_ID_LENGTH		= 16;
		
		/// <summary>役職情報：役職名称</summary>
		public const string TITLE_NAME		= "TitleName";
		/// <summary>役職情報：役職名称型</summary>
		public const SqlDbType TITLE_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職名称型長</summary>
		public const int TITLE_NAME_LENGTH	= 30;
		
		/// <summary>役職情報：役職名称（英語）</summary>
		public const string TITLE_NAME_E	= "TitleNameE";
		/// <summary>役職情報：役職名称（英語）型</summary>
		public const SqlDbType TITLE_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職名称（英語）型長</summary>
		public const int TITLE_NAME_E_LENGTH		= 30;
		
		/// <summary>役職情報：役職名称（フリガナ）</summary>
		public const string TITLE_NAME_KANA		= "TitleNameKANA";
		/// <summary>役職情報：役職名称（フリガナ）型</summary>
		public const SqlDbType TITLE_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職名称（フリガナ）型長</summary>
		public const int TITLE_NAME_KANA_LENGTH		= 30;
		
		/// <summary>役職情報：役職略称</summary>
		public const string TITLE_SHORT_NAME		= "TitleShortName";
		/// <summary>役職情報：役職略称型</summary>
		public const SqlDbType TITLE_SHORT_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職略称型長</summary>
		public const int TITLE_SHORT_NAME_LENGTH		= 30;
		
		/// <summary>役職情報：役職略称（英語）</summary>
		public const string TITLE_SHORT_NAME_E	= "TitleShortNameE";
		/// <summary>役職情報：役職略称（英語）型</summary>
		public const SqlDbType TITLE_SHORT_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職略称（英語）型長</summary>
		public const int TITLE_SHORT_NAME_E_LENGTH		= 30;
		
		/// <summary>役職情報：役職略称（フリガナ）</summary>
		public const string TITLE_SHORT_NAME_KANA		= "TitleShortNameKANA";
		/// <summary>役職情報：役職略称（フリガナ）型</summary>
		public const SqlDbType TITLE_SHORT_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>役職情報：役職略称（フリガナ）型長</summary>
		public const int TITLE_SHORT_NAME_KANA_LENGTH		= 30;
		
		/// <summary>役職情報：役職並び順</summary>
		public const string TITLE_ORDER			= "TitleOrder";
		/// <summary>役職情報：役職並び順型</summary>
		public const SqlDbType TITLE_ORDER_TYPE	= SqlDbType.Int;
		/// <summary>役職情報：役職並び順型長</summary>
		public const int TITLE_ORDER_LENGTH		= 4;
		#endregion

		#region システム管理者テーブル定数
		/// <summary>システム管理者：管理者レベル</summary>
		public const string ADMIN_LEVEL		= "AdminLevel";
		/// <summary>システム管理者：管理者レベル型</summary>
		public const SqlDbType ADMIN_LEVEL_TYPE	= SqlDbType.Int;
		/// <summary>システム管理者：管理者レベル型長</summary>
		public const int ADMIN_LEVEL_LENGTH		= 4;
		#endregion
		
		#region Result情報テーブル定数
		/// <summary>Result情報：上司社員氏名</summary>
		public const string MANAGER_EMPLOYEE_NAME		= "ManagerEmployeeName";
		/// <summary>Result情報：上司社員氏名型</summary>
		public const SqlDbType MANAGER_EMPLOYEE_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：上司社員氏名型長</summary>
		public const int MANAGER_EMPLOYEE_NAME_LENGTH		= 81;
		
		/// <summary>Result情報：社員氏名</summary>
		public const string EMPLOYEE_NAME		= "EmployeeName";
		/// <summary>Result情報：社員氏名型</summary>
		public const SqlDbType EMPLOYEE_NAME_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：社員氏名型長</summary>
		public const int EMPLOYEE_NAME_LENGTH		= 81;
		
		/// <summary>Result情報：社員氏名（フリガナ）</summary>
		public const string EMPLOYEE_NAME_KANA		= "EmployeeNameKANA";
		/// <summary>Result情報：社員氏名（フリガナ）型</summary>
		public const SqlDbType EMPLOYEE_NAME_KANA_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：社員氏名（フリガナ）型長</summary>
		public const int EMPLOYEE_NAME_KANA_LENGTH		= 81;
		
		/// <summary>Result情報：社員氏名（英語）</summary>
		public const string EMPLOYEE_NAME_E			= "EmployeeNameE";
		/// <summary>Result情報：社員氏名（英語）型</summary>
		public const SqlDbType EMPLOYEE_NAME_E_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：社員氏名（英語）型長</summary>
		public const int EMPLOYEE_NAME_E_LENGTH		= 81;
		
		/// <summary>Result情報：記録タイプ</summary>
		public const string RECORD_TYPE			= "Type";
		/// <summary>記録タイプ：「Emp」</summary>
		public const string ITEM_TYPE_EMP		= "Emp";
		/// <summary>記録タイプ：「Org」</summary>
		public const string ITEM_TYPE_ORG		= "Org";
		
		/// <summary>Result情報：記録タイプ</summary>
		public const string ITEM_TYPE			= "Type";
		/// <summary>Result情報：記録タイプ型</summary>
		public const SqlDbType ITEM_TYPE_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：記録タイプ型長</summary>
		public const int ITEM_TYPE_LENGTH		= 5;
		
		/// <summary>Result情報：古い社員ID</summary>
		public const string EMPLOYEE_ID_OLD			= "EmployeeID_Old";
		/// <summary>Result情報：古い社員ID型</summary>
		public const SqlDbType EMPLOYEE_ID_OLD_TYPE	= SqlDbType.VarChar;
		/// <summary>Result情報：古い社員ID型長</summary>
		public const int EMPLOYEE_ID_OLD_LENGTH		= 15;
		
		/// <summary>Result情報：リスト表示文言</summary>
		public const string LIST_CAPTION			= "ListCaption";
		/// <summary>Result情報：リスト表示文言型</summary>
		public const SqlDbType LIST_CAPTION_TYPE		= SqlDbType.VarChar;
		/// <summary>Result情報：リスト表示文言型長</summary>
		public const int LIST_CAPTION_LENGTH		= 255;
		#endregion
	}
}
