/*
 * Holds compile-time constants that describe database columns, grouped under Employee,
 * Organization, Admin, Schedule, Title, view and set headings. Most columns get three constants
 * sharing one prefix: the column name string, its System.Data.SqlDbType and an int length. A
 * caller can therefore take name, type and size from the same prefix. A few extra string constants
 * hold fixed values for certain columns, such as the gender codes and the item type markers.
 * Because these are public const fields, C# copies their values into every referencing assembly at
 * compile time, so a changed value takes effect there only after a rebuild.
 */
using System;

namespace PresenceBoardManager.Consts
{
    /// <summary>
    /// Only constants are declared, so every member is reached as TableColumn.NAME. The string
    /// value, not the constant's identifier, is the text that names the column. Renaming an
    /// identifier leaves the SQL side untouched, while changing a string points at a different
    /// column.
    /// </summary>
    public class TableColumn
    {
        // Employee Table Columns
        public const string EMPLOYEE_ID = "EmployeeID";
        /// <summary>
        /// EmployeeID is VarChar with a length of 15. MANAGER_ID and EMPLOYEE_ID_OLD below carry
        /// the same VarChar and 15, and Admin.CreateTable declares EmployeeID as varchar(15) in the
        /// Admins table. A size change made here alone would leave those out of step.
        /// </summary>
        public const System.Data.SqlDbType EMPLOYEE_ID_TYPE = System.Data.SqlDbType.VarChar;
        /// <summary>
        /// For VarChar and Char columns the length is the declared maximum size of the column.
        /// </summary>
        public const int EMPLOYEE_ID_LENGTH = 15;
        public const string ALIAS = "Alias";
        public const System.Data.SqlDbType ALIAS_TYPE = System.Data.SqlDbType.VarChar;
        public const int ALIAS_LENGTH = 15;
        public const string PERSON_NBR = "PersonNbr";
        /// <summary>
        /// PersonNbr, AllowPict and EmployeeOrder are the Employee columns typed Int; the rest of
        /// the Employee group is VarChar or Char.
        /// </summary>
        public const System.Data.SqlDbType PERSON_NBR_TYPE = System.Data.SqlDbType.Int;
        public const int PERSON_NBR_LENGTH = 9;
        public const string FAMILY_NAME_E = "FamilyNameE";
        /// <summary>
        /// Family, given and birth names each come in three variants suffixed E, KNJ and KANA, all
        /// VarChar with length 40. The E and KANA suffixes recur in the Organization and Title
        /// groups and in the view columns below.
        /// </summary>
        public const System.Data.SqlDbType FAMILY_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int FAMILY_NAME_E_LENGTH = 40;
        public const string FAMILY_NAME_KNJ = "FamilyNameKNJ";
        public const System.Data.SqlDbType FAMILY_NAME_KNJ_TYPE = System.Data.SqlDbType.VarChar;
        public const int FAMILY_NAME_KNJ_LENGTH = 40;
        public const string FAMILY_NAME_KANA = "FamilyNameKANA";
        public const System.Data.SqlDbType FAMILY_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int FAMILY_NAME_KANA_LENGTH = 40;
        public const string GIVEN_NAME_E = "GivenNameE";
        public const System.Data.SqlDbType GIVEN_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int GIVEN_NAME_E_LENGTH = 40;
        public const string GIVEN_NAME_KNJ = "GivenNameKNJ";
        public const System.Data.SqlDbType GIVEN_NAME_KNJ_TYPE = System.Data.SqlDbType.VarChar;
        public const int GIVEN_NAME_KNJ_LENGTH = 40;
        public const string GIVEN_NAME_KANA = "GivenNameKANA";
        public const System.Data.SqlDbType GIVEN_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int GIVEN_NAME_KANA_LENGTH = 40;
        public const string BIRTH_NAME_E = "BirthNameE";
        public const System.Data.SqlDbType BIRTH_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int BIRTH_NAME_E_LENGTH = 40;
        public const string BIRTH_NAME_KNJ = "BirthNameKNJ";
        public const System.Data.SqlDbType BIRTH_NAME_KNJ_TYPE = System.Data.SqlDbType.VarChar;
        public const int BIRTH_NAME_KNJ_LENGTH = 40;
        public const string BIRTH_NAME_KANA = "BirthNameKANA";
        public const System.Data.SqlDbType BIRTH_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int BIRTH_NAME_KANA_LENGTH = 40;
        public const string MANAGER_ID = "ManagerID";
        public const System.Data.SqlDbType MANAGER_ID_TYPE = System.Data.SqlDbType.VarChar;
        public const int MANAGER_ID_LENGTH = 15;
        public const string TELEPHONE1 = "Telephone1";
        public const System.Data.SqlDbType TELEPHONE1_TYPE = System.Data.SqlDbType.VarChar;
        public const int TELEPHONE1_LENGTH = 30;
        public const string TELEPHONE2 = "Telephone2";
        public const System.Data.SqlDbType TELEPHONE2_TYPE = System.Data.SqlDbType.VarChar;
        public const int TELEPHONE2_LENGTH = 30;
        public const string MAIL1 = "Mail1";
        public const System.Data.SqlDbType MAIL1_TYPE = System.Data.SqlDbType.VarChar;
        public const int MAIL1_LENGTH = 255;
        public const string MAIL2 = "Mail2";
        public const System.Data.SqlDbType MAIL2_TYPE = System.Data.SqlDbType.VarChar;
        public const int MAIL2_LENGTH = 255;
        public const string ALLOW_PICT = "AllowPict";
        public const System.Data.SqlDbType ALLOW_PICT_TYPE = System.Data.SqlDbType.Int;
        /// <summary>
        /// AllowPict, like most Int columns in this class, uses length 4, which is the byte size of
        /// a SQL Server int.
        /// </summary>
        public const int ALLOW_PICT_LENGTH = 4;
        public const string PICT_URL = "PictURL";
        public const System.Data.SqlDbType PICT_URL_TYPE = System.Data.SqlDbType.VarChar;
        public const int PICT_URL_LENGTH = 255;
        public const string CARD_CODE = "CardCode";
        public const System.Data.SqlDbType CARD_CODE_TYPE = System.Data.SqlDbType.VarChar;
        public const int CARD_CODE_LENGTH = 10;
        public const string GENDER = "Gender";
        /// <summary>
        /// Gender is a fixed-width Char of length 1, so it holds exactly one character. GENDER_MALE
        /// and GENDER_FEMALE are the one-character values declared for it, and each fits that
        /// width.
        /// </summary>
        public const System.Data.SqlDbType GENDER_TYPE = System.Data.SqlDbType.Char;
        public const int GENDER_LENGTH = 1;
        public const string GENDER_MALE = "M";
        public const string GENDER_FEMALE = "F";
        public const string BLDG = "Bldg";
        public const System.Data.SqlDbType BLDG_TYPE = System.Data.SqlDbType.VarChar;
        public const int BLDG_LENGTH = 20;
        public const string ADDRESS = "Address";
        public const System.Data.SqlDbType ADDRESS_TYPE = System.Data.SqlDbType.VarChar;
        public const int ADDRESS_LENGTH = 5;
        public const string JOB_DESC = "JobDesc";
        public const System.Data.SqlDbType JOB_DESC_TYPE = System.Data.SqlDbType.VarChar;
        public const int JOB_DESC_LENGTH = 255;
        public const string COST_CENTER = "CostCenter";
        public const System.Data.SqlDbType COST_CENTER_TYPE = System.Data.SqlDbType.VarChar;
        public const int COST_CENTER_LENGTH = 10;
        public const string COMPANY = "Company";
        public const System.Data.SqlDbType COMPANY_TYPE = System.Data.SqlDbType.VarChar;
        public const int COMPANY_LENGTH = 30;
        public const string STATUS = "Status";
        /// <summary>
        /// Status and Flag are also single-character Char columns, but no value constants are
        /// declared for them here.
        /// </summary>
        public const System.Data.SqlDbType STATUS_TYPE = System.Data.SqlDbType.Char;
        public const int STATUS_LENGTH = 1;
        public const string FLAG = "Flag";
        public const System.Data.SqlDbType FLAG_TYPE = System.Data.SqlDbType.Char;
        public const int FLAG_LENGTH = 1;
        public const string EMPLOYEE_ORDER = "EmployeeOrder";
        /// <summary>
        /// EmployeeOrder, OrgOrder and TitleOrder are all Int with length 4.
        /// </summary>
        public const System.Data.SqlDbType EMPLOYEE_ORDER_TYPE = System.Data.SqlDbType.Int;
        public const int EMPLOYEE_ORDER_LENGTH = 4;

