/*
 * Maps a field name to its maximum size by pairing strFieldNames with intFieldSize at the same
 * index. The lookup ignores case and returns 0 for a name that is not listed.
 */
using System;

namespace PresenceBoardManager
{
	/// <summary>
	/// Balk Data Form のフィールド名からサイズを取得するクラス
	/// </summary>
	internal class DictField
	{
		static string[] strFieldNames = new string[] {"EmployeeID","ManagerID","Alias",	"PersonNbr",
														 "FamilyNameKNJ","FamilyNameKANA","FamilyNameE",
														 "GivenNameKNJ","GivenNameKANA", "GivenNameE",
														 "BirthNameKNJ","BirthNameKANA", "BirthNameE",
														 "Mail1","Mail2","Gender","AllowPict","PictURL","Telephone1","Telephone2",
														 "Bldg", "Address", "JobDesc", "CostCenter", "CardCode", "Company",
														 "OrgID","OrgParentID","OrgName",	"OrgNameKANA","OrgNameE",
														 "OrgShortName","OrgShortNameKANA","OrgShortNameE","OrgTel","OrgMail",
														 "TitleName","TitleNameKANA","TitleNameE",
														 "TitleShortName","TitleShortNameKANA","TitleShortNameE",
														 "AdminLevel","Telephone1","Telephone2","TitleID","Status","Flag", "EmployeeOrder","OrgOrder","TitleOrder"};

		/// <summary>
		/// Each size belongs to the name at the same position, for example Address at index 21 with
		/// size 8, so both arrays must be edited together.
		/// </summary>
		static int[] intFieldSize = new int[] {15,15,15,9, 40,40,40, 40,40,40, 40,40,40, 255,255,1,1,255,30,30,
								   20, 8, 255, 10,10,30,
								   10, 10, 40,40,40, 40,40,40, 30, 255,
								   50,50,50, 50,50,50,
								   2, 30,30, 38, 1, 1, 9, 9, 9, 9};
		public DictField()
		{

		}


		/// <summary>
		/// フィールドサイズを返す。(バイト数)
		/// </summary>
		public static int GetFieldSize(string strFieldName)
		{
			int intByteSize = 0;
			int arrayCount = 0;

			foreach ( string arrayValue in strFieldNames)
			{
				// The loop does not stop at the first match, so for a name listed twice, such as
				// Telephone1, the last match wins. Both Telephone1 entries are 30. A null argument
				// throws here.
				if ( arrayValue.ToUpper() == strFieldName.ToUpper()) // 大文字小文字関係なし
				{
					intByteSize = intFieldSize[ arrayCount];
				}
				arrayCount++;
			}
			
			return intByteSize;
		}
	}
}
