using Microsoft.Web.UI.WebControls;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary>Tree node that keeps the ID of its parent node.</summary>
	public class TreeNodeEx : Microsoft.Web.UI.WebControls.TreeNode
	{
		/// <summary>
		/// "0" marks a top-level node in CtrlTreeViewOrg. Stays null until set.
		/// </summary>
		public string ParentID
		{
			get{ return strParentID; }
			set{ strParentID = value;}
		}

		private string strParentID = null;
	}
}
