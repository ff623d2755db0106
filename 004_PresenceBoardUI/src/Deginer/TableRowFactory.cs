/*
 * Builds one table row per employee field for display or editing, deciding each field from the
 * viewer's authority level and the Roles table. The base factory returns a text row, or null for a
 * hidden field. TableEditRowFactory returns an input row for an editable field and falls back to
 * the base for hidden or read-only ones. Both factories map the field key to a Roles column for
 * its rule and to a heading through GetTitle, and they read values from the employee DataRow; keys
 * backed by a dropdown go through DDLTableRowConfig.
 */
namespace PresenceBoard.UI.Deginer
{
	using System.Data;
	using System.Web.UI.WebControls;
	using PresenceBoard.Controller;

	/// <summary>
	/// 社員情報の項目行を作成します。
	/// 項目ごとの表示・編集の可否は Roles テーブル(権限レベルごとの Role&lt;項目&gt; 列)に従います。
	/// </summary>
	public class TableRowFactory
	{
		public TableRowFactory()
		{
		}

		/// <summary>
		/// 表示用の行を返します。表示できない項目は null を返します。
		/// </summary>
		/// <param name="level">閲覧者の権限</param>
		/// <param name="dr">社員情報</param>
		/// <param name="key">項目名</param>
		public virtual TableRow GetTableRow(AuthorityLevel level, DataRow dr, string key)
		{
			// Only EDIT_NG hides a field; every other edit type gives a display row.
			if (GetEditType(level, key) == EditType.EDIT_NG)
			{
				return null;
			}
			return new EmployeeInfoTableRow(GetTitle(key), GetText(dr, key), key);
		}

		/// <summary>
		/// 権限レベルと項目から Roles テーブルの編集タイプを取得します。
		/// </summary>
		protected EditType GetEditType(AuthorityLevel level, string key)
		{
			// A new ApplicationList is asked for Roles on each call, and only the first row for
			// the level counts, so a level with no row hides every field. A key with no matching
			// Role column throws from the DataRow indexer.
			DataRow[] rows = new ApplicationList().GetTable("Roles").Select("RoleAdminLevel = " + (int)level);
			if (rows.Length == 0)
			{
				return EditType.EDIT_NG;
			}
			return (EditType)(int)rows[0][GetRoleColumn(key)];
		}

		private static string GetRoleColumn(string key)
		{
			// Four keys use Role columns that are not named Role plus the key, e.g. EmployeeName
			// reads RoleFamilyNameKNJ; any other key, such as Telephone1, reads RoleTelephone1.
			switch (key)
			{
				case "EmployeeName":		return "RoleFamilyNameKNJ";
				case "EmployeeNameKANA":	return "RoleFamilyNameKANA";
				case "EmployeeNameE":		return "RoleFamiilyNameE";
				case "CostCenter":			return "RolecostCenter";
				default:					return "Role" + key;
			}
		}

		/// <summary>
		/// 項目の見出し
		/// </summary>
		protected static string GetTitle(string key)
		{
			switch (key)
			{
				case "EmployeeID":			return "社員ID";
				case "Alias":				return "エイリアス";
				case "PersonNbr":			return "従業員番号";
				case "OrgID":				return "組織";
				case "EmployeeName":		return "氏名";
				case "EmployeeNameKANA":	return "氏名（カナ）";
				case "EmployeeNameE":		return "氏名（英語）";
				case "ManagerID":			return "上長";
				case "Telephone1":			return "電話１";
				case "Telephone2":			return "電話２";
				case "Mail1":				return "メール１";
				case "Mail2":				return "メール２";
				case "CardCode":			return "カードコード";
				case "Gender":				return "性別";
				case "TitleID":				return "役職";
				case "JobDesc":				return "職種";
				case "Bldg":				return "建屋情報";
				case "Address":				return "住所";
				case "CostCenter":			return "原価センター";
				case "Company":				return "会社";
				case "Status":				return "在籍状況";
				case "Flag":				return "フラグ";
				case "AllowPict":			return "写真";
				default:					return key;
			}
		}

