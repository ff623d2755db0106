/*
 * Builds an organization tree from the Organizations table and can expand and select the path down
 * to one organization. TreeViewBind creates the controller, the sorted view and the node table,
 * and BindTree, CreateNodeUrl and ExpandNode all depend on these. ExpandOrgID and UseNavigateUrl
 * must therefore be set before TreeViewBind, and the other methods can run only after it.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;

namespace PresenceBoard.UI.UserCtrl
{
	public abstract class CtrlTreeViewOrg : System.Web.UI.UserControl
	{
		protected Microsoft.Web.UI.WebControls.TreeView tvOrgs;

		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			// 
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		///     デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		protected DataView					dvOrgs		= null;
		protected PresenceBoard.Controller.ApplicationList	cont		= null;
		protected Hashtable					htNodes		= null;
		protected bool						useNavigateUrl = true;
		protected string					strOrgID	= null;
		
		public CtrlTreeViewOrg()
		{
		}

		public string ExpandOrgID
		{
			get{ return strOrgID; }
			set{ strOrgID = value; }
		}


		public string Target
		{
			get{ return tvOrgs.Target; }
			set{ tvOrgs.Target = value; }
		}

		public int ExpandLevel
		{
			get{ return tvOrgs.ExpandLevel; }
			set{ tvOrgs.ExpandLevel = value; }
		}		
		
		public bool UseNavigateUrl
		{
			get{ return useNavigateUrl; }
			set{ useNavigateUrl = value; }
		}

		public string SelectedNode
		{
			get
			{
				string index = tvOrgs.SelectedNodeIndex;

				Microsoft.Web.UI.WebControls.TreeNode node = tvOrgs.GetNodeFromIndex(index);
				return node.ID;
			}
		}

		public void NodesClear()
		{
			tvOrgs.Nodes.Clear();
		}

		public void TreeViewBind()
		{
			cont = new PresenceBoard.Controller.ApplicationList();
			dvOrgs = new DataView();
			htNodes = new Hashtable();

			dvOrgs.Table = cont.GetTable( "Organizations" );
			// Sorting by parent, then OrgOrder, then kana name sets the order in which siblings
			// are attached in the second pass of BindTree.
			dvOrgs.Sort	= "OrgParentID,OrgOrder,OrgNameKANA";

			BindTree();
			string strExpandID = ExpandOrgID;
			if( strExpandID != null )
			{
				ExpandNode( strExpandID );
			}
		}
		
		public string CreateNodeUrl( DataRowView drv )
		{
			PresenceBoard.Controller.Url url = new PresenceBoard.Controller.Url();
			url.Query.OrganizationID	= drv[ "OrgID" ].ToString();
			url.Query.EmployeeID		= null;
			url.Query.UseEmpAName		= false;
			
			// With a MainFrameUrl request parameter, the link targets that page and passes the
			// parameter on; otherwise it targets ScheduleList.aspx.
			if( cont.RequestParams.MainFrameUrl != null )
			{
				url.Query.MainFrameUrl = cont.RequestParams.MainFrameUrl;
				url.Path = cont.RequestParams.MainFrameUrl;
			}
			else
			{
				url.Path = "ScheduleList.aspx";
			}
			return url.GetUrlString();
			
		}
		
		public void BindTree()
		{
			TreeNodeEx		dtn;

			// Every node is created first, so a child can find its parent whatever the row order.
			// A duplicate OrgID makes Hashtable.Add throw.
			foreach( DataRowView drv in dvOrgs )
			{
				dtn = new TreeNodeEx();
				dtn.Text = drv[ "OrgName" ].ToString();
				dtn.ParentID = drv[ "OrgParentID" ].ToString();
				if( UseNavigateUrl )
				{
					dtn.NavigateUrl = CreateNodeUrl( drv );
				}
				dtn.ID = drv[ "OrgID" ].ToString();
				htNodes.Add( dtn.ID , dtn );
			}

			// Build tree
			string			strID;		// Node ID
			TreeNodeEx		dtnParent;	// ParentNode

			foreach( DataRowView drv in dvOrgs )
			{
				strID = drv[ "OrgID" ].ToString();
				dtn = (TreeNodeEx)htNodes[ strID ];
				dtn.ID = strID;

				// ParentID "0" marks a root node. Any other parent ID must be the OrgID of some
				// row.
				if( dtn.ParentID == "0" )
				{
					tvOrgs.Nodes.Add( dtn );
				}
				else
				{
					dtnParent = (TreeNodeEx)htNodes[ dtn.ParentID ];
					dtnParent.Nodes.Add( dtn );
				}
			}
		}

		public void ExpandNode( string orgID )
		{
			TreeNodeEx node;
			string	strID;
			
			strID = orgID;

            // Walks from the given organization up to a root, expanding each node on the way: for
            // 12 under 3 under 0, nodes 12 and 3 are expanded. An unknown ID stops the walk and
            // leaves the selection unchanged.
            while (strID != "0")
            {
                node = (TreeNodeEx)htNodes[ strID ];
				if( node == null )
					return;

                node.Expanded = true;
                strID = node.ParentID;
            }
			
			// Passing "0" expands nothing and selects nothing.
			if( orgID != "0" )
				tvOrgs.SelectedNodeIndex = ((TreeNodeEx)htNodes[orgID]).GetNodeIndex();
		}

	}
}
