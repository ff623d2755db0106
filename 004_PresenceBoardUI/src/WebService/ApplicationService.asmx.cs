/*
 * Exposes one web method that clears the application list through the controller.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Services;

namespace PresenceBoard.UI.WebService
{
    /// <summary> アプリケーション管理用Webサービス
    /// </summary>
    public class ApplicationService : System.Web.Services.WebService
    {
    private System.ComponentModel.IContainer components = null;
                
        public ApplicationService()
        {
            //CODEGEN: この呼び出しは、ASP.NET Webサービスデザイナで必須です。
            InitializeComponent();
        }

        #region Component Designer 生成コード
        
        //Webサービスデザイナで必須です。
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Nothing in this class assigns components, so only the base disposal runs.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);           
        }
        
        #endregion

        /// <summary>
        /// Returns nothing, so a caller gets no result from the clear.
        /// </summary>
        [WebMethod]
        public void ApplicationListClear()
        {
            // Each call creates its own controller instance and calls ListClear on it.
            PresenceBoard.Controller.ApplicationList		cont	= new PresenceBoard.Controller.ApplicationList();
            cont.ListClear();
        }
    }
}
