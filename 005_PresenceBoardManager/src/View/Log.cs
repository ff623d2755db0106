/*
 * Adapts the shared form controls for showing change-history data and sending the change-log mail.
 * With a non-null sender, the load button becomes a send-mail button and the tree, bulk load
 * button, splitter and date selector are hidden or disabled. ViewBind fills four grids from
 * PresenceBoard log queries. DataLoad triggers the mail through Query.Log.PBSendMail, setting
 * CurrentState in steps along the way.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Web.Mail;
using PresenceBoardManager.Query;


namespace PresenceBoardManager.View
{
	/******************************************************************************************
	 * Log クラス： UIの状態管理を司るイベントリスナ
	 * ViewBind();初期処理
	 *****************************************************************************************/ 
	public class Log : ControlsDecorator
	{
		#region public メソッド
		public Log( ControlItems items, ViewState state ,object sender ) : base( items, state, sender )
		{
            // Sender is kept by the base class, and a non-null value selects the mail-sending
            // layout for the controls.
            if (Sender != null)
            {
                // 変更履歴からの初期処理（メール送信）
                Items.DataLoadButton.Text = "今すぐメールを送信";
                Items.DataLoadButton.Enabled = true;
                Items.BalkLoadButton.Visible = false;
                Items.OrgsTreeView.Visible = false;
                Items.EmpTabSplitter.Visible = false;
                Items.SelectDateComboBox.Enabled = false;
                
            }
        }
		#endregion

		#region protected override メソッド
		private void DataGridBind()
		{
			string strQueryName = "";
			
			// CurrentState advances 20, 40, 60, 80 as each of the four grids is loaded.
			CurrentState = 20;
			strQueryName = "PBLOGEmployees";
			// Each grid gets a fresh Query.Log on "PresenceBoard" and the table returned for its
			// query name.
			Items.EmpDataGrid.DataSource = new PresenceBoardManager.Query.Log( "PresenceBoard" ).GetTable( strQueryName );

			CurrentState = 40;
			strQueryName = "PBLOGAdmins";
			Items.AdminDataGrid.DataSource = new PresenceBoardManager.Query.Log( "PresenceBoard" ).GetTable( strQueryName );

			CurrentState = 60;
			strQueryName = "PBLOGOrganizations";
			Items.OrgDataGrid.DataSource = new PresenceBoardManager.Query.Log( "PresenceBoard" ).GetTable( strQueryName );

			CurrentState = 80;
			strQueryName = "PBLOGTitles";
			Items.TitleDataGrid.DataSource = new PresenceBoardManager.Query.Log( "PresenceBoard" ).GetTable( strQueryName );

			// Setting 100 and then 0 marks completion and leaves the value at 0 for the next run.
			CurrentState = 100;
			CurrentState = 0;
		}

		public override void ViewBind()
		{
			// The status text is set before and after DataGridBind, so it only changes back once
			// all four grids have loaded.
			Items.MsgStatusBarPanel.Text = "変更履歴データの表示処理中です。しばらくお待ちください。";

			DataGridBind();

			Items.MsgStatusBarPanel.Text = "現在は履歴データを表示しています。";

		}
		
		public override void DataLoad()
		{
			PresenceBoardManager.Query.Log logQuery;
			
			// Both branches send the same mail, but only this one updates the status bar and
			// CurrentState.
			if( Sender != null ) //変更履歴タスクトレイからのコールの場合
			{
               
                Items.MsgStatusBarPanel.Text = "メール送信処理中です。しばらくお待ちください。";
                
                CurrentState = 30;
                logQuery = new PresenceBoardManager.Query.Log( "PresenceBoard" );
                logQuery.PBSendMail();
                
				CurrentState = 100;
				CurrentState = 0;
                
				Items.MsgStatusBarPanel.Text = "現在は履歴データを表示しています。";
			}
			else // PBManagerからのコールの場合
			{
				logQuery = new PresenceBoardManager.Query.Log( "PresenceBoard" );
				logQuery.PBSendMail();
			}
		}
		#endregion

	}
}
