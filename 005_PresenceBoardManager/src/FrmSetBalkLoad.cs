/*
 * Runs a bulk import of presence-board data from an XML file. The form builds a BalkLoadData
 * object and listens to its state changes to append progress lines to the message box. On Run it
 * reads the selected file into a DataSet and checks titles, organizations, employees and admins
 * with BalkLoadDataValidator. It writes to the database only if every check passes; otherwise it
 * writes the collected errors to a log file. After each run it builds a fresh BalkLoadData.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;

namespace PresenceBoardManager
{
	/// <summary>
	/// バルクデータインポート画面です。
	/// </summary>
	public class FrmSetBalkLoad : System.Windows.Forms.Form
	{
		//初期表示用定数
		private const string CMB_PB_STANDARD_XML = "PresenceBoard標準XML";
		/// <summary>
		/// The display strings double as keys: GetCurrentXmlType compares the selected combo item
		/// against these constants, so changing a label changes the matching.
		/// </summary>
		private const string CMB_EXCEL2002_XML = "Excel2002から作成したXML";

		private System.Windows.Forms.CheckBox chkUseAD;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtXmlPath;
		private System.Windows.Forms.TextBox txtOrgSepalater;
		private System.Windows.Forms.MonthCalendar mcEffectiveDate;
		private System.Windows.Forms.OpenFileDialog ofdXml;
		private System.Windows.Forms.Button btnOpenXml;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbXmlType;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Replaced by InitApp on form load and after every run, so each import starts with a new
		/// instance and a fresh StateChange subscription.
		/// </summary>
		private BalkLoadData app;

		public FrmSetBalkLoad()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtXmlPath = new System.Windows.Forms.TextBox();
			this.chkUseAD = new System.Windows.Forms.CheckBox();
			this.txtOrgSepalater = new System.Windows.Forms.TextBox();
			this.btnRun = new System.Windows.Forms.Button();
			this.mcEffectiveDate = new System.Windows.Forms.MonthCalendar();
			this.label1 = new System.Windows.Forms.Label();
			this.ofdXml = new System.Windows.Forms.OpenFileDialog();
			this.btnOpenXml = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbXmlType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtXmlPath
			// 
			this.txtXmlPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtXmlPath.Location = new System.Drawing.Point(8, 56);
			this.txtXmlPath.Name = "txtXmlPath";
			this.txtXmlPath.Size = new System.Drawing.Size(426, 19);
			this.txtXmlPath.TabIndex = 0;
			this.txtXmlPath.Text = "G:\\PresenceBoard関連\\Balk\\Balkフォーマット.xml";
			// 
			// chkUseAD
			// 
			this.chkUseAD.Location = new System.Drawing.Point(184, 81);
			this.chkUseAD.Name = "chkUseAD";
			this.chkUseAD.Size = new System.Drawing.Size(216, 24);
			this.chkUseAD.TabIndex = 13;
			this.chkUseAD.Text = "社員情報をADから取得する。";
			this.chkUseAD.CheckedChanged += new System.EventHandler(this.chkUseAD_CheckedChanged);
			// 
			// txtOrgSepalater
			// 
			this.txtOrgSepalater.Location = new System.Drawing.Point(280, 113);
			this.txtOrgSepalater.MaxLength = 1;
			this.txtOrgSepalater.Name = "txtOrgSepalater";
			this.txtOrgSepalater.Size = new System.Drawing.Size(24, 19);
			this.txtOrgSepalater.TabIndex = 12;
			this.txtOrgSepalater.Text = "/";
			// 
			// btnRun
			// 
			this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRun.Location = new System.Drawing.Point(392, 81);
			this.btnRun.Name = "btnRun";
			this.btnRun.TabIndex = 10;
			this.btnRun.Text = "実行(&R)";
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// mcEffectiveDate
			// 
			this.mcEffectiveDate.Location = new System.Drawing.Point(8, 81);
			this.mcEffectiveDate.MaxSelectionCount = 1;
			this.mcEffectiveDate.Name = "mcEffectiveDate";
			this.mcEffectiveDate.ShowTodayCircle = false;
			this.mcEffectiveDate.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(184, 113);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 14;
			this.label1.Text = "組織名セパレータ";
			// 
			// btnOpenXml
			// 
			this.btnOpenXml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpenXml.Location = new System.Drawing.Point(440, 56);
			this.btnOpenXml.Name = "btnOpenXml";
			this.btnOpenXml.Size = new System.Drawing.Size(24, 16);
			this.btnOpenXml.TabIndex = 15;
			this.btnOpenXml.Text = "...";
			this.btnOpenXml.Click += new System.EventHandler(this.btnOpenXml_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(192, 144);
			this.label2.Name = "label2";
			this.label2.TabIndex = 17;
			this.label2.Text = "label2";
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessage.Location = new System.Drawing.Point(188, 137);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(278, 88);
			this.txtMessage.TabIndex = 18;
			this.txtMessage.Text = "";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(392, 105);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "閉じる(&C)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(408, 16);
			this.label3.TabIndex = 19;
			this.label3.Text = "XMLファイルの指定（作成したバルクデータ（XML形式）を指定してください。）";
			// 
			// cmbXmlType
			// 
			this.cmbXmlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbXmlType.Location = new System.Drawing.Point(120, 8);
			this.cmbXmlType.Name = "cmbXmlType";
			this.cmbXmlType.Size = new System.Drawing.Size(184, 20);
			this.cmbXmlType.TabIndex = 20;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 21;
			this.label4.Text = "XMLファイルの種類";
			// 
			// FrmSetBalkLoad
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(474, 235);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label4,
																		  this.cmbXmlType,
																		  this.label3,
																		  this.txtMessage,
																		  this.btnOpenXml,
																		  this.txtOrgSepalater,
																		  this.label1,
																		  this.btnRun,
																		  this.mcEffectiveDate,
																		  this.txtXmlPath,
																		  this.btnClose,
																		  this.chkUseAD});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSetBalkLoad";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バルクデータインポート画面";
			this.Load += new System.EventHandler(this.FrmSetBalkLoad_Load);
			this.ResumeLayout(false);

		}
#endregion

		/// <summary>
		///  初期処理呼出処理
		/// </summary>
		private void InitApp()
		{
			// The chkUseAD setting is copied before Init so that initialization sees the current
			// checkbox state.
			app = new BalkLoadData();
			app.StateChange += new EventHandler(App_StateChange);
			app.UseAD = chkUseAD.Checked;
			app.Init();
		}
		/// <summary>
		/// 実行ボタンのイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRun_Click(object sender, System.EventArgs e)
		{
			//ボタンを使用不可にする。
			this.btnRun.Enabled = false;
			// The import runs on the UI thread, so these controls stay disabled until the end of
			// the handler and are re-enabled after InitApp.
			this.btnClose.Enabled = false;
			this.btnOpenXml.Enabled = false;
			this.mcEffectiveDate.Enabled = false;
			this.chkUseAD.Enabled = false;
			this.txtOrgSepalater.Enabled = false;
			try
			{
				app.Init();
				this.txtMessage.Text = "";
				// The combo choice selects how the file is parsed into the DataSet that the
				// validator and the later insert work on.
				DataSet dsXmlAnd2002 = app.ReadXml(this.txtXmlPath.Text,GetCurrentXmlType());
				string errorMessage = "";
				// Each Validate call sets ErrorMessage, so it is read and appended right after
				// every call to gather all errors into one log.
				BalkLoadDataValidator dataValidator = new BalkLoadDataValidator(dsXmlAnd2002,chkUseAD.Checked);

				//役職系のチェック
				bool bTitleResult;
				app.CurrentState = BalkLoadData.State.CHK_TITLES;
				bTitleResult = dataValidator.TitlesValidate();
				errorMessage += dataValidator.ErrorMessage;

				//組織系のチェック
				bool bOrgResult;
				app.CurrentState = BalkLoadData.State.CHK_ORGS;
				bOrgResult = dataValidator.OrganizaitonsValidate();
				errorMessage += dataValidator.ErrorMessage;

				//AD情報の読み込み
				if (bOrgResult || (!chkUseAD.Checked))
					app.LoadADInfo(this.txtOrgSepalater.Text);

				//以下二つのチェックは、XMLのOrganizationName(Excel2002から作成した場合は事業所名)が使われるため、組織情報が正しくない場合は、実施しない
				bool bEmpResult=false;
				// These stay false when their checks are skipped, which makes the final condition
				// fail. With AD in use and bad organizations, the import stops without running the
				// employee and admin checks.
				bool bAdminResult=false;
				if (bOrgResult || (!chkUseAD.Checked))
				{
					//社員系のチェック
					app.CurrentState = BalkLoadData.State.CHK_EMPLOYEES; 
					bEmpResult = dataValidator.EmployeesValidate();
					errorMessage += dataValidator.ErrorMessage;

					//アドミン系のチェック
					app.CurrentState = BalkLoadData.State.CHK_ADMINS;
					bAdminResult = dataValidator.AdminsValidate();
					errorMessage += dataValidator.ErrorMessage;
				}
				//どれかNGなら、エラーメッセージを表示して、処理を中止する。
				if (bTitleResult && bOrgResult && bAdminResult && bEmpResult)
				{
					// MaxSelectionCount is 1, so SelectionStart is the single date the user
					// picked, passed as the effective date.
					app.BalkInsert(this.mcEffectiveDate.SelectionStart);
					this.txtMessage.Text += "処理が完了しました。";
					MessageBox.Show("処理が完了しました。");
				}else{
					// The log is written next to the executable and is overwritten on each failed
					// run.
					string logFile = "BalkLoadErrorLog.txt";
					string path = System.Windows.Forms.Application.StartupPath;
					path += @"\" + logFile;
					this.Logger(path,errorMessage);
					string msg;
					msg = "不適切なデータを発見したため、処理を中断しました。";
					msg += "詳しくは、ログファイル（" + path + ")を参照してください。";
					MessageBox.Show(msg);
				}

			}catch(Exception ex){

				//エラー発生時に情報が足りないので、詳しく表示するようにしておく。
				
				string msg;
				msg = "エラーが発生しました。\r\n";
				// Row details are added only when the failure happens in one of the four UPDATE
				// states, since CurrentUpdatingRow is read only then.
				if (app.CurrentState == BalkLoadData.State.UPDATE_ADMIN || 
					app.CurrentState == BalkLoadData.State.UPDATE_EMPLOYEE || 
					app.CurrentState == BalkLoadData.State.UPDATE_ORGANIZATION || 
					app.CurrentState == BalkLoadData.State.UPDATE_TITLE) 
				{
					msg += "更新中のレコード：" + app.CurrentUpdatingRow.RowError + "\r\n";
				}
				msg += "詳細情報：" + ex.Message;
				
				//エラーを表示する。
				MessageBox.Show(msg);
			}
			// This runs after both success and failure, so the next Run does not reuse the state
			// left by this one.
			InitApp();//念のため、毎回初期化しておく

			//ボタンを使用可能に戻す
			this.btnRun.Enabled = true;
			this.btnClose.Enabled = true;
			this.btnOpenXml.Enabled = true;
			this.mcEffectiveDate.Enabled = true;
			this.chkUseAD.Enabled = true;
			this.txtOrgSepalater.Enabled = true;
		}

		private void Logger(string filepath,string message)
		{
			// The second argument is false, so an existing file is overwritten rather than
			// appended to.
			StreamWriter sw = new StreamWriter(filepath,false);
			sw.Write(message);
			sw.Close();
		}

		private BalkLoadData.XmlType GetCurrentXmlType()
		{
			// Used when the selected item matches neither constant, for example when nothing is
			// selected.
			BalkLoadData.XmlType ret = BalkLoadData.XmlType.XML_PBSTANDARD_TYPE;
			switch ((string)cmbXmlType.SelectedItem)
			{
				case CMB_PB_STANDARD_XML:
					ret = BalkLoadData.XmlType.XML_PBSTANDARD_TYPE;
					break;
				case CMB_EXCEL2002_XML:
					ret = BalkLoadData.XmlType.XML_EXCEL2002_TYPE;
					break;
				
			}
			return ret;
		}

		private void chkUseAD_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the live BalkLoadData in step with the checkbox between runs.
			app.UseAD = this.chkUseAD.Checked;
		}

		private void btnOpenXml_Click(object sender, System.EventArgs e)
		{
			// Filter index 1 is the XML entry, so XML files are shown first.
			this.ofdXml.FilterIndex = 0;
			this.ofdXml.Filter = "XML File(*.XML)|*.XML|All files (*.*)|*.*";
			if(this.ofdXml.ShowDialog() == DialogResult.OK)
			{
				this.txtXmlPath.Text = this.ofdXml.FileName;
			}	
		}

		private void FrmSetBalkLoad_Load(object sender, System.EventArgs e)
		{
			InitApp();
			// XmlDefPath is read from the application config. If it is missing or empty, the
			// executable's folder is used instead.
			string defXmlPath = ConfigurationSettings.AppSettings["XmlDefPath"];
			if (defXmlPath == null || defXmlPath.Length == 0)
			{
				this.txtXmlPath.Text = Application.StartupPath;
			}else{
				this.txtXmlPath.Text = defXmlPath;
			}
			this.cmbXmlType.Items.Add(CMB_PB_STANDARD_XML);
			this.cmbXmlType.Items.Add(CMB_EXCEL2002_XML);
			// Index 0 is the standard-format entry, added first just above.
			this.cmbXmlType.SelectedIndex = 0;
		}
		//状態が変化したら、改行しながらメッセージを付加する
		private void App_StateChange(object sender, EventArgs e)
		{
			// GetStateMessage returns null for states it does not list and an empty string for
			// READY_INIT and RENAME_TABLE; neither adds a line. Refresh repaints the form during
			// the long run on the UI thread.
			if (GetStateMessage() != null  && GetStateMessage().Length > 0)
			{
				this.txtMessage.Text += GetStateMessage() +"\r\n";
			}
			this.Refresh();
		}

		private string GetStateMessage()
		{
			string ret = null;
			switch (this.app.CurrentState)
			{
				case BalkLoadData.State.CREATE_TABLE:
					ret = "バルクアップロード用テーブルを作成しています。";
					break;
			
				case BalkLoadData.State.LOAD_AD_DATA:
					ret = "Active Directoryの情報を取得しています。";
					break;

				case BalkLoadData.State.LOAD_XML_TO_DATASET:
					ret = "XMLデータをDataSetに展開しています。";
					break;

				case BalkLoadData.State.READ_XML_FILE:
					ret = "XMLファイルからXMLデータをロードしています。";
					break;

				case BalkLoadData.State.READ_XSL_FILE:
					ret = "XSLファイルからXSLデータをロードしています。";
					break;

				case BalkLoadData.State.READY_DATA:
					ret = "XMLデータロード処理を完了しました。";
					break;

				case BalkLoadData.State.READY_INIT:
					ret = "";
					break;

				case BalkLoadData.State.RENAME_TABLE:
					ret = "";
					break;

				case BalkLoadData.State.TRANSLATE_XML:
					ret = "XMLデータをDataSet用に変換しています。";
					break;

				case BalkLoadData.State.UPDATE_ADMIN:
					ret = "アドミン情報テーブルを更新しています。";
					break;

				case BalkLoadData.State.UPDATE_EMPLOYEE:
					ret = "社員情報テーブルを更新しています。";
					break;

				case BalkLoadData.State.UPDATE_ORGANIZATION:
					ret = "組織情報テーブルを更新しています。";
					break;

				case BalkLoadData.State.UPDATE_TITLE:
					ret = "役職テーブルを更新しています。";
					break;
				case BalkLoadData.State.CHK_ADMINS:
					ret = "アドミニデータの妥当性チェックを行っています。";
					break;
				case BalkLoadData.State.CHK_EMPLOYEES:
					ret = "社員データの妥当性チェックを行っています。";
					break;

				case BalkLoadData.State.CHK_ORGS:
					ret = "組織データの妥当性チェックを行っています。";
					break;

				case BalkLoadData.State.CHK_TITLES:
					ret = "タイトル(役職)データの妥当性チェックを行っています。";
					break;

			}
			return ret;
		}



		/// <summary>
		/// btnClose is also the form's CancelButton, so pressing Esc closes the form the same way.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
