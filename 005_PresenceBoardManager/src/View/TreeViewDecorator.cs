/*
 * Builds a TreeView hierarchy from an organization table. TreeViewBind clears the node map and
 * tree, then sorts rows by parent, order and kana name. BindTree then creates a TreeNodeEx per row
 * keyed by OrgID. Each node goes at the root when its parent ID is empty or "0", and otherwise
 * under its parent's node.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
 

namespace PresenceBoardManager.View
{
	public class TreeNodeEx : TreeNode
	{
		public string ParentID
		{
			set { strParentID = value; }
			get { return strParentID; }
		}
		private string strParentID = null;
		public TreeNodeEx(){}
	}
	/// <summary>
	/// TreeViewDecorator クラス：TreeViewにOrganizationメソッドでデータ表示
	/// </summary>
	public class TreeViewDecorator
	{
		private TreeView tvOrgs;
		private DataView dvOrgs;

		public TreeViewDecorator( TreeView tv )
		{
			tvOrgs = tv;
			dvOrgs = new DataView() ; 
			htNodes = new Hashtable();
		}
		/// <summary>
		/// ツリーにデータをバインドして表示するメソッド
		/// </summary>
		public void TreeViewBind( DataTable dt )
		{
			dvOrgs = new DataView(); 
			htNodes.Clear();
			tvOrgs.Nodes.Clear();
			dvOrgs.Table = dt;
			// The second pass follows this sort, so siblings are attached in OrgOrder, then
			// OrgNameKANA order.
			dvOrgs.Sort = "OrgParentID,OrgOrder,OrgNameKANA";
			BindTree();
		}
		private Hashtable htNodes = null;

		/// <summary>
		/// 	階層化にノードを追加しながらBind(privateメソッド)
		/// </summary>
		private void BindTree()
		{
			// Nodes are created in a first pass so that a parent exists in htNodes whatever its
			// position in the sort.
			foreach( DataRowView drv in dvOrgs )
			{
				TreeNodeEx node = new TreeNodeEx();
				node.Text = drv["OrgName"].ToString();
				node.ParentID = drv["OrgParentID"].ToString();
				node.Tag = drv["OrgID"].ToString();;
				// Hashtable.Add throws if two rows share an OrgID.
				htNodes.Add( drv["OrgID"].ToString(), node );
			}
			foreach( DataRowView drv in dvOrgs )
			{
				string strOrgID = drv["OrgID"].ToString();
				TreeNodeEx curNode = (TreeNodeEx) htNodes[strOrgID];
				if( curNode.ParentID == "" || curNode.ParentID == "0" )
				{
					tvOrgs.Nodes.Add( curNode );
				}
				else
				{
					// If no row has this parent ID, the lookup returns null and the following Add
					// call throws.
					TreeNodeEx parentNode = (TreeNodeEx) htNodes[curNode.ParentID];
					parentNode.Nodes.Add( curNode );
				}
			}
		}
	}
}
