/*
 * Edits one employee record or registers a new one, using a table built from one row per field.
 * Page_Load loads the Employees table through EmployeeEditInfo, or seeds a blank new row.
 * CreateTable then asks TableEditRowFactory for a row for each field under the user's authority
 * level, puts a template row on top in new mode, and adds a button row at the bottom. On save,
 * Update strips those two layout rows, lets each field row write into the DataRow, fills DBNull
 * values and calls the controller's Update. btnEdit_Click then queues a PageShow client script.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using PresenceBoard.Controller;
using PresenceBoard.UI.Deginer;
using PresenceBoard.UI.Decorator;

namespace PresenceBoard.UI
{
	public class EmployeeInfoEditForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnUseTemp;
		protected System.Web.UI.WebControls.Label lblAlias;
		protected System.Web.UI.WebControls.Label lblEmployee;
		protected System.Web.UI.WebControls.Label lblTmp;
		protected System.Web.UI.WebControls.Label lblComment;

		protected System.Web.UI.WebControls.Table tblMain;

		protected System.Web.UI.HtmlControls.HtmlTable tblEmpDetail;
		/// <summary>
		/// Created anew each Page_Load; its EmployeeID is set before each GetNewTable call, to the
		/// requested ID, to "" for a new row, or to the chosen template employee.
		/// </summary>
		protected PresenceBoard.Controller.EmployeeEditInfo cont;
		protected PresenceBoard.UI.UserCtrl.CtrlDdlSelectedSerach ctrlDdlSelSerach;

		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.HtmlControls.HtmlTable tblEmpSelSerach;

		protected System.Web.UI.WebControls.Label lblErrorMsg;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.Button btnBack;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.HtmlControls.HtmlTable tblButtons;

		private void Page_Load(object sender, System.EventArgs e)
		{
			cont  = new EmployeeEditInfo();

			// 権限
			Authority		authority		= new Authority(Context.User.Identity.Name);
			// The level is computed for the target employee and passed to the factory for every
			// field row.
			AuthorityLevel	permissionLevel	= authority.GetAuthorityLevel(cont.RequestParams.EmployeeID);

			//画面レイアウトの設定
			LayoutConfig(cont.RequestParams.IsNew);

			//対象社員テーブルの取得
			DataTable	dtEmployee = null;
			if(cont.RequestParams.IsNew == false){
				cont.EmployeeID = cont.RequestParams.EmployeeID;
				// Edit mode uses GetNewTable on the first request and GetTable on postbacks, so
				// the row saved on a postback comes from GetTable.
				if(this.IsPostBack){
	                dtEmployee = cont.GetTable("Employees");
				}else{
		            dtEmployee = cont.GetNewTable("Employees");
				}
			}else{
				// New mode binds the employee list on every request; the blank row with defaults
				// is created only on the first one.
				ctrlDdlSelSerach.BindList(DdlType.EMPLOYEE);
                
				if(this.IsPostBack == false){
					NewRowDefault(false, this.CreateNewRow());
				}
				dtEmployee = cont.GetTable("Employees");
			}

			//行のレコードの取得
			if(dtEmployee.Rows.Count > 0){
				//タイトルの作成
				CreateTitle(cont.RequestParams.IsNew);
				//テーブルの作成
				CreateTable(dtEmployee.Rows[0], permissionLevel);
			}
            
			//社員検索のCtrlイベント追加
			ctrlDdlSelSerach.Click += new UserCtrl.CtrlDdlSelectedSerach.EventHandler(this.btnSerach_Click);
			
			//ポスト時のユーザー検索Post値反映
			string ctrlSearchVal = Request["ctrlDdlSelSerach$ddlSelect"];
			// Reads the posted drop-down value by its posted name and selects it again, since in
			// new mode BindList ran earlier in this load.
			if(ctrlSearchVal != null){
				ctrlDdlSelSerach.Selected(ctrlSearchVal);
			}
		}

		
		/// <summary>
		/// 新規社員行を追加する
		/// </summary>
		/// <returns></returns>
		private DataRow CreateNewRow()
		{
            // Cleared before GetNewTable, so the new table is requested with an empty ID. The row
            // is added to the GetTable table and Rows[0] is returned, which is the new row only
            // when that table had no rows before.
            cont.EmployeeID = "";
	        DataRow row = cont.GetNewTable("Employees").NewRow();
			cont.GetTable("Employees").Rows.Add(row);
			return cont.GetTable("Employees").Rows[0];
		}

		/// <summary>
		/// 新規行のデフォルト値設定
		/// </summary>
		/// <param name="isTemp"></param>
		/// <param name="drNew"></param>
		private DataRow NewRowDefault(bool isTemp, DataRow drNew)
		{
            // With isTemp, the identifying values copied from a template employee are blanked and
            // PersonNbr is set to "-1"; otherwise the organization comes from the request, and
            // AllowPict and Gender get fixed defaults.
            if(isTemp){
	    		drNew["EmployeeID"]			  = "";
				drNew["Alias"]				  = "";
				drNew["EmployeeName"]		  = "";
				drNew["EmployeeNameE"]		  = "";
				drNew["EmployeeNameKANA"]	  = "";
				drNew["FamilyNameKNJ"]		  = "";
				drNew["FamilyNameE"]		  = "";
				drNew["FamilyNameKANA"]		  = "";
				drNew["GivenNameKNJ"]		  = "";
				drNew["GivenNameE"]			  = "";
				drNew["GivenNameKANA"]		  = "";
				drNew["CardCode"]			  = "";
				drNew["Mail1"]				  = "";
				drNew["Mail2"]				  = "";
				drNew["Telephone2"]			  = "";
				drNew["PersonNbr"]			  = "-1";
			}else{
				drNew["OrgID"]				  = cont.RequestParams.OrganizationID;
				drNew["AllowPict"]			  = "0";
				drNew["Gender"]				  = "M";
			}
			return drNew;
		}


        #region 初期化

        /// <summary>
        /// Web Form デザイナ サポートに必要なメソッドです。
        /// コード エディタを使用してザイナ サポートに必要なメソッドです。
        /// このメソッドのコンテンツをコード エディタで変更しないでください。
        /// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnUseTemp.Click += new System.EventHandler(this.btnUseTemp_Click);
			this.tblMain.PreRender += new System.EventHandler(this.tblMain_PreRender);
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnBack.PreRender += new System.EventHandler(this.btnBack_PreRender);
			this.btnClose.PreRender += new System.EventHandler(this.btnClose_PreRender);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        /// <summary>
        /// タイトルを表示する
        /// </summary>
        /// <param name="isNew"></param>
		private void CreateTitle(bool isNew)
		{
			if(isNew == false){
				lblTitle.Text = "社員情報の編集";
			}else{
				lblTitle.Text = "新規社員登録";
			}
		}

        /// <summary>
        /// レイアウト設定
        /// </summary>
        /// <param name="isNew">新規か</param>
		private void LayoutConfig(bool isNew)
		{
			//テーブルの位置設定
			SetTablePosition();
			
			//ドロップダウンリスト
			ctrlDdlSelSerach.DdlAutoPostback = false;
			
			//各種ボタンのデザイン位置
			lblErrorMsg.Visible = false;

			//新規か
			if(isNew == false){
				// Edit mode hides the template search and the close button; new mode hides the
				// back button instead.
				tblEmpSelSerach.Visible = false;
				btnClose.Visible = false;
			}else{
				btnBack.Visible = false;
			}

		}

        /// <summary>
        /// テーブルの位置設定
        /// </summary>
        private void SetTablePosition()
        {
            tblEmpDetail.Style.Add("LEFT", "4px");
            tblEmpDetail.Style.Add("TOP", "4px");
        }

        /// <summary>
        /// テーブルを作成
        /// </summary>
        /// <param name="dr">行レコード</param>
        /// <param name="priv">権限結果</param>
        private void CreateTable(DataRow dr, AuthorityLevel priv)
		{
            //テーブル行初期化
            TableRow tblRow = new TableRow();

            //設定権限
            TableRowFactory factory = new TableEditRowFactory();

			// 各種項目を作成
			tblRow = factory.GetTableRow(priv, dr ,"EmployeeID");
			// A null result means the factory gives no row for this field at this level, so the
			// field is left out; the same holds for every call below, and screen order follows
			// call order.
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
            
			tblRow = factory.GetTableRow(priv, dr ,"Alias");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"PersonNbr");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"OrgID");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"EmployeeName");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"AllowPict");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"ManagerID");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Telephone1");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Telephone2");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Mail1");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Mail2");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"CardCode");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Gender");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"TitleID");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"JobDesc");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Bldg");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Address");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"CostCenter");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Company");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Status");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			tblRow = factory.GetTableRow(priv, dr ,"Flag");
			if(tblRow != null){
				tblMain.Rows.Add(tblRow);
			}
			
			//Validate Method の取得
			GetVdScripte();
			
			//テンプレートの処理
            TableCell tblCell = new TableCell();

			// GetVdScripte already ran, so it saw only factory rows; this template row goes to
			// index 0 and carries tblEmpSelSerach in its third cell.
			if( cont.RequestParams.IsNew ){
				Table			tempTable  = new Table();
				tempTable.Rows.Add(new TableRow());
                Image tempbullet = new Image();
                tempbullet.ImageUrl = "images/Bullet.gif";

                tblCell.Controls.Add(tempbullet);
				tempTable.Rows[0].Cells.Add(tblCell);

                tblCell = new TableCell();
                tblCell.Text = "テンプレート";
                tblCell.CssClass = "title";
				tempTable.Rows[0].Cells.Add(tblCell);

				tblRow = new TableRow();
                tblCell = new TableCell();
                tblCell.Controls.Add(tempTable);
				tblRow.Cells.Add(tblCell);

				tblRow.Cells.Add(new TableCell());

				tblCell = new TableCell();
				tblCell.Controls.Add(tblEmpSelSerach);
				tblRow.Cells.Add(tblCell);

				tblMain.Rows.AddAt(0, tblRow);
			}
			
			//空白行
			tblCell = new TableCell();
			tblCell.Text = "";

			tblRow = new TableRow();
			tblRow.Cells.Add(tblCell);

			tblCell = new TableCell();
			tblCell.Text = "";
			tblRow.Cells.Add(tblCell);

			tblCell = new TableCell();
			tblCell.Controls.Add(tblButtons);
			tblRow.Cells.Add(tblCell);

			// The button row is always last. Update removes it by position, and in new mode also
			// removes index 0, before treating every remaining row as a field row.
			tblMain.Rows.Add(tblRow);
		}

        /// <summary>
        /// Validateメソッドの作成
        /// 全ての文字列項目入力最大長を取り出す
        /// </summary>
		public void GetVdScripte()
		{
			// Reset first, because btnUseTemp_Click builds the table a second time in the same
			// request and would otherwise append to the earlier functions.
			strClientValidateScriptes = "";
			
			// Each row is cast to EmployeeInfoTableRow, so this must run before the template and
			// button rows are added.
			foreach(EmployeeInfoTableRow tr in tblMain.Rows){
				
				ArrayList		ctrlList = tr.GetControls();
				for(int i=0; i<ctrlList.Count; i++){
					System.Collections.Specialized.StringCollection sc;
					// Item 1 names the function and item 0 is the length limit; e.g. {"20",
					// "vdAlias"} yields a function vdAlias(oSrc, args) that sets args.IsValid when
					// myLen of the value is at most 20.
					sc = ((System.Collections.Specialized.StringCollection)ctrlList[i]);
					strClientValidateScriptes += "function " + sc[1] + "(oSrc, args)\n";
					strClientValidateScriptes += "{\n";
					strClientValidateScriptes += "\targs.IsValid = (myLen(args.Value.replace(/'/g, \"'\")) <= " + sc[0] + ")\n";
					strClientValidateScriptes += "}\n";
					strClientValidateScriptes += "\n";
				}
			}

		}

        /// <summary>
        /// Validateのメソッド
        /// </summary>
        /// <returns></returns>
		public String ValidateScriptes()
		{
			return strClientValidateScriptes;
		}

        /// <summary>
        /// イベント通知のためのStringを返却
        /// DB登録後にClientスクリプトの記述内容のString
        /// </summary>
        /// <returns></returns>
        public String WriteClientScript()
        {
            return strClientScript;
        }
        #endregion

        /// <summary>
        /// 入力されたIDが存在するか
        /// </summary>
        /// <returns></returns>
		private bool IsExistEmployeeID()
		{
			// Passes when no txtEmployeeID control was built. Otherwise it fails only when the
			// entered ID differs from the EmployeeID in row 0 of a new EmployeeEditInfo's table
			// and IsEmployee reports that the ID exists.
			TextBox	txtEmployeeID = (TextBox)this.tblMain.FindControl("txtEmployeeID");
			EmployeeEditInfo cont = new EmployeeEditInfo();
			DataRow row = cont.GetTable("Employees").Rows[0];

			if (txtEmployeeID != null)
			{
				if( (row["EmployeeID"].ToString() != txtEmployeeID.Text)
					&&
					cont.IsEmployee(txtEmployeeID.Text))
				{
					lblErrorMsg.Text = "入力エラーです。入力したアカウントは既に存在します。";
					lblErrorMsg.Visible = true;
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// DBを更新
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
		private bool Update(DataRow dr)
		{
			// Layout rows are removed by position: index 0 holds the template row in new mode and
			// the last row holds the buttons, so the table must have been built by CreateTable.
			if ( cont.RequestParams.IsNew )
				tblMain.Rows.RemoveAt(0);

			if( tblMain.Rows.Count > 0 )
				tblMain.Rows.RemoveAt(tblMain.Rows.Count-1);

			foreach(EmployeeInfoTableRow tr in tblMain.Rows)
			{
				tr.Update(dr);
			}
			
			//DBからはNullで返されるものを空白、Zeroに変換
			foreach(DataColumn myCol in dr.Table.Columns)
			{
				// Any DBNull left after the field rows have written becomes "" for string columns
				// and 0 for every other column type.
				if(dr[myCol.ColumnName].GetType().FullName == "System.DBNull")
				{
					if(myCol.DataType.FullName == "System.String"){
						dr[myCol.ColumnName] = "";
					}else{
						dr[myCol.ColumnName] = 0;
					}
				}
			}

			// The controller's result is the success flag that btnEdit_Click checks before queuing
			// the client script.
			return cont.Update();
		}

        #region イベントハンドラ
        /// <summary>
        /// テンプレート使用イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnUseTemp_Click(object sender, System.EventArgs e)
		{
			//Reset Table
			tblMain.Rows.Clear();

			// 権限
			Authority		authority		= new Authority(Context.User.Identity.Name);
			AuthorityLevel	permissionLevel	= authority.GetAuthorityLevel(cont.RequestParams.EmployeeID);

			// The template employee is read first, because CreateNewRow then sets cont.EmployeeID
			// to "" for the new row.
			cont.EmployeeID = ctrlDdlSelSerach.SelectedItem.Value;
			DataRow	tmpRow = cont.GetNewTable("Employees").Rows[0];
			DataRow	drNew = this.CreateNewRow();
			foreach(DataColumn myCol in drNew.Table.Columns)
			{
				// Every column is copied in its string form, so a DBNull value becomes "";
				// NewRowDefault then blanks the identifying fields.
				drNew[myCol.ColumnName] = tmpRow[myCol.ColumnName].ToString();
			}
		
			drNew = NewRowDefault(true, drNew);

			// The rows built in Page_Load were cleared above, so the table is built again around
			// the new row.
			CreateTable(drNew, permissionLevel);
		}
		
        /// <summary>
        /// 対象者設定イベント（ドロップダウン設定）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnSerach_Click(object sender, System.EventArgs e)
		{
			EmployeeList	empList = new EmployeeList();

			if ( empList.IsAliasExist(ctrlDdlSelSerach.Text) )
			{
				// On a known alias only the drop-down selection changes, to that employee's ID.
				string dataValue = empList.GetEmployee(ctrlDdlSelSerach.Text)["EmployeeID"].ToString();
				ctrlDdlSelSerach.Selected(dataValue);
			}
			else
			{
				lblErrorMsg.Visible =true;
				lblErrorMsg.Text = "指定したエイリアスは、存在しません。";
			}
		}

        /// <summary>
        /// 詳細戻るボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnDetailBack_Click(object sender, System.EventArgs e)
		{
			tblEmpDetail.Visible = true;
		}

        /// <summary>
        /// 詳細編集（DB更新）ボタンイベント
        /// バリデートチェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved unless all page validators pass and the entered ID is not taken by
			// another employee.
			if( ! Page.IsValid || ! IsExistEmployeeID() )
				return;
			
			DataRow row = cont.GetTable("Employees").Rows[0];
			if (this.Update(row)){
				Url				thisUrl		= new Url(Request);
				string			thisPath	= "EmployeeInfoForm.aspx";
				thisUrl.Query.EmployeeID	= row["EmployeeID"].ToString();
				thisUrl.Query.OrganizationID= row["OrgID"].ToString();

				// Each value goes through JsString before being placed inside the quoted script
				// arguments; the script is returned by WriteClientScript.
				strClientScript	= strClientScript + "PageShow( \"" + thisPath + "\", \"" + JsString(thisUrl.Query.EmployeeID) + "\", \"" + JsString(thisUrl.Query.OrganizationID) + "\", \"" + JsString(thisUrl.Query.MainFrameUrl) + "\" )";
			}
		}
		
        /// <summary>
        /// 画面を閉じるボタンレンダリング
        /// JavaSctriptで処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnClose_PreRender(object sender, System.EventArgs e)
		{
			// The button is handled entirely in the browser.
			btnClose.Attributes.Add("onClick", "javascript:window.close();");
		}

        /// <summary>
        /// メインテーブルレンダリング
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void tblMain_PreRender(object sender, System.EventArgs e)
		{
			tblMain.Attributes.Add("borderColorDark", "#999999");
			tblMain.Attributes.Add("borderColorLight", "#FFFFFF");
			tblMain.Attributes.Add("frame", "below");  
			tblMain.Attributes.Add("border", "0");
		}

        /// <summary>
        /// 戻るボタンレンダリング
        /// JavaSctriptで処理（クライアントで処理をする場合はScriptをブラウザーに送信しクライアントが実行する）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnBack_PreRender(object sender, System.EventArgs e)
		{
			Url myUrl = new Url(Request);
			string thisPath = "EmployeeInfoForm.aspx";
			string thisEmpID = myUrl.Query.EmployeeID;
			// The return false after PageShow keeps the button from submitting the form; the
			// organization argument is passed empty.
			btnBack.Attributes.Add("onClick", "javascript:PageShow( \"" + thisPath + "\", \"" + JsString(thisEmpID) + "\", \"\", \"" + JsString(myUrl.Query.MainFrameUrl) + "\" );return false;");
		}

        /// <summary>
        /// JavaScript 文字列リテラル用のエスケープ
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		private static string JsString(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == '-')
					sb.Append(c);
				else
					sb.AppendFormat("\\u{0:x4}", (int)c);
			}
			return sb.ToString();
		}
        #endregion

        #region var
        /// <summary>
        /// Filled by btnEdit_Click after a successful save and returned by WriteClientScript;
        /// otherwise it stays null.
        /// </summary>
        protected String strClientScript = null;
		/// <summary>
		/// Holds the validator functions built by GetVdScripte and is returned by ValidateScriptes.
		/// </summary>
		public String strClientValidateScriptes = "";
		#endregion
	}
}
