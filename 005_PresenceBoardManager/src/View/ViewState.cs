namespace PresenceBoardManager.View
{
    /// <summary>
    /// 表示状態の定義
    /// </summary>
    public enum ViewState
    {
        /// <summary>ログ状態</summary>
        LOG,
        /// <summary>Balk勤務表読込状態</summary>
        BALKLOAD,
        /// <summary>PresenceDB BackUp</summary>
        BACKUP,
    }
}
