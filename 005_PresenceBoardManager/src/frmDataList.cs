/*
 * Administration window that shows organization, employee, title and administrator tables in
 * read-only grids, and hands all display and loading work to a ControlsDecorator chosen by the
 * checked item in the window menu. Every user action (load, mode change, date choice, tree
 * selection, closing the import dialog) goes through FrmRefresh, which builds a fresh decorator
 * for the current mode and binds the view again. The decorator reports progress back through its
 * StateChange event, which drives the progress bar. Started with command-line arguments, the
 * program shows no window and runs the matching load tasks directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using PresenceBoardManager.View;

namespace PresenceBoardManager {
	/// <summary>
	/// 各データテーブルの一覧の表示と、操作画面への分岐
	/// </summary>
	public class FrmDataList : Form {
		private System.Windows.Forms.MainMenu menu;
		private System.Windows.Forms.TabPage tabAdmins;
		private System.Windows.Forms.TreeView tvOrgs;
		private System.Windows.Forms.ComboBox cmbSelectDate;
		private System.Windows.Forms.TabControl tabList;
		private System.Windows.Forms.TabPage tabEmployees;
		private System.Windows.Forms.TabPage tabTitles;
		private System.Windows.Forms.TabPage tabOrgs;
		private System.Windows.Forms.MenuItem menufile;
		private System.Windows.Forms.MenuItem menuHistory;
		private System.Windows.Forms.MenuItem menuBalkLoad;
		private System.Windows.Forms.MenuItem menuDbBackUp;
		private System.Windows.Forms.Button btnCreate;
		private Splitter splitter1;
		private DataGrid dgEmployee;
		private DataGrid dgTitle;
		private DataGrid dgAdmin;
		private ProgressBar pbViewWait;
		private Panel panel1;
		private MenuItem menuItem3;
		private MenuItem menuItem6;
		private StatusBarPanel statusBarPanel1;
		private StatusBarPanel statusBarPanel3;
		private StatusBarPanel statusBarPanel2;
		private StatusBar statusBar2;
		/// <summary>
		/// Replaced on every FrmRefresh, so it always reflects the mode checked at the last
		/// refresh; btnCreate_Click relies on the Load event having set it.
		/// </summary>
		private ControlsDecorator contDecorator;
		private Button btnShowBalkLoad;
		private DataGrid dgOrg;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Panel pnlHelp;

		private System.ComponentModel.Container components = null;

		public FrmDataList() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されている任意のリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmDataList));
            this.tabList = new System.Windows.Forms.TabControl();
            this.tabOrgs = new System.Windows.Forms.TabPage();
            this.dgOrg = new System.Windows.Forms.DataGrid();
            this.tabEmployees = new System.Windows.Forms.TabPage();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.dgEmployee = new System.Windows.Forms.DataGrid();
            this.tvOrgs = new System.Windows.Forms.TreeView();
            this.tabTitles = new System.Windows.Forms.TabPage();
            this.dgTitle = new System.Windows.Forms.DataGrid();
            this.tabAdmins = new System.Windows.Forms.TabPage();
            this.dgAdmin = new System.Windows.Forms.DataGrid();
            this.menu = new System.Windows.Forms.MainMenu();
            this.menufile = new System.Windows.Forms.MenuItem();
            this.menuBalkLoad = new System.Windows.Forms.MenuItem();
            this.menuHistory = new System.Windows.Forms.MenuItem();
            this.menuDbBackUp = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.cmbSelectDate = new System.Windows.Forms.ComboBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.pbViewWait = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnShowBalkLoad = new System.Windows.Forms.Button();
            this.statusBar2 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.pnlHelp = new System.Windows.Forms.Panel();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.tabList.SuspendLayout();
            this.tabOrgs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgOrg)).BeginInit();
            this.tabEmployees.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployee)).BeginInit();
            this.tabTitles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTitle)).BeginInit();
            this.tabAdmins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdmin)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabList
            // 
            this.tabList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tabList.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabOrgs,
            this.tabEmployees,
            this.tabTitles,
            this.tabAdmins});
            this.tabList.Location = new System.Drawing.Point(16, 40);
            this.tabList.Name = "tabList";
            this.tabList.SelectedIndex = 0;
            this.tabList.Size = new System.Drawing.Size(694, 343);
            this.tabList.TabIndex = 0;
            // 
            // tabOrgs
            // 
            this.tabOrgs.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dgOrg});
            this.tabOrgs.Location = new System.Drawing.Point(4, 21);
            this.tabOrgs.Name = "tabOrgs";
            this.tabOrgs.Size = new System.Drawing.Size(686, 318);
            this.tabOrgs.TabIndex = 3;
            this.tabOrgs.Tag = "Organizations";
            this.tabOrgs.Text = "組織一覧";
            // 
            // dgOrg
            // 
            this.dgOrg.DataMember = "";
            this.dgOrg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgOrg.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgOrg.Name = "dgOrg";
            this.dgOrg.ReadOnly = true;
            this.dgOrg.Size = new System.Drawing.Size(686, 318);
            this.dgOrg.TabIndex = 0;
            // 
            // tabEmployees
            // 
            this.tabEmployees.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.splitter1,
            this.dgEmployee,
            this.tvOrgs});
            this.tabEmployees.Location = new System.Drawing.Point(4, 21);
            this.tabEmployees.Name = "tabEmployees";
            this.tabEmployees.Size = new System.Drawing.Size(686, 318);
            this.tabEmployees.TabIndex = 0;
            this.tabEmployees.Tag = "Employees";
            this.tabEmployees.Text = "社員一覧";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(256, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(2, 318);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // dgEmployee
            // 
            this.dgEmployee.DataMember = "";
            this.dgEmployee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgEmployee.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgEmployee.Location = new System.Drawing.Point(256, 0);
            this.dgEmployee.Name = "dgEmployee";
            this.dgEmployee.ReadOnly = true;
            this.dgEmployee.Size = new System.Drawing.Size(430, 318);
            this.dgEmployee.TabIndex = 0;
            // 
            // tvOrgs
            // 
            this.tvOrgs.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvOrgs.ImageIndex = -1;
            this.tvOrgs.Name = "tvOrgs";
            this.tvOrgs.SelectedImageIndex = -1;
            this.tvOrgs.Size = new System.Drawing.Size(256, 318);
            this.tvOrgs.TabIndex = 1;
            this.tvOrgs.Visible = false;
            this.tvOrgs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvOrgs_AfterSelect);
            // 
            // tabTitles
            // 
            this.tabTitles.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dgTitle});
            this.tabTitles.Location = new System.Drawing.Point(4, 21);
            this.tabTitles.Name = "tabTitles";
            this.tabTitles.Size = new System.Drawing.Size(686, 318);
            this.tabTitles.TabIndex = 1;
            this.tabTitles.Tag = "Titles";
            this.tabTitles.Text = "役職一覧";
            // 
            // dgTitle
            // 
            this.dgTitle.DataMember = "";
            this.dgTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgTitle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgTitle.Name = "dgTitle";
            this.dgTitle.ReadOnly = true;
            this.dgTitle.Size = new System.Drawing.Size(686, 318);
            this.dgTitle.TabIndex = 0;
            // 
            // tabAdmins
            // 
            this.tabAdmins.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dgAdmin});
            this.tabAdmins.Location = new System.Drawing.Point(4, 21);
            this.tabAdmins.Name = "tabAdmins";
            this.tabAdmins.Size = new System.Drawing.Size(686, 318);
            this.tabAdmins.TabIndex = 2;
            this.tabAdmins.Tag = "Admins";
            this.tabAdmins.Text = "管理者一覧";
            // 
            // dgAdmin
            // 
            this.dgAdmin.DataMember = "";
            this.dgAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgAdmin.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgAdmin.Name = "dgAdmin";
            this.dgAdmin.ReadOnly = true;
            this.dgAdmin.Size = new System.Drawing.Size(686, 318);
            this.dgAdmin.TabIndex = 0;
            // 
            // menu
            // 
            this.menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menufile,
            this.menuItem1});
            // 
            // menufile
            // 
            this.menufile.Index = 0;
            this.menufile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuBalkLoad,
            this.menuHistory,
            this.menuDbBackUp,
            this.menuItem3,
            this.menuItem6});
            this.menufile.Text = "ウィンドウ";
            // 
            // menuBalkLoad
            // 
            this.menuBalkLoad.Checked = true;
            this.menuBalkLoad.Index = 0;
            this.menuBalkLoad.Text = "バルクロード";
            this.menuBalkLoad.Click += new System.EventHandler(this.mode_Click);
            // 
            // menuHistory
            // 
            this.menuHistory.Index = 1;
            this.menuHistory.Text = "履歴";
            this.menuHistory.Click += new System.EventHandler(this.mode_Click);
            // 
            // menuDbBackUp
            // 
            this.menuDbBackUp.Index = 2;
            this.menuDbBackUp.Text = "DBバックアップ";
            this.menuDbBackUp.Click += new System.EventHandler(this.mode_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 3;
            this.menuItem3.Text = "-";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.Text = "終了";
            this.menuItem6.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp});
            this.menuItem1.Text = "ヘルプ";
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 0;
            this.menuHelp.Text = "ヒント";
            this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            // 
            // cmbSelectDate
            // 
            this.cmbSelectDate.DisplayMember = "Employees.Alias";
            this.cmbSelectDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectDate.Location = new System.Drawing.Point(16, 8);
            this.cmbSelectDate.Name = "cmbSelectDate";
            this.cmbSelectDate.Size = new System.Drawing.Size(216, 20);
            this.cmbSelectDate.TabIndex = 2;
            this.cmbSelectDate.ValueMember = "Employees.EmployeeID";
            this.cmbSelectDate.SelectionChangeCommitted += new System.EventHandler(this.cmbSelectDate_SelectionChangeCommitted);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Location = new System.Drawing.Point(464, 389);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(240, 23);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "今すぐメールを送る";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // pbViewWait
            // 
            this.pbViewWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbViewWait.Location = new System.Drawing.Point(504, 452);
            this.pbViewWait.Name = "pbViewWait";
            this.pbViewWait.Size = new System.Drawing.Size(196, 19);
            this.pbViewWait.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pbViewWait,
            this.btnShowBalkLoad,
            this.tabList,
            this.btnCreate,
            this.statusBar2,
            this.pnlHelp});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(736, 473);
            this.panel1.TabIndex = 7;
            this.panel1.TabStop = true;
            // 
            // btnShowBalkLoad
            // 
            this.btnShowBalkLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowBalkLoad.Location = new System.Drawing.Point(288, 389);
            this.btnShowBalkLoad.Name = "btnShowBalkLoad";
            this.btnShowBalkLoad.Size = new System.Drawing.Size(168, 23);
            this.btnShowBalkLoad.TabIndex = 1;
            this.btnShowBalkLoad.Text = "バルクデータインポート画面へ";
            this.btnShowBalkLoad.Click += new System.EventHandler(this.btnShowBalkLoad_Click);
            // 
            // statusBar2
            // 
            this.statusBar2.Location = new System.Drawing.Point(0, 449);
            this.statusBar2.Name = "statusBar2";
            this.statusBar2.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel3,
            this.statusBarPanel2});
            this.statusBar2.ShowPanels = true;
            this.statusBar2.Size = new System.Drawing.Size(734, 22);
            this.statusBar2.TabIndex = 5;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Text = "履歴を表示しています。";
            this.statusBarPanel1.Width = 500;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.Width = 200;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Width = 1000;
            // 
            // pnlHelp
            // 
            this.pnlHelp.Location = new System.Drawing.Point(8, 392);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(24, 32);
            this.pnlHelp.TabIndex = 8;
            // 
            // FrmDataList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(736, 473);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cmbSelectDate,
            this.panel1});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.menu;
            this.Name = "FrmDataList";
            this.Text = "PresenceBoard 管理ツール";
            this.Load += new System.EventHandler(this.FrmDataList_Load);
            this.tabList.ResumeLayout(false);
            this.tabOrgs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgOrg)).EndInit();
            this.tabEmployees.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployee)).EndInit();
            this.tabTitles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgTitle)).EndInit();
            this.tabAdmins.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgAdmin)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			// With no arguments the window runs; otherwise each argument is handled in the order
			// given, and unmatched arguments are skipped.
			if(args.Length==0){
				Application.Run(new FrmDataList());
			}else{
				//コマンドライン起動時はタスクスケジュールによる処理を行う
				try{
					for(int i=0;i<args.Length;i++){
						// Only /LOG is compared after upper-casing, so "/log" matches but
						// "/backup" does not.
						if(args[i].ToUpper()=="/LOG"){
							//社員データ履歴自動記録
							ControlsDecorator cont=ControlsDecorator.CreateControlsDecorator(null,ViewState.LOG,null);
							cont.DataLoad();
						}else if(args[i]=="/BALKLOAD"){
							//バルクデータインポート
							ControlsDecorator cont=ControlsDecorator.CreateControlsDecorator(null,ViewState.BALKLOAD,null);
							cont.DataLoad();
						}else if(args[i]=="/BACKUP"){
							//社員データの自動バックアップ
							ControlsDecorator cont=ControlsDecorator.CreateControlsDecorator(null,ViewState.BACKUP,null);
							cont.DataLoad();
						}
					}
				} catch(Exception ex){
					//ファイルログ出力
					string filepath = Application.StartupPath+"\\" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "TaskScheduleErrLog.txt";
					// A new file named with the current time to the second is created in the
					// startup folder; only the exception message is written, and any arguments
					// after the failing one are not run.
					System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath,true);
					sw.Write(ex.Message);
					sw.Close();
				}
			}
		}
		private void FrmDataList_Load(object sender, System.EventArgs e) {
			FrmRefresh(sender);
		}
		private void App_StateChange(object sender, System.EventArgs e){
			// CurrentState must stay within the progress bar's default range of 0 to 100, or
			// setting Value throws.
			pbViewWait.Value=contDecorator.CurrentState;
		}
		#region イベントハンドラメソッド
		private void menuExit_Click(object sender, System.EventArgs e) {
			this.Close();
		}
		private void mode_Click(object sender, System.EventArgs e) {
			try{
				// Clearing all three before checking the sender leaves exactly one mode checked,
				// which GetState reads; the designer checks the bulk-load item, so the first load
				// uses BALKLOAD.
				menuHistory.Checked = false;
				menuBalkLoad.Checked = false;
				menuDbBackUp.Checked = false;
				
				MenuItem mi = (MenuItem)sender;
				mi.Checked = true;

				FrmRefresh(sender);
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		private void FrmRefresh(object sender){
			// Each refresh hands the same form controls to a new decorator; the sender is passed
			// on as the control that triggered the refresh.
			ControlItems conts=new ControlItems();

			conts.AdminDataGrid=dgAdmin;
			conts.EmpDataGrid=dgEmployee;
			conts.OrgDataGrid=dgOrg;
			conts.TitleDataGrid=dgTitle;

			conts.BalkLoadButton=btnShowBalkLoad;
			conts.DataLoadButton=btnCreate;
			
			conts.EmpTabSplitter=splitter1;
			conts.MsgStatusBarPanel=statusBarPanel1;
			conts.OrgsTreeView=tvOrgs;
			conts.SelectDateComboBox=cmbSelectDate;

			try{
				//現在の表示モードに応じて画面状態を制御するクラスを作成する
				contDecorator=ControlsDecorator.CreateControlsDecorator(conts,GetState(),sender);

				//コントロールデコレーター経由でビューステートの変更通知を受け取るイベントハンドラを設定する
				contDecorator.StateChange+=new System.EventHandler(this.App_StateChange);

				//現在の表示モードに応じた表示を行う
				contDecorator.ViewBind();
			} catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		/// <summary>
		/// History wins over bulk load, which wins over backup; if none is checked the result falls
		/// back to LOG.
		/// </summary>
		private ViewState GetState(){
			if(menuHistory.Checked){
				return ViewState.LOG;
			}else if(menuBalkLoad.Checked){
				return ViewState.BALKLOAD;
			}else if(menuDbBackUp.Checked){
				return ViewState.BACKUP;
			}else{
				return ViewState.LOG;
			}
		}
		private void btnCreate_Click(object sender, System.EventArgs e){
			try{
				//データ取り込み処理メソッド
				contDecorator.DataLoad();
			
				//現在の表示モードに応じた表示を行う
				FrmRefresh(sender);
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		private void cmbSelectDate_SelectionChangeCommitted(object sender, System.EventArgs e) {
			//現在の表示モードに応じた表示を行う
			try{
				FrmRefresh(sender);
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		private void btnShowBalkLoad_Click(object sender, System.EventArgs e) {
			try{
				// Shown modally, so the refresh below runs only after the dialog is closed and
				// disposed.
				FrmSetBalkLoad frm=new FrmSetBalkLoad();
				frm.ShowDialog(this);
				frm.Dispose();

				//現在の表示モードに応じた表示を行う
				FrmRefresh(sender);
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		private void tvOrgs_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			//現在の表示モードに応じた表示を行う
			try{
			FrmRefresh(sender);
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}
		#endregion

		private void menuHelp_Click(object sender, System.EventArgs e){
			try{
				// pnlHelp serves as the parent control for the help file opened from the startup
				// folder.
				Help.ShowHelp(pnlHelp,Application.StartupPath +"\\PBToolHelp.chm");	
			}catch(Exception ex){
				CreateErrorMsg(ex);
			}
		}

		/// <summary>
		/// Any error caught by a handler ends the message loop once the user dismisses the box,
		/// closing the tool.
		/// </summary>
		private void CreateErrorMsg(Exception ex){
			string msg="エラー内容 ： " +ex.Message +"\n\n";
			msg+="アプリケーションを終了します。";
			MessageBox.Show(msg,"システムエラー");
			Application.ExitThread();
		}
	}
}
