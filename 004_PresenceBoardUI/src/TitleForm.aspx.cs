/*
 * Edits the list of job titles held in a controller table. The grid shows the rows, the textboxes
 * show and edit the selected row, and the up/down commands swap display order. Edits, adds,
 * deletes and reorders change only the DataView's table. The DB write button renumbers TitleOrder
 * from 1 and calls cont.Update, while the DB cancel button reloads the table instead. Page_Load
 * checks page access, attaches the table to dvTitles on every request, and on first display binds
 * the grid and selects the first row. Handlers find the row behind a grid item through
 * DataSetIndex, so the grid and dvTitles must stay in the same order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PresenceBoard.Controller;

namespace PresenceBoard.UI
{
	/// <summary>
	/// TitleForm の概要の説明です。
	/// </summary>
	public class TitleForm : System.Web.UI.Page
	{
		#region フィールド定義
		protected System.Web.UI.WebControls.DataGrid dgTitles;
		protected PresenceBoard.Controller.TitleList		cont;
		protected System.Web.UI.WebControls.TextBox		txtTitleName;
		protected System.Web.UI.WebControls.TextBox		txtTitleNameKANA;
		protected System.Web.UI.WebControls.TextBox		txtTitleNameENG;
		protected System.Web.UI.WebControls.TextBox		txtTitleShortName;
		protected System.Web.UI.WebControls.TextBox		txtTitleShortNameKANA;
		protected System.Web.UI.WebControls.TextBox		txtTitleShortNameENG;
		protected System.Web.UI.WebControls.Button		btnUpdateDB;
		protected System.Web.UI.WebControls.Button		btnCancelDB;
		protected System.Web.UI.WebControls.Button		btnNew;
		protected System.Web.UI.WebControls.Button		btnCancel;
		protected System.Web.UI.WebControls.Button		btnUpdate;
		protected System.Web.UI.WebControls.Label		lblMessage;
		protected System.Data.DataView dvTitles;
		/// <summary>
		/// Stays null unless the last DB write left no titles. In that case it holds a redirect
		/// script, which WriteClientScript returns.
		/// </summary>
		private string strClientScript = null;
		#endregion

		#region コンストラクタ
		public TitleForm()
		{
			cont = new TitleList();
			dvTitles = new DataView();
		}
		#endregion

		#region オーバーライド:OnInitメソッド
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Webフォームデザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgTitles.ItemCommand += new  System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTitles_ItemCommand);
			this.dgTitles.PreRender += new System.EventHandler(this.dgTitles_PreRender);
			this.dgTitles.DeleteCommand += new  System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTitles_DeleteCommand);
			this.dgTitles.SelectedIndexChanged += new System.EventHandler(this.dgTitles_SelectedIndexChanged);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnUpdateDB.PreRender += new System.EventHandler(this.btnUpdateDB_PreRender);
			this.btnUpdateDB.Click += new System.EventHandler(this.btnUpdateDB_Click);
			this.btnCancelDB.Click += new System.EventHandler(this.btnCancelDB_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region ページロードイベントハンドラ
		/// <summary>
		/// ページロードイベントハンドラ
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 評価するアカウントを設定してインスタンスを作成
			Authority auth = new Authority(Page.User.Identity.Name);

			// 自分のページ権限がなかった時
			if(!auth.CheckPageAuth("TitleForm.aspx"))
			{
				// Throws instead of redirecting, so a user without rights to TitleForm.aspx gets
				// an error page.
				throw(new Exception("現在のログインユーザーでは、ページは見れません。"));
			}


			lblMessage.Text = "";
		
			// Only a first request flagged as a reload asks for a new table; every postback and
			// every other request uses GetTable.
			if(cont.RequestParams.IsReload && !IsPostBack)
			{
				dvTitles.Table = cont.GetNewTable("Titles");
			}
			else
			{
				dvTitles.Table = cont.GetTable("Titles");
			}
			// The sort is applied on every request, so the DataSetIndex lookups in the handlers
			// see the same order as the bound grid.
			dvTitles.Sort = cont.SortKey;

			if (!IsPostBack)
			{
				BindGrid();

				if (dgTitles.Items.Count > 0)
				{
					dgTitles.SelectedIndex = 0;
					// 選択したタイトル情報を詳細表示する
					ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
				}
			}
		}
		#endregion

		#region データをバインドするメソッド
		private void BindGrid() 
		{
			dgTitles.DataSource = dvTitles;
			dgTitles.DataBind();
		}
		#endregion

		#region 行のIndexの入れ替えメソッド
		private void SwapOrder(DataRowView drv1, DataRowView drv2)
		{
			// 表示順番の交換処理
			int temp = (int)drv1["TitleOrder"];
			drv1["TitleOrder"] = drv2["TitleOrder"];
			drv2["TitleOrder"] = temp;
		}
		#endregion

		#region 削除ボタンイベントハンドラ
		/// <summary>
		/// 削除ボタンイベントハンドラ
		/// </summary>
		private void dgTitles_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// 行削除

			if (e.Item.DataSetIndex < dvTitles.Count)
			{
				// A row with an empty TitleID is deleted without asking cont.IsEmployeeExist. Any
				// other row is deleted only when that check returns false; otherwise a message is
				// shown and the row stays.
				string id = dvTitles[e.Item.DataSetIndex].Row["TitleID"].ToString();
				if (id == "" || !cont.IsEmployeeExist(id))
				{
					dvTitles.Delete(e.Item.DataSetIndex);
				}
				else
				{
					lblMessage.Text = "削除しようとしたタイトルに社員が存在します。";
				}
			}
			BindGrid();
			
			// After a delete, the selection keeps the same position if a row is still there, or
			// else moves to the previous one. Example: with 3 rows, deleting index 2 leaves 2
			// rows, so index 2 is out of range and index 1 is selected.
			if (e.Item.ItemIndex < dvTitles.Count)
			{
				// 以前の行位置を保持
				dgTitles.SelectedIndex = e.Item.ItemIndex;
			}
			else if (dvTitles.Count > 0)
			{
				// 一つ前行を保持
				dgTitles.SelectedIndex = e.Item.ItemIndex -1 ;
			}
			else
			{
				// No rows are left, so nothing is selected and the textboxes keep their last
				// values.
				dgTitles.SelectedIndex = -1;
			}

			if (dgTitles.SelectedIndex >= 0)
			{
				// 選択したタイトル情報を詳細表示する
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
			}
		}
		#endregion

		#region 上下ボタンイベントハンドラ
		/// <summary>
		/// 上下ボタンイベントハンドラ
		/// </summary>
		private void dgTitles_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// UP does nothing on the first row and DOWN does nothing on the last row, so the swap
			// never reaches outside the view.
			if (e.CommandName == "UP" && e.Item.DataSetIndex > 0)
			{
				// Only the two TitleOrder values change. The selection moves one position in the
				// direction of the command, and the textboxes are refreshed before the grid is
				// rebound.
				SwapOrder(dvTitles[e.Item.DataSetIndex], dvTitles[e.Item.DataSetIndex - 1]);
				dgTitles.SelectedIndex = e.Item.ItemIndex - 1;
				// 選択したタイトル情報を詳細表示する
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
				BindGrid();
				
			}
			else if (e.CommandName == "DOWN" && e.Item.DataSetIndex < dvTitles.Count - 1)
			{
				SwapOrder(dvTitles[e.Item.DataSetIndex], dvTitles[e.Item.DataSetIndex + 1]);
				dgTitles.SelectedIndex = e.Item.ItemIndex + 1;
				// 選択したタイトル情報を詳細表示する
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
				BindGrid();
			}
		}
		#endregion

		#region 更新ボタンイベントハンドラ
		/// <summary>
		/// 更新ボタンイベントハンドラ
		/// </summary>
		private void  btnUpdate_Click(object sender, System.EventArgs e)
		{
			// With no rows there is nothing to update.
			if(dvTitles.Count <=0)
			{
				return;
			}
			
			//入力チェック
			if(!IsValidate())
			{
				// IsValidate returns true on error, so the row is written only when the inputs
				// pass; otherwise its message stays in lblMessage.
				if (dgTitles.SelectedIndex >= 0)
				{
					UpdateRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
					BindGrid();
				}
			}
			
		}
		#endregion

		#region データグリッド選択の変更イベントハンドラ
		/// <summary>
		/// データグリッド選択の変更イベントハンドラ
		/// </summary>
		private void dgTitles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgTitles.SelectedIndex >= 0)
			{
				// 選択したタイトル情報を詳細表示する
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
			}
		}
		#endregion

		#region DBに書き込むボタンイベントハンドラ
		/// <summary>
		/// DBに書き込むボタンイベントハンドラ
		/// </summary>
		private void btnUpdateDB_Click(object sender, System.EventArgs e)
		{

			// アプリケーション内からURLクエリを取得
			Url url = new Url("Default.aspx");
			url.Query = cont.RequestParams;

			// Renumbering from 1 in the current view order, before Update, writes the displayed
			// order to the database and closes gaps left by deletes. Example: orders 2, 5 and 7
			// become 1, 2 and 3.
			int i = 1;
			// DBへ行の順番更新後行うこと
			foreach (DataRowView drv in dvTitles)
			{
				drv["TitleOrder"] = i++;
			}
			cont.Update();

			// アプリケーションの検索用にインスタンスを作る
			ApplicationList contApp = new ApplicationList();
			// データベースのタイトルデータがすべて削除されていたら、Defaultページに
			// リダイレクトするクライアントスクリプトを書いて表示
			if(!contApp.IsExistTitle())
			{
				// The redirect uses the current request parameters with the path Default.aspx, and
				// it replaces the top window's location.
				strClientScript = "top.document.location.replace('" + url.GetUrlString() + "');";
			}
			// Reloaded after Update so the grid shows what the database now holds. The selection
			// is not reset here.
			dvTitles.Table = cont.GetNewTable("Titles");
			dvTitles.Sort = cont.SortKey;
			BindGrid();
		}
		#endregion

		#region DBに戻すボタンイベントハンドラ
		/// <summary>
		/// DBに戻すボタンイベントハンドラ
		/// </summary>
		private void btnCancelDB_Click(object sender, System.EventArgs e)
		{
			dvTitles.Table = cont.GetNewTable("Titles");
			dvTitles.Sort = cont.SortKey;

			BindGrid();
			if (dvTitles.Count > 0)
			{
				dgTitles.SelectedIndex = 0;
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
			}
			else
			{
				dgTitles.SelectedIndex = -1;
			}
			
		}
		#endregion

		#region 入力チェック
		/// <summary>
		/// 入力チェックをします。エラーがあれば true を返します。
		/// </summary>
		private bool IsValidate()
		{
			// 入力チェック
			if (IsBlank(txtTitleName, "タイトル名(漢字)")) return true;
			// Checks run in order and stop at the first failure, so lblMessage shows only one
			// message. The two name fields are required, and none of the six fields may contain <
			// or >.
			if (IsMatch(txtTitleName, @"[\<\>]", "タイトル名(漢字)に < > は登録できません。")) return true;
			if (IsBlank(txtTitleNameKANA, "タイトル名(カナ)")) return true;
			if (IsMatch(txtTitleNameKANA, @"[\<\>]", "タイトル名(カナ)に < > は登録できません。")) return true;

			if (IsMatch(txtTitleNameENG, @"[\<\>]", "タイトル名(英語)に < > は登録できません。")) return true;

			if (IsMatch(txtTitleShortName, @"[\<\>]", "タイトル省略名(漢字)に < > は登録できません。")) return true;
			if (IsMatch(txtTitleShortNameKANA, @"[\<\>]", "タイトル省略名(カナ)に < > は登録できません。")) return true;

			if (IsMatch(txtTitleShortNameENG, @"[\<\>]", "タイトル名省略名(英語)に < > は登録できません。")) return true;

			return false;
		}
		#endregion

		#region パターンマッチチェック
		/// <summary>
		/// パターンマッチチェック
		/// </summary>
		private	bool IsMatch(TextBox sender, string pattern, string message)
		{
			if (System.Text.RegularExpressions.Regex.IsMatch(sender.Text, pattern))
			{
				lblMessage.Text = message;
				return true;
			}
			return false;
		}
		#endregion

		#region 空白チェック
		/// <summary>
		/// 空白チェック
		/// </summary>
		private	bool IsBlank(TextBox sender, string title)
		{
			// Only an empty string counts as blank; text made of spaces passes.
			if (sender.Text.Length == 0)
			{
				lblMessage.Text = title + "は、必須入力です。";
				return true;
			}
			return false;
		}
		#endregion

		#region ShowRowDataメソッド
		/// <summary>
		/// ShowRowDataメソッド
		/// </summary>
		private void ShowRowData(DataRowView row)
		{
			txtTitleName.Text = row["TitleName"].ToString();
			txtTitleNameKANA.Text = row["TitleNameKANA"].ToString();
			txtTitleNameENG.Text = row["TitleNameE"].ToString();
			
			txtTitleShortName.Text = row["TitleShortName"].ToString();
			txtTitleShortNameKANA.Text = row["TitleShortNameKANA"].ToString();
			txtTitleShortNameENG.Text = row["TitleShortNameE"].ToString();
		}
		#endregion

		#region 行データを更新するメソッド
		private void UpdateRowData(DataRowView	row)
		{
			row["TitleName"] = txtTitleName.Text;
			row["TitleNameKANA"] = txtTitleNameKANA.Text;
			row["TitleNameE"] = txtTitleNameENG.Text;
			
			row["TitleShortName"] = txtTitleShortName.Text;
			row["TitleShortNameKANA"] = txtTitleShortNameKANA.Text;
			row["TitleShortNameE"] = txtTitleShortNameENG.Text;
		}
		#endregion

		#region 新規作成メソッド
		private DataRowView AddNewRow()
		{
			// The new order is one more than the last row's TitleOrder in view order, so 5 gives
			// 6. With no rows the base is 1, so the first row gets 2.
			int order = (dvTitles.Count > 0) ? (int)dvTitles[dvTitles.Count - 1]["TitleOrder"] : 1;
			DataRowView row = dvTitles.AddNew();
		 
			row["TitleOrder"] = order + 1 ;
			UpdateRowData( row );
			// EndEdit commits the new row, filled from the textboxes, into the table.
			row.EndEdit();
			
			dgTitles.SelectedIndex = dvTitles.Count - 1;
					
			return row;
		}
		#endregion
		
		#region キャンセルボタンイベントハンドラ
		/// <summary>
		/// キャンセルボタンイベントハンドラ
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Throws away textbox edits by reloading them from the selected row.
			if (dgTitles.SelectedIndex >= 0)
			{
				// 選択したタイトル情報を詳細表示する
				ShowRowData(dvTitles[dgTitles.SelectedItem.DataSetIndex]);
			}
		}
		#endregion

		#region 新規ボタンイベントハンドラ
		/// <summary>
		/// 新規ボタンイベントハンドラ
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			//入力チェック
			if(IsValidate())
			{
				//エラーの場合
				return;
			}
			
			AddNewRow();
			BindGrid();
		}
		#endregion

		#region グリッドPreRenderイベントハンドラ
		/// <summary>
		/// グリッドPreRenderイベントハンドラ
		/// </summary>
		private void dgTitles_PreRender(object sender, System.EventArgs e)
		{
			// TABLE-LAYOUT:FIXED スタイルを追加し固定長表示とする
			dgTitles.Attributes.Add("style" , "TABLE-LAYOUT:fixed");
			dgTitles.Attributes.Add("borderColorDark" , "#999999");
			dgTitles.Attributes.Add("borderColorLight" , "#FFFFFF");
			dgTitles.Attributes.Add("frame" , "below");
			dgTitles.Attributes.Add("border" , "1");
			
			// Clicking anywhere on a row posts back as the first control in its first cell would,
			// with the row's ItemIndex as the argument. Cell 0 must therefore hold at least one
			// control.
			foreach(DataGridItem dgi in dgTitles.Items)
			{
				//行をクリックしたら、クリックされた行のIndexを postback
				dgi.Attributes.Add("onClick" , Page.GetPostBackEventReference(dgi.Cells[0].Controls[0] , dgi.ItemIndex.ToString()) );

				// カーソルを変更
				dgi.Attributes.Add("style" , "cursor:hand;overflow:hidden;");
		
			}
		}
		#endregion

		#region クライアントスクリプトを返すメソッド定義
		public string WriteClientScript()
		{
			// Null unless btnUpdateDB_Click found no titles left.
			return strClientScript;
		}
		#endregion
		
		#region DBに書き込むボタンのPreRenderイベントハンドラ
		/// <summary>
		/// DBに書き込むボタンのPreRenderイベントハンドラ
		/// </summary>
		private void btnUpdateDB_PreRender(object sender, System.EventArgs e)
		{
			//DBに書き込む前に確認
			btnUpdateDB.Attributes.Add("onClick" , "javascript:return DBUpdateMsg();");
		}
		#endregion

	}
}
