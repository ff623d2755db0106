/*
 * Drives the backup and bulk-load screens of the manager form. CreateControlsDecorator picks a
 * Backup, BalkLoad or Log subclass from the ViewState. Each subclass fills the date combo box, the
 * organization tree and the four grids held in ControlItems through ViewBind, and runs its data
 * action through DataLoad. Both methods move CurrentState through progress values up to 100 and
 * end at 0, raising StateChange on each step. The sender decides what is rebuilt: a null sender
 * runs DataLoad without touching the controls, and a ComboBox or TreeView sender keeps the
 * controls that raised the event.
 */
using System;
using PresenceBoardManager.Query;

namespace PresenceBoardManager.View
{
	#region 抽象デコレータークラス

	/// <summary>
	/// 画面コントロールを制御する抽象デコレータークラス
	/// </summary>
	public abstract class ControlsDecorator
	{
		// アクティブな表示状態
		private ViewState viewState;
		private ControlItems items;
		private object sender;


		// 処理状態
		protected int currentState;
		/// <summary>
		/// StateChange is a public delegate field raised by the CurrentState setter, with this
		/// decorator as the sender. It stays null until a handler is attached.
		/// </summary>
		public EventHandler StateChange;

		// 表示をセットする
		public abstract void ViewBind();

		// データを入出力する
		public abstract void DataLoad();

		/// <summary>
		/// A non-null sender clears all four grids, so rows from the previous view do not stay
		/// visible while the new one loads. A null sender leaves every control untouched.
		/// </summary>
		public ControlsDecorator( ControlItems items, ViewState state, object sender )
		{
			this.Items = items;
			this.State = state;
			this.Sender = sender;

			if( sender != null )
			{
				this.Items.EmpDataGrid.DataSource = null;
				this.Items.AdminDataGrid.DataSource = null;
				this.Items.OrgDataGrid.DataSource = null;
				this.Items.TitleDataGrid.DataSource = null;
			}
		}

		/// <summary>
		/// 進捗状態のプロパティ
		/// </summary>
		public int CurrentState
		{
			get {return this.currentState;}
			set
			{
				this.currentState = value;
				// Every assignment raises the event, even for an unchanged value, so setting 100
				// and then 0 raises it twice.
				if(this.StateChange != null)
				{
					this.StateChange( this, new EventArgs() );
				}
			}
		}


		/// <summary>
		/// インスタンスメソッドらの操作対象の画面操作オブジェクト
		/// </summary>
		///
		protected object Sender
		{
			get {return this.sender;}
			set { this.sender = value;}
		}

		/// <summary>
		/// インスタンスメソッドらの操作対象の画面操作オブジェクト
		/// </summary>
		protected ControlItems Items
		{
			get {return this.items;}
			set { this.items = value;}
		}

		/// <summary>
		/// インスタンスメソッドらの操作対象の画面操作オブジェクト
		/// </summary>
		protected ViewState State
		{
			get {return this.viewState;}
			set { this.viewState = value;}
		}

		/// <summary>
		/// ファクトリメソッド
		/// </summary>
		/// <param name="items"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public static ControlsDecorator CreateControlsDecorator(ControlItems items,ViewState state, object sender )
		{
			ControlsDecorator frmDecor = null;

			// Any other ViewState yields null, so callers need to check the result before using
			// it.
			switch( state )
			{
				case ViewState.BACKUP:
					frmDecor = new Backup( items, state, sender );
					break;
				case ViewState.BALKLOAD:
					frmDecor = new BalkLoad( items, state, sender );
					break;
				case ViewState.LOG:
					frmDecor = new Log( items, state, sender );
					break;
				default:
					break;
			}
			return frmDecor;
		}
	}

	#endregion

	#region バックアップ

	/// <summary>
	/// 
	/// </summary>
	public class Backup : ControlsDecorator
	{
		public Backup( ControlItems items, ViewState state, object sender ) : base( items, state, sender )
		{
			// バックアップの場合は入力ボタンを出力ボタンに切り替える
			if( this.Sender != null )
			{
				// With a form sender, the load button becomes a backup button and the bulk-load
				// button is hidden.
				Items.DataLoadButton.Text = "今すぐバックアップ";
				Items.DataLoadButton.Enabled = true;
				Items.BalkLoadButton.Visible = false;
				Items.OrgsTreeView.Visible = true;
				Items.EmpTabSplitter.Visible = true;
				Items.SelectDateComboBox.Enabled = true;
				Items.MsgStatusBarPanel.Text = "現在はバックアップを表示しています。";
			}
		}