        // Organization Table Columns
        public const string ORG_ID = "OrgID";
        /// <summary>
        /// OrgID and OrgParentID share VarChar with length 10, so a value taken from one column
        /// fits the other.
        /// </summary>
        public const System.Data.SqlDbType ORG_ID_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_ID_LENGTH = 10;
        public const string ORG_PARENT_ID = "OrgParentID";
        public const System.Data.SqlDbType ORG_PARENT_ID_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_PARENT_ID_LENGTH = 10;
        public const string ORG_SHORT_NAME = "OrgShortName";
        /// <summary>
        /// Organization names repeat the plain, E and KANA pattern for both short and full names.
        /// Each is VarChar with length 40, the same size as the employee name parts.
        /// </summary>
        public const System.Data.SqlDbType ORG_SHORT_NAME_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_SHORT_NAME_LENGTH = 40;
        public const string ORG_SHORT_NAME_E = "OrgShortNameE";
        public const System.Data.SqlDbType ORG_SHORT_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_SHORT_NAME_E_LENGTH = 40;
        public const string ORG_SHORT_NAME_KANA = "OrgShortNameKANA";
        public const System.Data.SqlDbType ORG_SHORT_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_SHORT_NAME_KANA_LENGTH = 40;
        public const string ORG_NAME = "OrgName";
        public const System.Data.SqlDbType ORG_NAME_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_NAME_LENGTH = 40;
        public const string ORG_NAME_E = "OrgNameE";
        public const System.Data.SqlDbType ORG_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_NAME_E_LENGTH = 40;
        public const string ORG_NAME_KANA = "OrgNameKANA";
        public const System.Data.SqlDbType ORG_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_NAME_KANA_LENGTH = 40;
        public const string ORG_TEL = "OrgTel";
        /// <summary>
        /// OrgTel and OrgMail use the same 30 and 255 sizes as the employee Telephone and Mail
        /// columns.
        /// </summary>
        public const System.Data.SqlDbType ORG_TEL_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_TEL_LENGTH = 30;
        public const string ORG_MAIL = "OrgMail";
        public const System.Data.SqlDbType ORG_MAIL_TYPE = System.Data.SqlDbType.VarChar;
        public const int ORG_MAIL_LENGTH = 255;
        public const string ORG_ORDER = "OrgOrder";
        public const System.Data.SqlDbType ORG_ORDER_TYPE = System.Data.SqlDbType.Int;
        public const int ORG_ORDER_LENGTH = 4;

