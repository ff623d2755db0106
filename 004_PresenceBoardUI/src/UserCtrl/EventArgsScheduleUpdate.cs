using System;
using PresenceBoard.Controller.Item;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary>
	/// Carries CtrlScheduleEdit's input to Update handlers. ReturnTime is "" for "予定なし", and
	/// Condition is a radio value or the free text.
	/// </summary>
	public class EventArgsScheduleUpdate : System.EventArgs
	{

        //--- Private variables
        private string strCondition;
        private string strReturnTime;
        private string strMemo;
        private string strName;
        private string strPhoneNbr;
        
        #region Public Properties
        /// <summary>Public Property for phone nbr</summary>
        public string PhoneNbr{ get{return this.strPhoneNbr;} set{strPhoneNbr = value;} }
        
        /// <summary>Public Property for Name</summary>
		public string Name{ get{return this.strName;} set{strName = value;} }

        /// <summary>Public Property for Condition</summary>
		public string Condition{ get{return this.strCondition;} set{strCondition = value;} }

        /// <summary>Public Property for ReturnTime</summary>
        public string ReturnTime { get{return this.strReturnTime;} set{strReturnTime = value;}}

        /// <summary>Public Property for Memo</summary>
        public string Memo{ get{return this.strMemo;} set{strMemo = value;} }
        #endregion

		public EventArgsScheduleUpdate(  )
		{}

    }
}