		private void OrgTreeViewBind()
		{
			// A TreeView sender means a node was picked, so the tree is kept and only the grids
			// are rebound.
			if( Sender.GetType().FullName == "System.Windows.Forms.TreeView" )
			{
				return;
			}
			
			Items.OrgsTreeView.Nodes.Clear();
			TreeViewDecorator tvDecor = new TreeViewDecorator(Items.OrgsTreeView);

			// Each backup is its own database, named PBBACKUP plus the selected date value, so the
			// combo entry chooses which database is read.
			string strDbName = "PBBACKUP" + Items.SelectDateComboBox.SelectedValue.ToString();
			// 組織ツリーの生成
			Organization objOrg = new Organization( strDbName );
			tvDecor.TreeViewBind( objOrg.GetTable( "Organizations" ) );
			Items.OrgsTreeView.Select();
		}

		private void DateComboBind()
		{
			// The date list is rebuilt only for other senders. A ComboBox or TreeView sender means
			// the choice is being made within the current list.
			if( Sender.GetType().FullName == "System.Windows.Forms.ComboBox" || Sender.GetType().FullName == "System.Windows.Forms.TreeView" )
			{
				return;
			}

			Items.SelectDateComboBox.DisplayMember = "DateValue" ;
			Items.SelectDateComboBox.ValueMember = "DateValue" ;
			string strDbName = "master";
			string strTableName = "sysdatabases";
			// Dates come from master's sysdatabases through Query.Backup.GetDateList, and
			// DateValue is used as both the display text and the value.
			Items.SelectDateComboBox.DataSource = new PresenceBoardManager.Query.Backup( strDbName ).GetDateList( strTableName );
		}

		private void DataGridBind()
		{
			Items.OrgsTreeView.Select();
			string strOrgID;
			// Falls back to the first node when none is selected. ViewBind calls this only after
			// checking that the tree has at least one node, so Nodes[0] exists.
			strOrgID = ( Items.OrgsTreeView.SelectedNode == null ) 
				? (string)Items.OrgsTreeView.Nodes[0].Tag
				: (string)Items.OrgsTreeView.SelectedNode.Tag;
			string strDbName = "PBBACKUP" + Items.SelectDateComboBox.SelectedValue.ToString();

			// 社員
			Employee objEmployee = new Employee( strDbName );
			Items.EmpDataGrid.DataSource = objEmployee.GetTable("Employees", strOrgID );

			// 管理者
			Admin objAdmin = new Admin( strDbName );
			Items.AdminDataGrid.DataSource = objAdmin.GetTable("Admins" );

			// 組織
			Organization objOrg = new Organization( strDbName );
			Items.OrgDataGrid.DataSource = objOrg.GetTable("Organizations" );

			// 役職
			Title objTitle = new Title( strDbName );
			Items.TitleDataGrid.DataSource = objTitle.GetTable("Titles" );
		}

		/// <summary>
		/// 表示をセットする
		/// </summary>
		public override void ViewBind()
		{
			Items.MsgStatusBarPanel.Text = "バックアップデータの表示処理中です。しばらくお待ちください。";

			if( Sender.GetType().FullName == "System.Windows.Forms.MenuItem" )
			{
				// A MenuItem sender clears the tree so it is rebuilt for the view that was just
				// entered.
				Items.OrgsTreeView.Nodes.Clear();
			}

			// Progress runs 20, 40, 50, 60, 80, 100 and then 0. Each early return also resets it
			// to 0, so listeners see the run end.
			this.CurrentState = 20;
			// コンボボックスの構築
			DateComboBind();
			this.CurrentState = 40;
			// データが無い場合
			if( Items.SelectDateComboBox.Items.Count == 0 )
			{
				Items.MsgStatusBarPanel.Text = "現在はバックアップを表示しています。";
				this.CurrentState = 0;
				return;
			}
			this.CurrentState = 50;
			// ツリービューの構築
			OrgTreeViewBind();
			this.CurrentState = 60;
			// 所属があるか
			if( Items.OrgsTreeView.Nodes.Count == 0 )
			{
				Items.MsgStatusBarPanel.Text = "現在はバックアップを表示しています。";
				this.CurrentState = 0;
				return;
			}
			this.CurrentState = 80;
			// データグリットの検索
			DataGridBind();
			this.CurrentState = 100;
			// 初期化
			this.CurrentState = 0;

			Items.MsgStatusBarPanel.Text = "現在はバックアップを表示しています。";

		}

