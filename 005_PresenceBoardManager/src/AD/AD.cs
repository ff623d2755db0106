/*
 * Reads employee records from Active Directory and hands them on either to a database insert
 * command or to an Employees DataTable. The constructor stores the LDAP path and credentials.
 * ReadADData loads the users through ADUsers.LoadFromAD, limited to the departments named in the
 * given organization collection. InsertToDB and CreateEmployeeTable both read the resulting users
 * field, which stays null until ReadADData has run, so that call must come first. InsertToDB also
 * needs InsertCommand to be set beforehand.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using PresenceBoardManager.Consts;


namespace PresenceBoardManager.AD
{

    /// <summary>
    /// AD 関係のクラス
    /// </summary>
    public class AD
    {

        /// <summary>
        /// AD のパス情報を設定します。
        /// </summary>
        /// <param name="adPath">AD のパス</param>
        /// <param name="adUser">AD のユーザー名</param>
        /// <param name="adPass">AD のパスワード</param>
        public AD(string adPath, string adUser, string adPass)
        {
            strADPath = adPath;
            strADUser = adUser;
            strADPass = adPass;
        }

        /// <summary>
        /// AD から全てのユーザーデータを取得します。
        /// </summary>
        public void ReadADData(NameValueCollection orgFullNameCollection)
        {

            // Each call replaces the previous list. The collection's values, which are full
            // organization names, become an OR filter on department, and ADUsers keeps the
            // collection statically for the OrgID lookup in InsertToDB.
            users = ADUsers.LoadFromAD(strADPath, strADUser, strADPass, orgFullNameCollection);

        }

        public SqlCommand InsertCommand
        {
            set
            {
                cmdInsert = value;
            }
            get
            {
                return cmdInsert;
            }
        }

        public void InsertToDB()
        {
            users.InsertToDB(cmdInsert);
        }

        /// <summary>
        /// Builds one row per loaded user, with every column typed as string. OrgID comes from
        /// ofn.GetOrgID, which matches the user's department against full organization names
        /// ignoring case and returns null on no match; no fallback organization is applied here.
        /// </summary>
        public DataTable CreateEmployeeTable(OrgFullNames ofn)
        {

            DataTable dtEmp = new DataTable(DataSetMappingTable.EMPLOYEES);

            dtEmp.Columns.Add("OrgID", Type.GetType("System.String"));
            dtEmp.Columns.Add("TitleName", Type.GetType("System.String"));
            dtEmp.Columns.Add("EmployeeID", Type.GetType("System.String"));
            dtEmp.Columns.Add("Alias", Type.GetType("System.String"));
            dtEmp.Columns.Add("FamilyNameKNJ", Type.GetType("System.String"));
            dtEmp.Columns.Add("FamilyNameKANA", Type.GetType("System.String"));
            dtEmp.Columns.Add("FamilyNameE", Type.GetType("System.String"));
            dtEmp.Columns.Add("GivenNameKNJ", Type.GetType("System.String"));
            dtEmp.Columns.Add("GivenNameKANA", Type.GetType("System.String"));
            dtEmp.Columns.Add("GivenNameE", Type.GetType("System.String"));
            dtEmp.Columns.Add("Mail1", Type.GetType("System.String"));
            dtEmp.Columns.Add("Mail2", Type.GetType("System.String"));
            dtEmp.Columns.Add("Telephone1", Type.GetType("System.String"));
            dtEmp.Columns.Add("Telephone2", Type.GetType("System.String"));
            dtEmp.Columns.Add("Gender", Type.GetType("System.String"));

            foreach (ADUser user in users.GetList())
            {
                DataRow dr = dtEmp.NewRow();

                dr["EmployeeID"] = user.ID;
                dr["OrgID"] = ofn.GetOrgID(user.OrganizationName);
                dr["Alias"] = user.Alias;
                dr["FamilyNameKNJ"] = user.FamilyName;
                dr["FamilyNameE"] = user.FamilyNameE;
                dr["FamilyNameKANA"] = user.FamilyNameKANA;
                dr["GivenNameKNJ"] = user.GivenName;
                dr["GivenNameE"] = user.GivenNameE;
                dr["GivenNameKANA"] = user.GivenNameKANA;
                dr["TitleName"] = user.Title;
                dr["Telephone1"] = user.Phone1;
                dr["Telephone2"] = user.Phone2;
                dr["Mail1"] = user.Mail1;
                dr["Mail2"] = user.Mail2;
                // Gender is not read from the directory; every row gets the fixed value "M".
                dr["Gender"] = "M";

                dtEmp.Rows.Add(dr);
            }

            return dtEmp;
        }

        string strADPath;
        string strADUser;
        string strADPass;
        SqlCommand cmdInsert;
        ADUsers users;

    }
}
