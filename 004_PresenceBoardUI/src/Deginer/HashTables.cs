namespace PresenceBoard.UI.Deginer
{
	/// <summary>
	/// エディットタイプ =[編集権限無し, 情報提供のみ, 編集OK, 必ず編集可能にするフラグ]
	/// </summary>
	public enum EditType
	{
		/// <summary>
		/// Explicit values fix the numeric mapping, so reordering the members does not change them.
		/// </summary>
		EDIT_NG = 0,
		EDIT_READ = 1,
		EDIT_OK = 2,
		MUST_EDIT = 3
	}
}

namespace PresenceBoard.UI.Decorator
{
	/// <summary>
	/// ddl の種類 = [職位, 組織, 社員]
	/// </summary>
	public enum DdlType
	{
		/// <summary>
		/// Explicit values fix the numeric mapping of each dropdown type.
		/// </summary>
		TITLES = 0,
		ORGANIZATION = 1,
		EMPLOYEE = 2
	}
}