		public override void DataLoad()
		{
			// The name uses today's local date as yyyyMMdd, so a second backup on the same day
			// targets the same PBBACKUP database name.
			string strDate = DateTime.Now.ToString("yyyyMMdd");

			if( this.Sender != null )
			{
				Items.MsgStatusBarPanel.Text = "バックアップ処理中です。しばらくお待ちください。";

				// ButtonClick
				this.CurrentState = 20;

				PresenceBoardManager.Query.Backup objBackup = new PresenceBoardManager.Query.Backup("PBBACKUP"+strDate);
				this.CurrentState = 50;
				objBackup.PBBackUp();

				this.CurrentState = 100;
				this.CurrentState = 0;

				Items.MsgStatusBarPanel.Text = "現在はバックアップを表示しています。";

			}
			else
			{
				// Without a sender, the same backup runs with no status text and no progress
				// updates.
				PresenceBoardManager.Query.Backup objBackup = new PresenceBoardManager.Query.Backup("PBBACKUP"+strDate);
				objBackup.PBBackUp();

			}
		}
	}

	#endregion

	#region バルクロード

	/// <summary>
	/// 
	/// </summary>
	public class BalkLoad : ControlsDecorator
	{
		public BalkLoad( ControlItems items, ViewState state, object sender ) : base( items, state, sender )
		{
			// バルクロードの場合は出力ボタンを入力ボタンに切り替える
			if( this.Sender != null )
			{
				Items.DataLoadButton.Text = "今すぐデータを反映";
				Items.BalkLoadButton.Visible = true;
				Items.OrgsTreeView.Visible = true;
				Items.EmpTabSplitter.Visible = true;
				Items.SelectDateComboBox.Enabled = true;
			}
		}

		private void OrgTreeViewBind()
		{
			if( Sender.GetType().FullName == "System.Windows.Forms.TreeView" )
			{
				return;
			}
			
			Items.OrgsTreeView.Nodes.Clear();
			TreeViewDecorator tvDecor = new TreeViewDecorator(Items.OrgsTreeView);

			// Bulk-load sets are tables in the PresenceBoard database, named with a prefix plus
			// the selected date, not separate databases as backups are.
			string strTableName = "BALKLOADDATAOrganizations" + Items.SelectDateComboBox.SelectedValue.ToString();
			// 組織ツリーの生成
			PresenceBoardManager.Query.Organization objOrg = new PresenceBoardManager.Query.Organization("PresenceBoard");
			tvDecor.TreeViewBind( objOrg.GetTable( strTableName ) );
			Items.OrgsTreeView.Select();
		}

		private void DateComboBind()
		{
			if( Sender.GetType().FullName == "System.Windows.Forms.ComboBox" || Sender.GetType().FullName == "System.Windows.Forms.TreeView" )
			{
				return;
			}
			Items.SelectDateComboBox.DisplayMember = "DateValue" ;
			Items.SelectDateComboBox.ValueMember = "DateValue" ;
			// Date suffixes are read from sysobjects in PresenceBoard. The load button is enabled
			// only when at least one set is listed.
			Items.SelectDateComboBox.DataSource = new PresenceBoardManager.Query.BalkLoad("PresenceBoard").GetDateList("sysobjects");
			if( Items.SelectDateComboBox.Items.Count > 0 )
			{
				Items.DataLoadButton.Enabled = true;
			}
			else
			{
				Items.DataLoadButton.Enabled = false;
			}
		}

