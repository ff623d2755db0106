/*
 * Plain data holder for one employee's record: each field is private, has a matching get/set
 * property, and has no logic. It also serves as search criteria: SearchResults reads nine of its
 * string properties, and PresenceBoardState keeps one as SearchKey. Unset strings stay null, and
 * PersonNbr and AllowPict, the only int fields, default to 0.
 */
namespace PresenceBoard.Controller.Item
{

    /// <summary>
    /// 社員情報クラス
    /// </summary>
	public class EmployeeItem
	{
        /// <summary>
        /// 社員ID
        /// </summary>
        private string strEmployeeID;
        /// <summary>
        /// エイリアス
        /// </summary>
        private string strAlias;
        /// <summary>
        /// 社員番号
        /// </summary>
        private int intPersonNbr;
        /// <summary>
        /// 組織ID
        /// </summary>
        private string strOrgID;
        /// <summary>
        /// 組織名称
        /// </summary>
        private string strOrgName;
        /// <summary>
        /// 苗字(英語)
        /// </summary>
        private string strFamilyNameE;
        /// <summary>
        /// 苗字(漢字)
        /// </summary>
        private string strFamilyNameKNJ;
        /// <summary>
        /// 苗字(カナ)
        /// </summary>
        private string strFamilyNameKANA;
        /// <summary>
        /// 名前(英語)
        /// </summary>
        private string strGivenNameE;
        /// <summary>
        /// 名前(漢字)
        /// </summary>
        private string strGivenNameKNJ;
        /// <summary>
        /// 名前(カナ)
        /// </summary>
        private string strGivenNameKANA;
        /// <summary>
        /// 生年月日(英語)
        /// </summary>
        private string strBirthNameE;
        /// <summary>
        /// 生年月日(漢字)
        /// </summary>
        private string strBirthNameKNJ;
        /// <summary>
        /// 生年月日(カナ)
        /// </summary>
        private string strBirthNameKANA;
        /// <summary>
        /// 直属上司社員ID
        /// </summary>
        private string strManagerID;
        /// <summary>
        /// 電話番号
        /// </summary>
        private string strTelephone;
        /// <summary>
        /// 電話番号2
        /// </summary>
        private string strTelephone2;
        /// <summary>
        /// 社内メールアドレス
        /// </summary>
        private string strMail;
        /// <summary>
        /// 社内メールアドレス2
        /// </summary>
        private string strMail2;
        /// <summary>
        /// 写真公開の可否
        /// </summary>
        private int intAllowPict;
        /// <summary>
        /// 写真URL
        /// </summary>
        private string strPictURL;
        /// <summary>
        /// ICカードコード
        /// </summary>
        private string strCardCode;
        /// <summary>
        /// 性別
        /// </summary>
        private string strGender;
        /// <summary>
        /// 役職
        /// </summary>
        private string strTitleID;
        /// <summary>
        /// 役職名
        /// </summary>
        private string strTitleName;
        /// <summary>
        /// 階数
        /// </summary>
        private string strBldg;
        /// <summary>
        /// 住所
        /// </summary>
        private string strAddress;
        /// <summary>
        /// 職種
        /// </summary>
        private string strJobDesc;
        /// <summary>
        /// コストセンター
        /// </summary>
        private string strCostCenter;
        /// <summary>
        /// 法人名
        /// </summary>
        private string strCompany;
        /// <summary>
        /// 社員ステイタス
        /// </summary>
        private string strStatus;
        /// <summary>
        /// 編集フラグ
        /// </summary>
        private string strFlag;


		public string EmployeeID
		{
			get { return strEmployeeID; }
			set { strEmployeeID = value; }
		}

		public string Alias
		{
			get { return strAlias; }
			set { strAlias = value; }
		}

		public int PersonNbr
		{
			get { return intPersonNbr; }
			set { intPersonNbr = value; }
		}

		public string OrgID
		{
			get { return strOrgID; }
			set { strOrgID = value; }
		}