        // Admin Table Columns
        public const string ROLE_ID = "RoleID";
        /// <summary>
        /// RoleID is VarChar with length 50 and RoleAdminLevel is Int. The five Role…Page columns
        /// that follow are Bit with length 1, the SqlDbType that maps to a SQL Server bit holding
        /// 0, 1 or NULL.
        /// </summary>
        public const System.Data.SqlDbType ROLE_ID_TYPE = System.Data.SqlDbType.VarChar;
        public const int ROLE_ID_LENGTH = 50;
        public const string ROLE_ADMIN_LEVEL = "RoleAdminLevel";
        public const System.Data.SqlDbType ROLE_ADMIN_LEVEL_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_ADMIN_LEVEL_LENGTH = 4;
        public const string ROLE_NAME = "RoleName";
        public const System.Data.SqlDbType ROLE_NAME_TYPE = System.Data.SqlDbType.VarChar;
        public const int ROLE_NAME_LENGTH = 50;
        public const string ROLE_ADMIN_PAGE = "RoleAdminPage";
        public const System.Data.SqlDbType ROLE_ADMIN_PAGE_TYPE = System.Data.SqlDbType.Bit;
        public const int ROLE_ADMIN_PAGE_LENGTH = 1;
        public const string ROLE_MOVE_PAGE = "RoleMovePage";
        public const System.Data.SqlDbType ROLE_MOVE_PAGE_TYPE = System.Data.SqlDbType.Bit;
        public const int ROLE_MOVE_PAGE_LENGTH = 1;
        public const string ROLE_ORDER_PAGE = "RoleOrderPage";
        public const System.Data.SqlDbType ROLE_ORDER_PAGE_TYPE = System.Data.SqlDbType.Bit;
        public const int ROLE_ORDER_PAGE_LENGTH = 1;
        public const string ROLE_ORG_PAGE = "RoleOrgPage";
        public const System.Data.SqlDbType ROLE_ORG_PAGE_TYPE = System.Data.SqlDbType.Bit;
        public const int ROLE_ORG_PAGE_LENGTH = 1;
        public const string ROLE_TITLE_PAGE = "RoleTitlePage";
        public const System.Data.SqlDbType ROLE_TITLE_PAGE_TYPE = System.Data.SqlDbType.Bit;
        public const int ROLE_TITLE_PAGE_LENGTH = 1;
        public const string ROLE_EMPLOYEE_ID = "RoleEmployeeID";
        /// <summary>
        /// From RoleEmployeeID through RoleEmployeeOrder, every column is Int with length 4. Their
        /// names take Employee, Organization and Title column names with a Role prefix.
        /// </summary>
        public const System.Data.SqlDbType ROLE_EMPLOYEE_ID_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_EMPLOYEE_ID_LENGTH = 4;
        public const string ROLE_ALIAS = "RoleAlias";
        public const System.Data.SqlDbType ROLE_ALIAS_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_ALIAS_LENGTH = 4;
        public const string ROLE_PERSON_NBR = "RolePersonNbr";
        public const System.Data.SqlDbType ROLE_PERSON_NBR_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_PERSON_NBR_LENGTH = 4;
        public const string ROLE_ORG_ID = "RoleOrgID";
        public const System.Data.SqlDbType ROLE_ORG_ID_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_ORG_ID_LENGTH = 4;
        public const string ROLE_FAMIILY_NAME_E = "RoleFamiilyNameE";
        /// <summary>
        /// The string value here is RoleFamiilyNameE, and ROLE_GIVE_NAME_KNJ and ROLE_COST_CENTER
        /// below hold RoleGiveNameKNJ and RolecostCenter. Code that builds a Role column name by
        /// prefixing another column name will not produce these exact strings, so reach them
        /// through the constants.
        /// </summary>
        public const System.Data.SqlDbType ROLE_FAMIILY_NAME_E_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_FAMIILY_NAME_E_LENGTH = 4;
        public const string ROLE_FAMILY_NAME_KNJ = "RoleFamilyNameKNJ";
        public const System.Data.SqlDbType ROLE_FAMILY_NAME_KNJ_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_FAMILY_NAME_KNJ_LENGTH = 4;
        public const string ROLE_FAMILY_NAME_KANA = "RoleFamilyNameKANA";
        public const System.Data.SqlDbType ROLE_FAMILY_NAME_KANA_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_FAMILY_NAME_KANA_LENGTH = 4;
        public const string ROLE_GIVEN_NAME_E = "RoleGivenNameE";
        public const System.Data.SqlDbType ROLE_GIVEN_NAME_E_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_GIVEN_NAME_E_LENGTH = 4;
        public const string ROLE_GIVE_NAME_KNJ = "RoleGiveNameKNJ";
        public const System.Data.SqlDbType ROLE_GIVE_NAME_KNJ_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_GIVE_NAME_KNJ_LENGTH = 4;
        public const string ROLE_GIVEN_NAME_KANA = "RoleGivenNameKANA";
        public const System.Data.SqlDbType ROLE_GIVEN_NAME_KANA_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_GIVEN_NAME_KANA_LENGTH = 4;
        public const string ROLE_BIRTH_NAME_E = "RoleBirthNameE";
        public const System.Data.SqlDbType ROLE_BIRTH_NAME_E_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_BIRTH_NAME_E_LENGTH = 4;
        public const string ROLE_BIRTH_NAME_KNJ = "RoleBirthNameKNJ";
        public const System.Data.SqlDbType ROLE_BIRTH_NAME_KNJ_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_BIRTH_NAME_KNJ_LENGTH = 4;
        public const string ROLE_BIRTH_NAME_KANA = "RoleBirthNameKANA";
        public const System.Data.SqlDbType ROLE_BIRTH_NAME_KANA_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_BIRTH_NAME_KANA_LENGTH = 4;
        public const string ROLE_MANAGER_ID = "RoleManagerID";
        public const System.Data.SqlDbType ROLE_MANAGER_ID_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_MANAGER_ID_LENGTH = 4;
        public const string ROLE_TELEPHONE1 = "RoleTelephone1";
        public const System.Data.SqlDbType ROLE_TELEPHONE1_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_TELEPHONE1_LENGTH = 4;
        public const string ROLE_TELEPHONE2 = "RoleTelephone2";
        public const System.Data.SqlDbType ROLE_TELEPHONE2_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_TELEPHONE2_LENGTH = 4;
        public const string ROLE_MAIL1 = "RoleMail1";
        public const System.Data.SqlDbType ROLE_MAIL1_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_MAIL1_LENGTH = 4;
        public const string ROLE_MAIL2 = "RoleMail2";
        public const System.Data.SqlDbType ROLE_MAIL2_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_MAIL2_LENGTH = 4;
        public const string ROLE_ALLOW_PICT = "RoleAllowPict";
        public const System.Data.SqlDbType ROLE_ALLOW_PICT_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_ALLOW_PICT_LENGTH = 4;
        public const string ROLE_PICT_URL = "RolePictURL";
        public const System.Data.SqlDbType ROLE_PICT_URL_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_PICT_URL_LENGTH = 4;
        public const string ROLE_CARD_CODE = "RoleCardCode";
        public const System.Data.SqlDbType ROLE_CARD_CODE_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_CARD_CODE_LENGTH = 4;
        public const string ROLE_GENDER = "RoleGender";
        public const System.Data.SqlDbType ROLE_GENDER_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_GENDER_LENGTH = 4;
        public const string ROLE_TITLE_ID = "RoleTitleID";
        public const System.Data.SqlDbType ROLE_TITLE_ID_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_TITLE_ID_LENGTH = 4;
        public const string ROLE_BLDG = "RoleBldg";
        public const System.Data.SqlDbType ROLE_BLDG_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_BLDG_LENGTH = 4;
        public const string ROLE_ADDRESS = "RoleAddress";
        public const System.Data.SqlDbType ROLE_ADDRESS_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_ADDRESS_LENGTH = 4;
        public const string ROLE_JOB_DESC = "RoleJobDesc";
        public const System.Data.SqlDbType ROLE_JOB_DESC_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_JOB_DESC_LENGTH = 4;
        public const string ROLE_COST_CENTER = "RolecostCenter";
        public const System.Data.SqlDbType ROLE_COST_CENTER_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_COST_CENTER_LENGTH = 4;
        public const string ROLE_COMPANY = "RoleCompany";
        public const System.Data.SqlDbType ROLE_COMPANY_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_COMPANY_LENGTH = 4;
        public const string ROLE_STATUS = "RoleStatus";
        public const System.Data.SqlDbType ROLE_STATUS_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_STATUS_LENGTH = 4;
        public const string ROLE_FLAG = "RoleFlag";
        public const System.Data.SqlDbType ROLE_FLAG_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_FLAG_LENGTH = 4;
        public const string ROLE_EMPLOYEE_ORDER = "RoleEmployeeOrder";
        public const System.Data.SqlDbType ROLE_EMPLOYEE_ORDER_TYPE = System.Data.SqlDbType.Int;
        public const int ROLE_EMPLOYEE_ORDER_LENGTH = 4;

