/*
 * Wraps a DropDownList so that each subclass binds its own data through a shared DataView, while
 * the base class relays selection changes, exposes the selected value and holds a row filter. A
 * factory maps each DdlType to a subclass. Subclasses read Filter inside BindList, so Filter must
 * be set before BindList is called.
 */
namespace PresenceBoard.UI.Decorator
{
	using System;
	using System.Web.UI.WebControls;
	using System.Web.UI;
	using System.Data;
	using PresenceBoard.Controller;

	/// <summary>
	/// ドロップダウンリストをペアごとに作っていて非効率なので、
	/// デコレーターパターンによる解決をして、共通クラスとした。
	/// </summary>
	abstract public class DropDownListDecorator
	{
		public abstract void BindList();
		public event EventHandler SelectedItemChange;
		protected DropDownList ddlSelect;
		protected DataView dvSelect;
		private string strRowFilter = "";
		public DropDownListDecorator(DropDownList ddl)
		{
			dvSelect = new DataView();
			ddlSelect = ddl;
			ddlSelect.SelectedIndexChanged += new EventHandler(ddlSelect_SelectedIndexChanged);
		}

		public string SelectedID
		{
			get
			{
				string strRet = null;
				if (ddlSelect.SelectedItem != null)
				{
					strRet = ddlSelect.SelectedItem.Value;
				}
				return strRet;
			}
			set
			{
				// Setting a value that is not in the list leaves the selection unchanged.
				ListItem item = ddlSelect.Items.FindByValue(value);
				if (item != null)
				{
					ddlSelect.SelectedIndex = ddlSelect.Items.IndexOf(item);
				}
			}
		}
		public string Filter
		{
			get
			{
				return strRowFilter;
			}
			set
			{
				strRowFilter = value;
			}
		}

		static public DropDownListDecorator CreateDDLDecorator(DdlType key, DropDownList ddl)
		{
			DropDownListDecorator value = null;
			// A DdlType with no case here returns null.
			switch (key)
			{
				case DdlType.TITLES:
					value = new DropDownTitleList(ddl, true);
					break;
				case DdlType.ORGANIZATION:
					value = new DropDownOrganizationList(ddl);
					break;
				case DdlType.EMPLOYEE:
					value = new DropDownEmployeeList(ddl, true);
					break;
			}
			return value;
		}

		private void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Raised only when a handler is attached; the sender is the wrapped list.
			if (SelectedItemChange != null)
			{
				SelectedItemChange(sender, e);
			}
		}
	}
}
