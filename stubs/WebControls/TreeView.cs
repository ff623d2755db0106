// Stand-in for the IE WebControls TreeView (Microsoft.Web.UI.WebControls), which cannot be had:
// only the members the site calls. The tree renders as nested lists of links into the target
// frame; a node's children open and close in the browser, so the tree never posts back.
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNodeCollection : CollectionBase
	{
		private readonly TreeNode owner;

		public TreeNodeCollection(TreeNode owner)
		{
			this.owner = owner;
		}

		public TreeNode this[int index]
		{
			get { return (TreeNode)List[index]; }
		}

		public void Add(TreeNode node)
		{
			node.Parent = owner;
			node.Collection = this;
			List.Add(node);
		}

		public int IndexOf(TreeNode node)
		{
			return List.IndexOf(node);
		}
	}

	public class TreeNode
	{
		private readonly TreeNodeCollection nodes;

		public TreeNode()
		{
			nodes = new TreeNodeCollection(this);
		}

		public string ID { get; set; }
		public string Text { get; set; }
		public string NavigateUrl { get; set; }
		public bool Expanded { get; set; }
		public TreeNodeCollection Nodes { get { return nodes; } }
		internal TreeNode Parent { get; set; }
		internal TreeNodeCollection Collection { get; set; }

		/// <summary>Position from the root, such as "0.2.1".</summary>
		public string GetNodeIndex()
		{
			string index = Collection.IndexOf(this).ToString();
			return Parent == null ? index : Parent.GetNodeIndex() + "." + index;
		}
	}

	public class TreeView : WebControl
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection(null);

		public TreeView() : base(HtmlTextWriterTag.Div)
		{
		}

		public string Target { get; set; }
		public int ExpandLevel { get; set; }
		public string SelectedNodeIndex { get; set; }
		public TreeNodeCollection Nodes { get { return nodes; } }

		public TreeNode GetNodeFromIndex(string index)
		{
			TreeNode node = null;
			TreeNodeCollection list = nodes;
			foreach (string part in index.Split('.'))
			{
				node = list[int.Parse(part)];
				list = node.Nodes;
			}
			return node;
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			RenderNodes(writer, nodes, 0);
		}

		private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection list, int level)
		{
			writer.Write("<ul class=\"TreeView\"" + (level > 0 ? "" : " style=\"padding-left:0\"") + ">");
			foreach (TreeNode node in list)
			{
				bool open = node.Expanded || level < ExpandLevel;
				writer.Write("<li>");
				if (node.Nodes.Count > 0)
				{
					writer.Write("<span class=\"TreeToggle\" onclick=\"var l=this.parentNode.lastChild;var o=l.style.display=='none';l.style.display=o?'':'none';this.innerHTML=o?'-':'+';\">" + (open ? "-" : "+") + "</span> ");
				}
				string style = node.GetNodeIndex() == SelectedNodeIndex ? " class=\"TreeSelected\"" : "";
				writer.Write("<a id=\"" + ClientID + "_" + HttpUtility.HtmlAttributeEncode(node.ID) + "\"" + style
					+ " href=\"" + HttpUtility.HtmlAttributeEncode(node.NavigateUrl ?? "#") + "\""
					+ (Target != null ? " target=\"" + HttpUtility.HtmlAttributeEncode(Target) + "\"" : "") + ">"
					+ HttpUtility.HtmlEncode(node.Text) + "</a>");
				if (node.Nodes.Count > 0)
				{
					writer.Write("<div" + (open ? "" : " style=\"display:none\"") + ">");
					RenderNodes(writer, node.Nodes, level + 1);
					writer.Write("</div>");
				}
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}
}