        // Schedule Table Columns
        public const string SCHEDULE_ID = "ScheduleID";
        public const System.Data.SqlDbType SCHEDULE_ID_TYPE = System.Data.SqlDbType.Int;
        public const int SCHEDULE_ID_LENGTH = 4;
        public const string CONDITION = "Condition";
        public const System.Data.SqlDbType CONDITION_TYPE = System.Data.SqlDbType.VarChar;
        public const int CONDITION_LENGTH = 20;
        public const string RETURN_TIME = "ReturnTime";
        public const System.Data.SqlDbType RETURN_TIME_TYPE = System.Data.SqlDbType.Char;
        /// <summary>
        /// ReturnTime is fixed-width Char, so SQL Server pads stored values shorter than 5
        /// characters with trailing spaces, and reads return the padded text.
        /// </summary>
        public const int RETURN_TIME_LENGTH = 5;
        public const string MEMO = "Memo";
        public const System.Data.SqlDbType MEMO_TYPE = System.Data.SqlDbType.VarChar;
        public const int MEMO_LENGTH = 255;
        public const string TIME_STAMP = "TimeStamp";
        /// <summary>
        /// TimeStamp is typed DateTime, so it holds a date and time value rather than a rowversion.
        /// Its length of 8 matches the byte size of a SQL Server datetime.
        /// </summary>
        public const System.Data.SqlDbType TIME_STAMP_TYPE = System.Data.SqlDbType.DateTime;
        public const int TIME_STAMP_LENGTH = 8;

