/*
 * Three field states whose integer values let callers compare access numerically.
 */
namespace PresenceBoard.Controller
{
	/// <summary>
	/// 編集権限OKを2、参照OK：編集NG：1、全てのアクセスNG：0
	/// </summary>
	public enum FeildStatas
	{
		EditOK = 2,
		ReadOnly = 1,
		ReadNG = 0
	}
}