		private void DataGridBind()
		{
			string strTableName = "";
			
			// 組織選択
			string strOrgID = ( Items.OrgsTreeView.SelectedNode == null ) 
				? (string)Items.OrgsTreeView.Nodes[0].Tag
				: (string)Items.OrgsTreeView.SelectedNode.Tag;

			// 選択されている社員を表示
			strTableName = "BALKLOADDATAEmployees" + Items.SelectDateComboBox.SelectedValue.ToString();
			PresenceBoardManager.Query.Employee objEmployee = new PresenceBoardManager.Query.Employee( "PresenceBoard" );
			Items.EmpDataGrid.DataSource = objEmployee.GetTable(strTableName,strOrgID );

			// 選択されている管理者を表示
			strTableName = "BALKLOADDATAAdmins" + Items.SelectDateComboBox.SelectedValue.ToString();
			PresenceBoardManager.Query.Admin objAdmin = new PresenceBoardManager.Query.Admin( "PresenceBoard" );
			Items.AdminDataGrid.DataSource = objAdmin.GetTable(strTableName );

			// 組織を表示
			strTableName = "BALKLOADDATAOrganizations" + Items.SelectDateComboBox.SelectedValue.ToString();
			PresenceBoardManager.Query.Organization objOrg = new PresenceBoardManager.Query.Organization( "PresenceBoard" );
			Items.OrgDataGrid.DataSource = objOrg.GetTable(strTableName );

			// 役職を表示
			strTableName = "BALKLOADDATATitles" + Items.SelectDateComboBox.SelectedValue.ToString();
			PresenceBoardManager.Query.Title objTitle = new PresenceBoardManager.Query.Title( "PresenceBoard" );
			Items.TitleDataGrid.DataSource = objTitle.GetTable(strTableName );

		}

		public override void ViewBind()
		{
			Items.MsgStatusBarPanel.Text = "バルクデータを表示処理中です。しばらくお待ちください。";

			// ボタンクリックを除外
			if( Sender.GetType().FullName == "System.Windows.Forms.MenuItem" || Sender.GetType().FullName == "System.Windows.Forms.Button" )
			{
				// Menu and button senders clear the tree before it is rebuilt.
				Items.OrgsTreeView.Nodes.Clear();
			}

			// Progress here runs 25, 50, 75, 100 and then 0.
			this.CurrentState = 25;
			// コンボボックスの構築
			DateComboBind();
			this.CurrentState = 50;
			// データが無い場合
			if( Items.SelectDateComboBox.Items.Count == 0 )
			{
				Items.MsgStatusBarPanel.Text = "現在はバルクデータを表示しています。";
				this.CurrentState = 0;
				return;
			}

			// ツリービューの構築
			OrgTreeViewBind();
			this.CurrentState = 75;
			// 所属があるか
			if( Items.OrgsTreeView.Nodes.Count == 0 )
			{
				Items.MsgStatusBarPanel.Text = "現在はバルクデータを表示しています。";
				this.CurrentState = 0;
				return;
			}

			// データグリットの検索
			DataGridBind();

			this.CurrentState = 100;
			// 初期化
			this.CurrentState = 0;

			Items.MsgStatusBarPanel.Text = "現在はバルクデータを表示しています。";
		}