		/// <summary>
		/// SearchResults matches on this name, not on OrgID, sending it as a VarChar(40) pattern
		/// %value%.
		/// </summary>
		public string OrgName
		{
			get { return strOrgName; }
			set { strOrgName = value; }
		}

		/// <summary>
		/// Neither English name field is sent by SearchResults, which searches only the kanji and
		/// kana forms.
		/// </summary>
		public string FamilyNameE
		{
			get { return strFamilyNameE; }
			set { strFamilyNameE = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(40) pattern %value%.
		/// </summary>
		public string FamilyNameKNJ
		{
			get { return strFamilyNameKNJ; }
			set { strFamilyNameKNJ = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(40) pattern %value%.
		/// </summary>
		public string FamilyNameKANA
		{
			get { return strFamilyNameKANA; }
			set { strFamilyNameKANA = value; }
		}

		public string GivenNameE
		{
			get { return strGivenNameE; }
			set { strGivenNameE = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(40) pattern %value%.
		/// </summary>
		public string GivenNameKNJ
		{
			get { return strGivenNameKNJ; }
			set { strGivenNameKNJ = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(40) pattern %value%.
		/// </summary>
		public string GivenNameKANA
		{
			get { return strGivenNameKANA; }
			set { strGivenNameKANA = value; }
		}

		public string BirthNameE
		{
			get { return strBirthNameE; }
			set { strBirthNameE = value; }
		}

		public string BirthNameKNJ
		{
			get { return strBirthNameKNJ; }
			set { strBirthNameKNJ = value; }
		}

		public string BirthNameKANA
		{
			get { return strBirthNameKANA; }
			set { strBirthNameKANA = value; }
		}

		public string ManagerID
		{
			get { return strManagerID; }
			set { strManagerID = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(30) pattern %value%.
		/// </summary>
		public string Telephone
		{
			get { return strTelephone; }
			set { strTelephone = value; }
		}

		/// <summary>
		/// Only the first telephone and mail fields are search criteria; SearchResults does not
		/// send the second ones.
		/// </summary>
		public string Telephone2
		{
			get { return strTelephone2; }
			set { strTelephone2 = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(255) pattern %value%.
		/// </summary>
		public string Mail
		{
			get { return strMail; }
			set { strMail = value; }
		}

		public string Mail2
		{
			get { return strMail2; }
			set { strMail2 = value; }
		}

		public int AllowPict
		{
			get { return intAllowPict; }
			set { intAllowPict = value; }
		}

		public string PictURL
		{
			get { return strPictURL; }
			set { strPictURL = value; }
		}

		public string CardCode
		{
			get { return strCardCode; }
			set { strCardCode = value; }
		}

		public string Gender
		{
			get { return strGender; }
			set { strGender = value; }
		}

		/// <summary>
		/// This name is kept alongside TitleID. SearchResults matches on the name, not the ID,
		/// sending it as a VarChar(30) pattern %value%.
		/// </summary>
		public string TitleName
		{
			get { return strTitleName; }
			set { strTitleName = value; }
		}

		public string TitleID
		{
			get { return strTitleID; }
			set { strTitleID = value; }
		}

		public string Bldg
		{
			get { return strBldg; }
			set { strBldg = value; }
		}

		public string Address
		{
			get { return strAddress; }
			set { strAddress = value; }
		}

		/// <summary>
		/// Sent by SearchResults as a VarChar(255) pattern %value%.
		/// </summary>
		public string JobDesc
		{
			get { return strJobDesc; }
			set { strJobDesc = value; }
		}

		public string CostCenter
		{
			get { return strCostCenter; }
			set { strCostCenter = value; }
		}
		
		public string Company
		{
			get { return strCompany; }
			set { strCompany = value; }
		}
		
		public string Status
		{
			get { return strStatus; }
			set { strStatus = value; }
		}
		
		public string Flag
		{
			get { return strFlag; }
			set { strFlag = value; }
		}


	}
}
