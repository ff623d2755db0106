namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// FreeBusyシェデュール情報の定数を定義するクラス
	/// </summary>
	public class FreeBusy
	{
		/// <summary>「予定あり」</summary>
		public const string STR_HAS_SCHEDULE		= "予定あり";
		/// <summary>「仮の予定」</summary>
		public const string STR_TENTATIVE_SCHEDULE	= "仮の予定";
		/// <summary>「予定なし」</summary>
		public const string STR_NOT_SCHEDULE		= "予定なし";
		/// <summary>「外出中」</summary>
		public const string STR_BE_OUT_SCHEDULE		= "外出中";
		/// <summary>「その他」</summary>
		public const string STR_HOKA_SCHEDULE	    = "その他";
		/// <summary>Exchange予定の表記</summary>
		public const string STR_EXCHANGE_MARK		= "(M)";
		/// <summary>予定なし</summary>
		public const int INT_NOT_SCHEDULE			= 0;
		/// <summary>仮の予定</summary>
		public const int INT_TENTATIVE_SCHEDULE		= 1;
		/// <summary>予定あり</summary>
		public const int INT_HAS_SCHEDULE			= 2;
		/// <summary>外出中</summary>
		public const int INT_BE_OUT_SCHEDULE		= 3;
	}
}