		/// <summary>
		/// 項目の表示文字列
		/// </summary>
		private static string GetText(DataRow dr, string key)
		{
			// A key that has a dropdown config takes its text from that config, ahead of the cases
			// below.
			DDLTableRowConfig config = DDLTableRowConfig.GetTableRowConfig(dr, key);
			if (config != null)
			{
				return config.EmployeeInfoValue;
			}
			switch (key)
			{
				case "Gender":
					string gender = dr["Gender"].ToString();
					// M and F become 男性 and 女性; any other value, empty included, is shown as
					// stored.
					return gender == "M" ? "男性" : gender == "F" ? "女性" : gender;
				case "AllowPict":
					// Only the text 1 shows 表示する; 0, empty or DBNull all give 表示しない.
					return dr["AllowPict"].ToString() == "1" ? "表示する" : "表示しない";
				default:
					return dr[key].ToString();
			}
		}
	}

	/// <summary>
	/// 社員情報の編集用の行を作成します。
	/// 編集できる項目は入力欄を、参照のみの項目は表示用の行を返します。
	/// </summary>
	public class TableEditRowFactory : TableRowFactory
	{
		/// <summary>
		/// Accepts any text without &lt; or &gt;, empty text included.
		/// </summary>
		private const string TEXT_EXPRESSION = "^[^<>]*$";

		public override TableRow GetTableRow(AuthorityLevel level, DataRow dr, string key)
		{
			EditType type = GetEditType(level, key);
			// Read-only fields get the base display row, and hidden ones get null from it.
			if (type == EditType.EDIT_NG || type == EditType.EDIT_READ)
			{
				return base.GetTableRow(level, dr, key);
			}
			// Only the plain text rows below receive the required flag.
			bool mustEdit = (type == EditType.MUST_EDIT);

			switch (key)
			{
				case "EmployeeName":
					return new EmployeeNameTableRow(GetTitle(key),
						dr["FamilyNameKNJ"].ToString(), dr["FamilyNameKANA"].ToString(), dr["FamilyNameE"].ToString(),
						dr["GivenNameKNJ"].ToString(), dr["GivenNameKANA"].ToString(), dr["GivenNameE"].ToString(),
						dr["BirthNameKNJ"].ToString(), dr["BirthNameKANA"].ToString(), dr["BirthNameE"].ToString());
				case "AllowPict":
					return new EmployeePictureUrlTableRow(GetTitle(key), dr["PictURL"].ToString(), dr["AllowPict"].ToString() == "1");
				case "Gender":
					// True for every value but F, so an empty gender is treated like M.
					return new EmployeeGenderTableRow(GetTitle(key), dr["Gender"].ToString() != "F", key);
				case "OrgID":
				case "ManagerID":
				case "TitleID":
					DDLTableRowConfig config = DDLTableRowConfig.GetTableRowConfig(dr, key);
					// These three keys need a config, because it is used without a null check, and
					// they take their heading from it instead of GetTitle.
					return new EmployeeDownListTableRow(config.Title, config.DownListType, config.DropDownSelectText, key);
				default:
					return new EmployeeTextTableRow(GetTitle(key), dr[key].ToString(), TEXT_EXPRESSION, GetMaxLength(key),
						"<BR>&lt;と&gt;は使用できません。", key, mustEdit);
			}
		}

		/// <summary>
		/// 入力できる最大文字数 (格納プロシージャのパラメータ長)
		/// </summary>
		private static int GetMaxLength(string key)
		{
			switch (key)
			{
				case "EmployeeID":
				case "Alias":		return 15;
				case "PersonNbr":	return 9;
				case "Telephone1":
				case "Telephone2":	return 30;
				case "CardCode":
				case "CostCenter":	return 10;
				case "Bldg":		return 20;
				case "Address":		return 6;
				case "Company":		return 30;
				case "Status":
				case "Flag":		return 1;
				default:			return 255;
			}
		}
	}
}
