/*
 * Carries a menu command, its argument and an employee ID from the menu control to its Click
 * subscribers. The constructor takes the argument before the employee ID.
 */
using System;

namespace PresenceBoard.UI.UserCtrl
{
/// <summary> メニュークリック時のイベント引数
/// </summary>
	public class EventArgsMenuClick : System.EventArgs
	{
		public enum Command
		{
			ChangeCondition,
			EditConditionDetail,
		};
		
		private Command		enmCmd;
		private string		strCommandArgument;
		private string		strEmployeeID;

		public EventArgsMenuClick( Command cmd, string cmdArgument, string employeeID )
		{
			enmCmd = cmd;
			strCommandArgument = cmdArgument;
			strEmployeeID = employeeID;
		}
		
		public Command CommandType
		{
			get
			{ 
				return enmCmd;
			}
		}

		public string EmployeeID
		{
			get
			{ 
				return strEmployeeID;
			}
		}

		public string CommandArgument
		{
			get
			{
				return strCommandArgument;
			}
		}
	}
}
