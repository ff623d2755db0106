/*
 * Web methods that return organization, employee, title, admin and search data sets from the data
 * layer, and that read or update one employee's schedule. Each call creates a new data-access
 * object and returns its result directly. UpdateSchedule checks the return time and both texts
 * first and returns false without reaching the data layer if any check fails. Otherwise it stamps
 * the update with the server's local time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using PresenceBoard.DataComponent;
using PresenceBoard.Controller;
using PresenceBoard.Controller.Item;
using PresenceBoard.Controller.DB;

namespace PresenceBoard.UI.WebService
{
    /// <summary> DataAccessService の概要の説明です。
    /// </summary>
    public class DataAccessService : System.Web.Services.WebService
    {
    private System.ComponentModel.IContainer components = null;
                
        public DataAccessService()
        {
            //CODEGEN: この呼び出しは、ASP.NET Webサービスデザイナで必須です。
            InitializeComponent();
        }

        #region Component Designer 生成コード
        
        //Webサービスデザイナで必須です。
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);           
        }
        
        #endregion

		[WebMethod]
		public DataSet GetOrgList()
		{
			// Organizations, Titles and Admins take a parameterless GetList, while the employee
			// list is filtered by the OrgId passed to GetList.
			DBAccess aDA = new Organizations();

			return aDA.GetList();
		}

		[WebMethod]
		public DataSet GetEmpList(string OrgId)
		{
			Employees aDA = new Employees();

			return aDA.GetList( OrgId );
		}

        [WebMethod]
        public DataSet GetTitleList()
        {
            DBAccess aDA = new Titles();

            return aDA.GetList();
        }

        [WebMethod]
        public DataSet GetAdminList()
        {
            DBAccess aDA = new Admins();

            return aDA.GetList();
        }


		[WebMethod]
		public DataSet SerachEmployee(
			string FamilyNameKNJ
			,string FamilyNameKANA
			,string GivenNameKNJ
			,string GivenNameKANA
			,string Email
			,string OrgName
			,string JobDesc
			,string Telephone
			,string TitleName)
		{
			//--- Create Search Key EmployeeItem ---
			EmployeeItem	Key = new EmployeeItem();
			// Each parameter is copied into an EmployeeItem that SearchResults uses as the search
			// key; Email maps to Mail.
			Key.FamilyNameKNJ = FamilyNameKNJ;
			Key.GivenNameKNJ  = GivenNameKNJ;
			Key.FamilyNameKANA= FamilyNameKANA;
			Key.GivenNameKANA = GivenNameKANA;
			Key.JobDesc		  = JobDesc;
			Key.Mail		  = Email;
            Key.Telephone = Telephone;
            Key.TitleName = TitleName;
            Key.OrgName = OrgName;

            PresenceBoard.Controller.DB.SearchResults aDA = new SearchResults();
			return aDA.GetList( Key );
		}


        // スケジュール更新
        [WebMethod]
        public bool UpdateSchedule(
            string EmpId
            , string ReturnTime
            , string Condition
            , string Memo)
        {

            // The checks run in this order, and the first failure returns false.
            if(!ReturnTimeValidate(ReturnTime))
            {return false;}
            if( !TextValidate(Condition))
            {return false;}
            if( !TextValidate(Memo))
            {return false;}

            // Update schedule record
            PresenceBoard.Controller.DB.Schedules Sch = new Schedules();
            // The update time is the server's local time, not UTC.
            DateTime Now = System.DateTime.Now;

            return Sch.UpdateSchedule(
                        EmpId
                        , ReturnTime
                        , Condition
                        , Memo
                        , Now);
                        
        }

        private bool ReturnTimeValidate(string time)
        {
            bool result = false;
 
            // Accepts HH:00 or HH:30 with a first digit of 0 to 2, then rejects hours 24 to 29.
            // For example, "23:30" passes, "25:00" matches the pattern but fails, and "09:15"
            // fails.
            if(System.Text.RegularExpressions.Regex.IsMatch(time, @"^[0-2][0-9]:[03][0]$"))
            {
                if(int.Parse(time.Substring(0,2))<24)
                    result = true;
            }
            // "NR" in any letter case and the empty string are also accepted.
            if( time.ToUpper() == "NR")
            {
                result = true;
            }
            if(time.Length == 0)
            {
                result = true;
            }
            
            return result;
        }

        private bool TextValidate(string text)
        {
            // <> included not allowed
            if(System.Text.RegularExpressions.Regex.IsMatch(text, @"[\<\>]"))
            {
                // Any < or > anywhere in the text rejects it; all other characters pass.
                return false;
            }
            return true;
        }


        [WebMethod]
        public ScheduleItem GetSchedule(string EmpID)
        {
            //Get Schedule record By EmpID
            PresenceBoard.Controller.DB.Schedules Sch = new Schedules();

            // Returns whatever the data layer gives for this ID; EmpID is not checked here.
            return Sch.GetSchedule(EmpID);        
        }
    }
}