        // Title Table Columns
        public const string TITLE_ID = "TitleID";
        /// <summary>
        /// Title names repeat the plain, E and KANA variants for full and short names. All are
        /// VarChar with length 30, smaller than the 40 used for organization names.
        /// </summary>
        public const System.Data.SqlDbType TITLE_ID_TYPE = System.Data.SqlDbType.Int;
        public const int TITLE_ID_LENGTH = 4;
        public const string TITLE_NAME = "TitleName";
        public const System.Data.SqlDbType TITLE_NAME_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_NAME_LENGTH = 30;
        public const string TITLE_NAME_E = "TitleNameE";
        public const System.Data.SqlDbType TITLE_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_NAME_E_LENGTH = 30;
        public const string TITLE_NAME_KANA = "TitleNameKANA";
        public const System.Data.SqlDbType TITLE_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_NAME_KANA_LENGTH = 30;
        public const string TITLE_SHORT_NAME = "TitleShortName";
        public const System.Data.SqlDbType TITLE_SHORT_NAME_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_SHORT_NAME_LENGTH = 30;
        public const string TITLE_SHORT_NAME_E = "TitleShortNameE";
        public const System.Data.SqlDbType TITLE_SHORT_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_SHORT_NAME_E_LENGTH = 30;
        public const string TITLE_SHORT_NAME_KANA = "TitleShortNameKANA";
        public const System.Data.SqlDbType TITLE_SHORT_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int TITLE_SHORT_NAME_KANA_LENGTH = 30;
        public const string TITLE_ORDER = "TitleOrder";
        public const System.Data.SqlDbType TITLE_ORDER_TYPE = System.Data.SqlDbType.Int;
        public const int TITLE_ORDER_LENGTH = 4;

