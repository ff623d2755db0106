/*
 * Renders a context menu as a hidden, absolutely positioned panel holding a one-column table, and
 * turns item clicks back into a server-side Click event. PreRender wires client handlers onto the
 * identified cells, enables or greys the schedule item from configuration, and appends two mail
 * rows. WriteClientScript emits the variables that the included client file uses to post back to
 * this control, and RaisePostBackEvent parses that post into an EventArgsMenuClick.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary> コンテキストメニュー コントロール
	/// </summary>
	public abstract class CtrlMenu : System.Web.UI.UserControl, System.Web.UI.IPostBackEventHandler
	{
		public delegate void EventHandler( object sender, EventArgsMenuClick e );

		protected System.Web.UI.WebControls.Table	tblMenu;
		protected System.Web.UI.WebControls.Panel	pnlMenu;

		public event EventHandler Click;

		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit( EventArgs e )
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			InitializeComponent();
			base.OnInit( e );
		}
		
		/// <summary>
		///     デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{    
			this.PreRender += new System.EventHandler( this.CtrlMenu_PreRender );
		}
		#endregion

		/// <summary> IPostBackEventHandler実装メソッド
		///	ポストバック時のイベント処理
		/// </summary>
		public void RaisePostBackEvent( string eventArgument )
		{
			// The first group is greedy, so the argument is split at its last colon:
			// "Condition2:abc" gives command "Condition2" and argument "abc". Without a match both
			// groups are empty and no event is raised.
			Match m = Regex.Match( eventArgument, @"^(.+):(.+)$" );
			string			sCommand	= m.Groups[1].Value;
			string			sArgument	= m.Groups[2].Value;
			
			m = Regex.Match( sCommand, @"^Condition(\d)$" );
			if( m.Success )
			{
				// A single digit after Condition picks the table row whose first cell text is
				// sent, so only rows 0 to 9 are reachable and that row must exist when the
				// postback arrives.
				int		iRowNum		= int.Parse( m.Groups[1].Value );
				string	sAttrString	= tblMenu.Rows[iRowNum].Cells[0].Text;

				EventArgsMenuClick.Command	cmd	= EventArgsMenuClick.Command.ChangeCondition;
				// The constructor takes the command argument before the employee ID, so the cell
				// text ends up in CommandArgument and the posted argument in EmployeeID.
				EventArgsMenuClick			e	 = new EventArgsMenuClick( cmd, sAttrString, sArgument );

				if( Click != null )
					Click( this, e );
				return;
			}
			
			if( sCommand == "EditCondition" )
			{
				string				sAttrString	= null;
				EventArgsMenuClick.Command	command		= EventArgsMenuClick.Command.EditConditionDetail;
				EventArgsMenuClick			evt			= new EventArgsMenuClick( command, sAttrString, sArgument );

				if( Click != null )
					Click( this, evt );
			}
		}
		
		/// <summary> クライアントスクリプト生成メソッド
		///     RaisePostBackEventとあわせて、親ページのフォームからCtrlMenuのイベントを処理する。
		/// </summary>
		public string WriteClientScript()
		{
			string strScript = "\n<script language=\"javascript\">\n";
			if( string.Compare( Request.Browser.Browser, "IE" ) == 0 )
			{
				strScript +=  "var scheduleListContextMenu = document.all['" + pnlMenu.ClientID + "'];\n";
				// The postback reference targets this control, so a post made with it reaches
				// RaisePostBackEvent; its event argument is the literal token %%%CLIENT_VALUE%%%.
				strScript +=  "var strFookFunc = \"" + Page.GetPostBackEventReference( this, "%%%CLIENT_VALUE%%%" ) + "\";\n";
				strScript += "var subWin = null;";
				strScript += "function window.onunload()\n";
				strScript += "{\n";
				strScript += "	if( subWin != null )\n";
				strScript += "		subWin.close()\n";
				strScript += "}\n";
				strScript += "</script>\n";
				strScript += "<script language=\"javascript\" src=\"ClientScript/ie.js\"></script>\n";
			}
			
			return strScript;
		}
			        
        private void CtrlMenu_PreRender(object sender, EventArgs e)
        {
            this.pnlMenu.Style.Add("POSITION", "absolute");
            this.pnlMenu.Style.Add("VISIBILITY", "hidden");
            this.pnlMenu.Style.Add("WIDTH", "150px");
                        
            // Only rows whose first cell has an ID are wired, and that ID is what FookMenuEvent
            // receives.
            foreach( TableRow row in this.tblMenu.Rows)
            {
                TableCell  cellNow = row.Cells[0];

                if( cellNow.ID != null )
                {
                    cellNow.Attributes.Add( "onclick", "FookMenuEvent( '" + cellNow.ID + "' );" );

                    cellNow.Attributes.Add( "onmouseover", "this.className='MenuItemOver';" );
                    cellNow.Attributes.Add("onmouseout", "this.className='MenuItem';" );
                }
            }

			TableCell	cellTemp;
			cellTemp = (TableCell)this.tblMenu.FindControl( "ShowDetail" );
			if( cellTemp != null )
			{
				// Overwrites the onclick set in the loop above, so it must run after the loop.
				cellTemp.Attributes["onclick"] = "ShowDetail()";
			}

			TableCell	cellSchedule = (TableCell)this.tblMenu.FindControl( "ShowSchedule" );
			bool		bCanExchange = true;

			// The setting must equal "True" exactly; a missing key, "true" or any other text greys
			// the schedule item and removes its click handler.
			if( System.Configuration.ConfigurationSettings.AppSettings["UseExchange"] != System.Boolean.TrueString	)
				bCanExchange = false;

			if( cellSchedule != null )
			{
				if( !bCanExchange )
				{
					cellSchedule.ForeColor = System.Drawing.Color.DarkGray;
					cellSchedule.Attributes.Remove( "onclick" );
				}
				else
				{
					string	strExchangeServer = System.Configuration.ConfigurationSettings.AppSettings["ExchangeServer"];
					cellSchedule.Attributes["onclick"] = "ShowSchedule( '" + strExchangeServer + "' )";
				}
			}

			// These rows are added after the wiring loop, so they get hover handlers but no
			// onclick.
			AddMailCell( "ContextMenuItemMail1" );
			AddMailCell( "ContextMenuItemMail2" );
        }

		private void AddMailCell( string clientID )
		{
			TableRow	rowTmp	= new TableRow();
			TableCell	celTmp	= new TableCell();

			// Copies the style of the first row's cell, so the table needs at least one row.
			celTmp.CssClass							= tblMenu.Rows[0].Cells[0].CssClass;
			celTmp.Attributes.Add( "onmouseover", "this.className='MenuItemOver';" );
			celTmp.Attributes.Add("onmouseout", "this.className='MenuItem';" );
			celTmp.Text	= "<Span ID=\"" + clientID + "\"></Span>";

			rowTmp.Cells.Add( celTmp );

			tblMenu.Rows.Add( rowTmp );
		}
    }
}