		public override void DataLoad()
		{
			string strDate = null;

			// ButtonClickによる入力の場合
			if( this.Sender != null )
			{
				Items.MsgStatusBarPanel.Text = "バルクデータ反映中です。しばらくお待ちください。";

				// ButtonClick
				this.CurrentState = 20;

				PresenceBoardManager.Query.BalkLoad objBalk = new PresenceBoardManager.Query.BalkLoad("PresenceBoard");

				this.CurrentState = 40;
				// The selected value is the date suffix that ExistBalkLoadData and PBBalkLoad both
				// append to the BALKLOADDATA table names.
				strDate = Items.SelectDateComboBox.SelectedValue.ToString();

				this.CurrentState = 60;
				// バルクデータが正常であれば
				if( objBalk.ExistBalkLoadData(strDate) == false )
				{
					// If any of the four dated tables is missing, the load stops here and nothing
					// is changed.
					Items.MsgStatusBarPanel.Text = "現在はバルクデータを表示しています。";
					this.CurrentState = 0;
					return;
				}

				// Process
				this.CurrentState = 80;
				// The bool result of PBBalkLoad is not examined, and progress moves to 100 once
				// the call returns.
				objBalk.PBBalkLoad(strDate);

				this.CurrentState = 100;
				this.CurrentState = 0;

				Items.MsgStatusBarPanel.Text = "現在はバルクデータを表示しています。";
			}
			else
			{
				PresenceBoardManager.Query.BalkLoad objBalk = new PresenceBoardManager.Query.BalkLoad("PresenceBoard");

				// 日付がないならばDateで
				if( Sender == null )
				{
					// Sender is null in this branch, so today's date as yyyyMMdd picks the set to
					// apply.
					strDate = System.DateTime.Today.ToString("yyyyMMdd");
				}
				else
				{
					strDate = Items.SelectDateComboBox.SelectedValue.ToString();
				}
				// バルクデータが正常であれば
				if( objBalk.ExistBalkLoadData(strDate) == false )
				{
					// A missing set ends the call here, before the web service is contacted.
					return;
				}

				// Process
				objBalk.PBBalkLoad(strDate);
			}
            // After a set passes the existence check in either branch, the web service is told to
            // clear its application list. The URL is the PresenceBoardUrl setting with
            // WebService/ApplicationService.asmx appended directly, so that setting needs a
            // trailing slash.
            string strUrl = System.Configuration.ConfigurationSettings.AppSettings["PresenceBoardUrl"] + "WebService/ApplicationService.asmx";

            PresenceBoardManager.PresenceBoardService.ApplicationService service = new PresenceBoardManager.PresenceBoardService.ApplicationService(strUrl);
            // DefaultCredentials sends the Windows identity of the running process to the service.
            service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            service.ApplicationListClear();
        }
	}

	#endregion

	#region ControlItems

	/// <summary>
	/// Bundles the form controls that a decorator reads and updates, so decorators work on these
	/// references rather than on the form itself. Each property is a plain get and set over its
	/// field.
	/// </summary>
	public class ControlItems
	{
		private System.Windows.Forms.DataGrid dgEmp ;
		private System.Windows.Forms.DataGrid dgOrg ;
		private System.Windows.Forms.DataGrid dgTitle ;
		private System.Windows.Forms.DataGrid dgAdmin ;
		private System.Windows.Forms.Button btnDataLoad ;
		private System.Windows.Forms.Button btnToBalkLoad ;
		private System.Windows.Forms.Splitter splitter ;
		private System.Windows.Forms.TreeView tvOrgs ;
		private System.Windows.Forms.ComboBox cmbSelDate ;
		private System.Windows.Forms.StatusBarPanel sbarp ;

		public System.Windows.Forms.DataGrid EmpDataGrid
		{
			get { return this.dgEmp; }
			set { this.dgEmp = value; }
		}
		public System.Windows.Forms.DataGrid OrgDataGrid
		{
			get { return this.dgOrg; }
			set { this.dgOrg = value; }
		}
		public System.Windows.Forms.DataGrid TitleDataGrid
		{
			get { return this.dgTitle; }
			set { this.dgTitle = value; }
		}
		public System.Windows.Forms.DataGrid AdminDataGrid
		{
			get { return this.dgAdmin; }
			set { this.dgAdmin = value; }
		}
		public System.Windows.Forms.Button DataLoadButton
		{
			get { return this.btnDataLoad; }
			set { this.btnDataLoad = value; }
		}
		public System.Windows.Forms.Button BalkLoadButton
		{
			get { return this.btnToBalkLoad; }
			set { this.btnToBalkLoad = value; }
		}
		public System.Windows.Forms.Splitter EmpTabSplitter
		{
			get { return this.splitter; }
			set { this.splitter = value; }
		}
		public System.Windows.Forms.TreeView OrgsTreeView
		{
			get { return this.tvOrgs; }
			set { this.tvOrgs = value; }
		}
		public System.Windows.Forms.ComboBox SelectDateComboBox
		{
			get { return this.cmbSelDate; }
			set { this.cmbSelDate = value; }
		}
		public System.Windows.Forms.StatusBarPanel MsgStatusBarPanel
		{
			get { return this.sbarp; }
			set { this.sbarp = value; }
		}

	}

	#endregion

}