        // View Columns
        public const string ADMIN_LEVEL = "AdminLevel";
        /// <summary>
        /// AdminLevel has the same name and Int type as the column Admin.CreateTable declares as
        /// int NOT NULL in the Admins table.
        /// </summary>
        public const System.Data.SqlDbType ADMIN_LEVEL_TYPE = System.Data.SqlDbType.Int;
        public const int ADMIN_LEVEL_LENGTH = 4;
        public const string EMPLOYEE_NAME = "EmployeeName";
        public const System.Data.SqlDbType EMPLOYEE_NAME_TYPE = System.Data.SqlDbType.VarChar;
        /// <summary>
        /// 81 is one more than twice the 40 used by each family and given name column. The KANA and
        /// E variants below use the same 81.
        /// </summary>
        public const int EMPLOYEE_NAME_LENGTH = 81;
        public const string EMPLOYEE_NAME_KANA = "EmployeeNameKANA";
        public const System.Data.SqlDbType EMPLOYEE_NAME_KANA_TYPE = System.Data.SqlDbType.VarChar;
        public const int EMPLOYEE_NAME_KANA_LENGTH = 81;
        public const string EMPLOYEE_NAME_E = "EmployeeNameE";
        public const System.Data.SqlDbType EMPLOYEE_NAME_E_TYPE = System.Data.SqlDbType.VarChar;
        public const int EMPLOYEE_NAME_E_LENGTH = 81;
        public const string ITEM_TYPE = "Type";
        /// <summary>
        /// Type holds markers of up to 5 characters. ITEM_TYPE_EMP and ITEM_TYPE_ORG are the two
        /// values declared for it, each three characters long.
        /// </summary>
        public const System.Data.SqlDbType ITEM_TYPE_TYPE = System.Data.SqlDbType.VarChar;
        public const int ITEM_TYPE_LENGTH = 5;
        public const string ITEM_TYPE_EMP = "Emp";
        public const string ITEM_TYPE_ORG = "Org";

        // Set Column
        public const string EMPLOYEE_ID_OLD = "EmployeeID_Old";
        /// <summary>
        /// EmployeeID_Old carries the same VarChar and 15 as EmployeeID, so any EmployeeID value
        /// fits it unchanged.
        /// </summary>
        public const System.Data.SqlDbType EMPLOYEE_ID_OLD_TYPE = System.Data.SqlDbType.VarChar;
        public const int EMPLOYEE_ID_OLD_LENGTH = 15;

        // Set Column
        public const string LIST_CAPTION = "ListCaption";
        public const System.Data.SqlDbType LIST_CAPTION_TYPE = System.Data.SqlDbType.VarChar;
        public const int LIST_CAPTION_LENGTH = 255;

        /// <summary>
        /// Unlike the other column names, this string has no type or length partner. Its value is
        /// the lower-case column name, the same column that Backup.CreateDB reads from
        /// master.dbo.sysdatabases and Backup.GetDateList filters with LIKE.
        /// </summary>
        public const string SYSDABABASE_NAME = "name";
    }
}
