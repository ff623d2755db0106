/*
 * Runs the employee search stored procedure with criteria taken from an EmployeeItem. The
 * constructor sets the connection string, table name and procedure. GetList(EmployeeItem) turns
 * nine of the item's fields into input parameters and then calls the inherited GetList.
 */
namespace PresenceBoard.Controller.DB
{
	using PresenceBoard.DataComponent;
	using PresenceBoard.Controller.Item;

	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// DB アクセスクラスです。
	/// </summary>
	public class SearchResults : DBAccess
	{
		/// <summary>
		/// コンストラクタです.
		/// 主に各プロパティへの値設定を行います.
		/// </summary>
		public SearchResults() 
		{
			ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"] ;
			TableName = "SearchResultss";
			StoredProcedureSelect = "my_SearchEmployee";
		}

		public DataSet GetList(EmployeeItem empItem)
		{
			// The parameters are set on this object before the inherited GetList runs, so each
			// search replaces the parameters of the previous one.
			SelectParameters = CreateSqlParameters(empItem);
			return GetList();
		}

		/// <summary>
		/// 検索を行うためのパラメーターを作成する．
		/// </summary>
		/// <returns></returns>
		private SqlParameter[] CreateSqlParameters(EmployeeItem empItem)
		{
			SqlParamCreater creator = new SqlParamCreater();
			// Each value is wrapped in the SQL LIKE wildcard %, so OrgName Sales is sent as
			// %Sales%. A null field is sent as %%, because C# string concatenation treats null as
			// empty.
			return new SqlParameter[]{
										 creator.CreateInParam("@FamilyNameKNJ", SqlDbType.VarChar, 40, "%" + empItem.FamilyNameKNJ + "%"), //@FamilyNameKNJ
										 creator.CreateInParam("@FamilyNameKANA", SqlDbType.VarChar, 40, "%" + empItem.FamilyNameKANA + "%"), //@FamilyNameKANA
										 creator.CreateInParam("@GivenNameKNJ", SqlDbType.VarChar, 40, "%" + empItem.GivenNameKNJ + "%"), //@GivenNameKNJ
										 creator.CreateInParam("@GivenNameKANA", SqlDbType.VarChar, 40, "%" + empItem.GivenNameKANA + "%"), //@GivenNameKANA
										 creator.CreateInParam("@JobDesc", SqlDbType.VarChar, 255, "%" + empItem.JobDesc + "%"), //@JobDesc
										 creator.CreateInParam("@Mail", SqlDbType.VarChar, 255, "%" + empItem.Mail + "%"), //@Mail
										 creator.CreateInParam("@Telephone", SqlDbType.VarChar, 30, "%" + empItem.Telephone + "%"), //@Telephone
										 creator.CreateInParam("@TitleName", SqlDbType.VarChar, 30, "%" + empItem.TitleName + "%"), //@TitleName
										 creator.CreateInParam("@OrgName", SqlDbType.VarChar, 40, "%" + empItem.OrgName + "%") //@OrgName
									 }; 
		}
	}
}
