/*
 * Stages master data for a bulk load: Init points the connection and the AD client at configured
 * settings, ReadXml fills a DataSet from one of two XML layouts, and LoadADInfo can replace its
 * Employees table with data built from AD. BalkInsert then opens a dated set of tables through
 * stored procedures and pushes each table into it through its data adapter. If all inserts
 * succeed, the dated tables are renamed; if any fails, they are removed. Each change of
 * CurrentState raises StateChange, and CurrentUpdatingRow exposes the row being sent when a
 * failure occurs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PresenceBoardManager
{
	/// <summary>
	/// マスターテーブルを一括更新
	/// </summary>
	public class BalkLoadData : System.ComponentModel.Component
	{
		
		/// <summary>
		/// Every command shares this one connection, so BalkInsert opens it once and closes it in
		/// every exit path.
		/// </summary>
		private System.Data.SqlClient.SqlConnection conPresenceBoard;
		private System.Data.SqlClient.SqlCommand cmdBalkInsertTitle;
		private System.Data.SqlClient.SqlDataAdapter daAdmins;
		private System.Data.SqlClient.SqlCommand cmdBalkInsertAdmin;
		private System.Data.SqlClient.SqlDataAdapter daOrganizations;
		private System.Data.SqlClient.SqlCommand cmdBalkInsertOrganization;
		private System.Data.SqlClient.SqlDataAdapter daEmployees;
		private System.Data.SqlClient.SqlCommand cmdBalkInsertEmployee;
		private System.Data.SqlClient.SqlCommand cmdRenameTable;
		private System.Data.SqlClient.SqlDataAdapter daTitles;
		private System.Data.SqlClient.SqlCommand cmdCreateTable;
		private System.Data.SqlClient.SqlCommand cmdRemoveTables;

		private System.Data.DataSet dsBalkLoad;

		private PresenceBoardManager.AD.AD ad;
		private bool bolUseAD;

		/// <summary>
		/// Steps are reported in this order: READY_INIT after Init, READY_DATA after ReadXml, then
		/// the stages inside BalkInsert.
		/// </summary>
		public enum State{NONE, READY_INIT, READY_DATA, READ_XML_FILE, READ_XSL_FILE,
							 TRANSLATE_XML,LOAD_XML_TO_DATASET,CREATE_TABLE,RENAME_TABLE,
							 UPDATE_EMPLOYEE,UPDATE_ORGANIZATION,UPDATE_ADMIN,UPDATE_TITLE, 
							 LOAD_AD_DATA, CHK_ADMINS, CHK_EMPLOYEES, CHK_ORGS, CHK_TITLES}

		public enum XmlType {XML_PBSTANDARD_TYPE, XML_EXCEL2002_TYPE}
		private State currentState = State.NONE;
		/// <summary>
		/// Set by DA_RowUpdating before each row is sent, so after an exception it still holds the
		/// row that failed.
		/// </summary>
		private DataRow drCurrentUpdatingRow = null;

		public BalkLoadData()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 現在更新中のRow
		/// </summary>
		public DataRow CurrentUpdatingRow
		{
			get
			{
				return this.drCurrentUpdatingRow;
			}
		}

		/// <summary>
		/// 現在の処理状態
		/// </summary>
		public State CurrentState
		{
			// The event fires on every assignment, even when the value is unchanged.
			set
			{
				currentState = value;
				if ( this.StateChange != null)
					this.StateChange( this, new EventArgs());
			}
			get
			{
				return currentState;
			}
		}

		/// <summary>
		/// ADを使用するか？
		/// default = false
		/// </summary>
		public bool UseAD
		{
			get
			{
				return bolUseAD;
			}
			set
			{
				bolUseAD = value;
			}
		}

		/// <summary>
		/// 処理状態が変わった
		/// </summary>
		public EventHandler StateChange;
		
		#region Component デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.conPresenceBoard = new System.Data.SqlClient.SqlConnection();
			this.cmdBalkInsertTitle = new System.Data.SqlClient.SqlCommand();
			this.daAdmins = new System.Data.SqlClient.SqlDataAdapter();
			this.cmdBalkInsertAdmin = new System.Data.SqlClient.SqlCommand();
			this.daOrganizations = new System.Data.SqlClient.SqlDataAdapter();
			this.cmdBalkInsertOrganization = new System.Data.SqlClient.SqlCommand();
			this.daEmployees = new System.Data.SqlClient.SqlDataAdapter();
			this.cmdBalkInsertEmployee = new System.Data.SqlClient.SqlCommand();
			this.cmdRenameTable = new System.Data.SqlClient.SqlCommand();
			this.daTitles = new System.Data.SqlClient.SqlDataAdapter();
			this.dsBalkLoad = new System.Data.DataSet();
			this.cmdCreateTable = new System.Data.SqlClient.SqlCommand();
			this.cmdRemoveTables = new System.Data.SqlClient.SqlCommand();
			((System.ComponentModel.ISupportInitialize)(this.dsBalkLoad)).BeginInit();
			// 
			// conPresenceBoard
			// 
			this.conPresenceBoard.ConnectionString = @"data source=db-server.example;initial catalog=PresenceBoard;password=<password>;persist security info=True;user id=<user>;workstation id=workstation.example;packet size=4096";
			// 
			// cmdBalkInsertTitle
			// 
			this.cmdBalkInsertTitle.CommandText = "dbo.[my_BalkInsertTitle]";
			this.cmdBalkInsertTitle.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdBalkInsertTitle.Connection = this.conPresenceBoard;
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleName", System.Data.SqlDbType.NVarChar, 30, "TitleName"));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleNameE", System.Data.SqlDbType.NVarChar, 30, "TitleNameE"));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleNameKANA", System.Data.SqlDbType.NVarChar, 30, "TitleNameKANA"));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleShortName", System.Data.SqlDbType.NVarChar, 30, "TitleShortName"));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleShortNameE", System.Data.SqlDbType.NVarChar, 30, "TitleShortNameE"));
			this.cmdBalkInsertTitle.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleShortNameKANA", System.Data.SqlDbType.NVarChar, 30, "TitleShortNameKANA"));
			// 
			// daAdmins
			// 
			this.daAdmins.InsertCommand = this.cmdBalkInsertAdmin;
			this.daAdmins.RowUpdating += new System.Data.SqlClient.SqlRowUpdatingEventHandler(this.DA_RowUpdating);
			// 
			// cmdBalkInsertAdmin
			// 
			this.cmdBalkInsertAdmin.CommandText = "dbo.[my_BalkInsertAdmin]";
			this.cmdBalkInsertAdmin.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdBalkInsertAdmin.Connection = this.conPresenceBoard;
			this.cmdBalkInsertAdmin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdBalkInsertAdmin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EmployeeID", System.Data.SqlDbType.NVarChar, 15, "EmployeeID"));
			this.cmdBalkInsertAdmin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AdminLevel", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(10)), ((System.Byte)(0)), "AdminLevel", System.Data.DataRowVersion.Current, null));
			// 
			// daOrganizations
			// 
			this.daOrganizations.InsertCommand = this.cmdBalkInsertOrganization;
			this.daOrganizations.RowUpdating += new System.Data.SqlClient.SqlRowUpdatingEventHandler(this.DA_RowUpdating);
			// 
			// cmdBalkInsertOrganization
			// 
			this.cmdBalkInsertOrganization.CommandText = "dbo.[my_BalkInsertOrganization]";
			this.cmdBalkInsertOrganization.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdBalkInsertOrganization.Connection = this.conPresenceBoard;
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgID", System.Data.SqlDbType.NVarChar, 10, "OrgID"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgParentID", System.Data.SqlDbType.NVarChar, 10, "OrgParentID"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgShortName", System.Data.SqlDbType.NVarChar, 40, "OrgShortName"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgShortNameE", System.Data.SqlDbType.NVarChar, 40, "OrgShortNameE"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgShortNameKANA", System.Data.SqlDbType.NVarChar, 40, "OrgShortNameKANA"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgName", System.Data.SqlDbType.NVarChar, 40, "OrgName"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgNameE", System.Data.SqlDbType.NVarChar, 40, "OrgNameE"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgNameKANA", System.Data.SqlDbType.NVarChar, 40, "OrgNameKANA"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgTel", System.Data.SqlDbType.NVarChar, 30, "OrgTel"));
			this.cmdBalkInsertOrganization.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgMail", System.Data.SqlDbType.NVarChar, 255, "OrgMail"));
			// 
			// daEmployees
			// 
			this.daEmployees.InsertCommand = this.cmdBalkInsertEmployee;
			this.daEmployees.RowUpdating += new System.Data.SqlClient.SqlRowUpdatingEventHandler(this.DA_RowUpdating);
			// 
			// cmdBalkInsertEmployee
			// 
			this.cmdBalkInsertEmployee.CommandText = "dbo.[my_BalkInsertEmployee]";
			this.cmdBalkInsertEmployee.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdBalkInsertEmployee.Connection = this.conPresenceBoard;
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EmployeeID", System.Data.SqlDbType.NVarChar, 15, "EmployeeID"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Alias", System.Data.SqlDbType.NVarChar, 15, "Alias"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PersonNbr", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(10)), ((System.Byte)(0)), "PersonNbr", System.Data.DataRowVersion.Current, "0"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrgID", System.Data.SqlDbType.NVarChar, 10, "OrgID"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FamilyNameE", System.Data.SqlDbType.NVarChar, 40, "FamilyNameE"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FamilyNameKNJ", System.Data.SqlDbType.NVarChar, 40, "FamilyNameKNJ"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FamilyNameKANA", System.Data.SqlDbType.NVarChar, 40, "FamilyNameKANA"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@GivenNameE", System.Data.SqlDbType.NVarChar, 40, "GivenNameE"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@GivenNameKNJ", System.Data.SqlDbType.NVarChar, 40, "GivenNameKNJ"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@GivenNameKANA", System.Data.SqlDbType.NVarChar, 40, "GivenNameKANA"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BirthNameE", System.Data.SqlDbType.NVarChar, 40, "BirthNameE"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BirthNameKNJ", System.Data.SqlDbType.NVarChar, 40, "BirthNameKNJ"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BirthNameKANA", System.Data.SqlDbType.NVarChar, 40, "BirthNameKANA"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ManagerID", System.Data.SqlDbType.NVarChar, 15, "ManagerID"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Telephone1", System.Data.SqlDbType.NVarChar, 30, "Telephone1"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Telephone2", System.Data.SqlDbType.NVarChar, 30, "Telephone2"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Mail1", System.Data.SqlDbType.NVarChar, 255, "Mail1"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Mail2", System.Data.SqlDbType.NVarChar, 255, "Mail2"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AllowPict", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(10)), ((System.Byte)(0)), "AllowPict", System.Data.DataRowVersion.Current, "0"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PictURL", System.Data.SqlDbType.NVarChar, 255, "PictURL"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CardCode", System.Data.SqlDbType.NVarChar, 10, "CardCode"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Gender", System.Data.SqlDbType.NVarChar, 1, "Gender"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleName", System.Data.SqlDbType.NVarChar, 25, "TitleName"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Bldg", System.Data.SqlDbType.NVarChar, 20, "Bldg"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Address", System.Data.SqlDbType.NVarChar, 6, "Address"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@JobDesc", System.Data.SqlDbType.NVarChar, 255, "JobDesc"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CostCenter", System.Data.SqlDbType.NVarChar, 10, "CostCenter"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Company", System.Data.SqlDbType.NVarChar, 30, "Company"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.NVarChar, 1, "Status"));
			this.cmdBalkInsertEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Flag", System.Data.SqlDbType.NVarChar, 1, "Flag"));
			// 
			// cmdRenameTable
			// 
			this.cmdRenameTable.CommandText = "dbo.[my_BalkLoadRenameTable]";
			this.cmdRenameTable.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdRenameTable.Connection = this.conPresenceBoard;
			this.cmdRenameTable.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdRenameTable.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EffectiveDate", System.Data.SqlDbType.NVarChar, 10));
			// 
			// daTitles
			// 
			this.daTitles.InsertCommand = this.cmdBalkInsertTitle;
			this.daTitles.RowUpdating += new System.Data.SqlClient.SqlRowUpdatingEventHandler(this.DA_RowUpdating);
			// 
			// dsBalkLoad
			// 
			this.dsBalkLoad.DataSetName = "NewDataSet";
			this.dsBalkLoad.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// cmdCreateTable
			// 
			this.cmdCreateTable.CommandText = "dbo.[my_BalkLoadCreateTable]";
			this.cmdCreateTable.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdCreateTable.Connection = this.conPresenceBoard;
			this.cmdCreateTable.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdCreateTable.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EffectiveDate", System.Data.SqlDbType.NVarChar, 10));
			// 
			// cmdRemoveTables
			// 
			this.cmdRemoveTables.CommandText = "dbo.[my_RemoveTables]";
			this.cmdRemoveTables.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmdRemoveTables.Connection = this.conPresenceBoard;
			this.cmdRemoveTables.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmdRemoveTables.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EffectiveDate", System.Data.SqlDbType.NVarChar, 10));
			((System.ComponentModel.ISupportInitialize)(this.dsBalkLoad)).EndInit();

		}
		#endregion

		/// <summary>
		/// 初期化処理
		/// App.config に Connectionstringを記述して接続先のDBを設定
		/// </summary>
		public void Init()
		{
			// Overwrites the connection string set in InitializeComponent with the one from
			// App.config.
			conPresenceBoard.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			// ADを使用する場合の設定
			string adPath = System.Configuration.ConfigurationSettings.AppSettings["ADPath"];
			string adUser = System.Configuration.ConfigurationSettings.AppSettings["ADUser"];
			string adPass = System.Configuration.ConfigurationSettings.AppSettings["ADPass"];

			ad = new AD.AD(adPath, adUser, adPass);

			// Resetting the row and the DataSet lets the same instance run a fresh load after an
			// earlier one.
			drCurrentUpdatingRow = null;
			dsBalkLoad = new DataSet();
			CurrentState	 = State.READY_INIT;
		}

		/// <summary>
		/// XML形式のファイルを読み、dataset に格納する。
		/// </summary>
		public DataSet ReadXml(string filePath, XmlType type)
		{
			// Unless the state is READY_INIT, an empty DataSet is returned, so each Init allows
			// only one read.
			if ( this.CurrentState != State.READY_INIT || this.CurrentState == State.READY_DATA)
				return new DataSet();

			CurrentState = State.LOAD_XML_TO_DATASET;
			switch(type)
			{
				case XmlType.XML_EXCEL2002_TYPE:
					XmlExcel2002Reader excelReader = new XmlExcel2002Reader(filePath);
					dsBalkLoad = excelReader.XMLBalkDataSet();
					break;
				case XmlType.XML_PBSTANDARD_TYPE:
					XmlPBStandardReader standardReader = new XmlPBStandardReader(filePath);
					dsBalkLoad = standardReader.XMLBalkDataSet();
					break;
			}
			CurrentState = State.READY_DATA;
			return dsBalkLoad;


		}

		/// <summary>
		/// ADからEmployeeテーブルを作成する。
		/// </summary>
		public void LoadADInfo(string orgNameDelimiter)
		{
			// When UseAD is false, nothing happens and any Employees table read from XML is kept.
			if (this.UseAD)
			{
				// 従業員マスターが存在した場合は除去
				if (dsBalkLoad.Tables.Contains("Employees"))
					dsBalkLoad.Tables.Remove("Employees");

				CurrentState = State.LOAD_AD_DATA;

				// 組織フルネームの作成
				AD.OrgFullNames ofn = new AD.OrgFullNames(dsBalkLoad.Tables["Organizations"], orgNameDelimiter);
				// ADの検索結果を読み込む
				ad.ReadADData(ofn.OrganizationFullNameCollection);

				dsBalkLoad.Tables.Add( ad.CreateEmployeeTable(ofn));
			}
		}

		/// <summary>
		/// DataSet を　テーブルに入れる
		/// </summary>
		public void BalkInsert(DateTime effectiveDate)
		{
			if ( dsBalkLoad == null )
				return;

			// The method returns silently unless CurrentState has been set to CHK_ADMINS, and
			// nothing in this class sets that value.
			if (this.CurrentState != State.CHK_ADMINS)
				return ;
			
			// The date goes to all three procedures as an eight-digit year-month-day string, so
			// the same dated tables are created, removed or renamed.
			string effectiveDateStr = effectiveDate.ToString("yyyyMMdd");

			// 流し込み開始処理, Ado.Net, ストアドプロシジャー使用
			conPresenceBoard.Open();
			
			try
			{

				//DA_RowUpdating で　エラー行の特定に使うために this.drCurrentUpdatingRow に代入する
				
				CurrentState = State.CREATE_TABLE;
				// The dated tables must exist before any adapter inserts into them.
				cmdCreateTable.Parameters["@EffectiveDate"].Value = effectiveDateStr;
				cmdCreateTable.ExecuteNonQuery();
				

				if ( dsBalkLoad.Tables.Contains("Titles"))
				{
					CurrentState = State.UPDATE_TITLE;
					daTitles.Update( dsBalkLoad,"Titles");
				}
				// This state is set even when no Organizations table exists.
				CurrentState = State.UPDATE_ORGANIZATION;
				if ( dsBalkLoad.Tables.Contains("Organizations"))
				{
					foreach ( DataRow dr in dsBalkLoad.Tables["Organizations"].Rows)
					{
						// 組織テーブルの親ＩＤが　空文字列の場合は　"0" に置き換え
						if ( dr["OrgParentID"] !=null && dr["OrgParentID"].ToString() == "")
						{
							// A blank parent ID is stored as "0" before insert.
							dr["OrgParentID"] = "0";
						}
					}
					daOrganizations.Update( dsBalkLoad,"Organizations");
				}

				if ( dsBalkLoad.Tables.Contains("Employees"))
				{
					CurrentState = State.UPDATE_EMPLOYEE;
					daEmployees.Update( dsBalkLoad,"Employees");
				}

				if ( dsBalkLoad.Tables.Contains("Admins"))
				{
					CurrentState = State.UPDATE_ADMIN;
					daAdmins.Update( dsBalkLoad,"Admins");
				}

			}
			catch(Exception e)
			{
				// On any failure the dated tables are dropped, the connection is closed and the
				// exception is thrown again. The live tables are never touched.
				try
				{
					// Removal runs on the still-open connection, and the finally block closes it
					// even if the removal itself throws.
					cmdRemoveTables.Parameters["@EffectiveDate"].Value = effectiveDateStr;
					cmdRemoveTables.ExecuteNonQuery();
				}
				finally
				{
					conPresenceBoard.Close();
				}
				throw e;
			}

			CurrentState = State.RENAME_TABLE;
			try
			{
				// Renaming happens only after every table has been inserted without error.
				cmdRenameTable.Parameters["@EffectiveDate"].Value = effectiveDateStr;
				cmdRenameTable.ExecuteNonQuery();
			}
			finally
			{
				conPresenceBoard.Close();
			}

		}

		/// <summary>
		/// Shared by all four adapters, so it records rows from whichever table is being inserted.
		/// </summary>
		private void DA_RowUpdating(object sender, System.Data.SqlClient.SqlRowUpdatingEventArgs e)
		{
			this.drCurrentUpdatingRow = e.Row;
		}
	}
}
