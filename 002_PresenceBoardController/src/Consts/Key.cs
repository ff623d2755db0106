namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// セッション・Web.Configで使用するキーを定義するクラス
	/// </summary>
	public class Key
	{
		/// <summary>エラー情報キー</summary>
		public const string LAST_ERROR				= "LastError";
		/// <summary>現在の状況キー</summary>
		public const string CURRENT_STATE			= "CurrentState";
		/// <summary>DB接続文字列キー</summary>
		public const string CONNECTION_STRING		= "ConnectionString";
		/// <summary>Exchangeを使用するキー</summary>
		public const string USE_EXCHANGE			= "UseExchange";
		/// <summary>ExchangeサーバーのFQDNキー</summary>
		public const string EXCHANGE_SERVER			= "ExchangeServer";
		/// <summary>サービスアカウントを使用するキー</summary>
		public const string USE_SERVICE_ACCOUNT		= "UseServiceAccount";
		/// <summary>サービスアカウント・IDキー</summary>
		public const string SERVICE_ACCOUNT_ID		= "ServiceAccountID";
		/// <summary>サービスアカウント・パスワードキー</summary>
		public const string SERVICE_ACCOUNT_PASS	= "ServiceAccountPass";
		/// <summary>サービスアカウント・ドメインキー</summary>
		public const string SERVICE_ACCOUNT_DOMAIN	= "ServiceAccountDomain";
		/// <summary>イントラネットキー</summary>
		public const string INTRANET_URL			= "Intranet";
		/// <summary>インターネットキー</summary>
		public const string INTERNET_URL			= "Internet";
		/// <summary>予定キャッシュ時間キー</summary>
		public const string SCHEDULE_CHACHE_TIME	= "CacheTime";
		/// <summary>システム管理者キー</summary>
		public const string SYSTEM_ADMINISTRATOR	= "SystemAdministrator";
		/// <summary>エラーログパスキー</summary>
		public const string ERR_LOG_PATH			= "ErrLogPath";
	}
}
