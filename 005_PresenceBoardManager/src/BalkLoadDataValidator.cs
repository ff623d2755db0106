/*
 * Checks the Admins, Employees, Organizations and Titles tables of a loaded DataSet before they
 * are loaded, and builds one Japanese error text in a shared message field. Each public table
 * method clears that text, adds a header line, and returns true at once if its table is absent.
 * Otherwise it first repairs data in place: DBNull becomes an empty string and bad numbers are
 * replaced by defaults. It then runs the reporting checks, which cover duplicates, references,
 * length, characters and required fields, and combines their results. Because each table method
 * clears the text, read ErrorMessage after each call, not once at the end.
 */
using System;
using System.Data;

namespace PresenceBoardManager
{
	/// <summary>
	/// ロード用データのバリデーションを確認します。
	/// </summary>
	public class BalkLoadDataValidator
	{
		/// <summary>
		/// Only changes the wording of the missing-reference message in FindIDValidate; no check
		/// passes or fails because of it.
		/// </summary>
		private bool isUseAD;
		/// <summary>
		/// The checks both read this DataSet and write into it (NullValidate, NumberValidate,
		/// GenderValidate), so callers see the repaired values afterwards.
		/// </summary>
		private DataSet dsSchema = null;
		/// <summary>
		/// Every check appends its lines here and none of them clears it; only the four table
		/// methods reset it.
		/// </summary>
		private string strMessage = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
		/// <param name="ds">バリデーションを確認するスキーマのデータセット</param>
        /// <param name="useAD">Active Directory連携を使用するかどうか</param>
		public BalkLoadDataValidator(DataSet ds, bool useAD)
		{
			dsSchema = ds;
		    isUseAD = useAD;
		}

        /// <summary>
        /// バリデーションエラーの結果を返します。
        /// </summary>
		public string ErrorMessage
		{
			get{ return strMessage; }
			set{ strMessage = value; }
		}

        /// <summary>
        /// Adminsテーブルのスキーマバリデーションを確認します。
        /// </summary>
		/// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool AdminsValidate()
		{
			// The header is appended even when nothing fails, so a non-empty message does not mean
			// failure; use the return value.
			this.ErrorMessage = "";
			bool bRet = true;
			string tableName = "Admins";
			strMessage = strMessage + "--------------------- " + tableName + " Table Error ---------------------\r\n";

            // A missing table is not an error: bRet stays true and the message holds only the
            // header.
            if (dsSchema.Tables.Contains(tableName))
            {
                // Runs first so that later checks and the written-back data see empty strings
                // instead of DBNull.
                this.NullValidate(tableName);
                // Not a reporting check: any AdminLevel that is not all digits, such as "abc" or
                // "-1", is silently set to 5.
                this.NumberValidate(tableName, "AdminLevel", 5);
                // Each result is stored in its own variable before the && below, so every check
                // runs and all errors are collected, not just the first.
                bool isEmpVaild = this.FindIDValidate(tableName, "Employees", "EmployeeID");
                bool isLenVaild = this.LengthValidate(tableName);
                bool isCharVaild = this.AbusionCharValidate(tableName);
                bool isRqdVaild  = this.RequiredValidate(tableName, "EmployeeID");
                bRet = (isEmpVaild && isLenVaild && isCharVaild && isRqdVaild);
            }
			return bRet;
		}

        /// <summary>
        /// Employeesテーブルのスキーマバリデーションを確認します。
        /// </summary>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool EmployeesValidate()
		{
			this.ErrorMessage = "";
			bool bRet = true;

			string tableName = "Employees";
			strMessage = strMessage + "--------------------- " + tableName + " Table Error ---------------------\r\n";

            if (dsSchema.Tables.Contains(tableName))
            {
                this.NullValidate(tableName);
                // PersonNbr and AllowPict that are not all digits become 0 without an error.
                this.NumberValidate(tableName, "PersonNbr", 0);
                this.NumberValidate(tableName, "AllowPict", 0);
                bool isKeyVaild = this.DuplicateKeyValidate(tableName, "EmployeeID");
                bool isOrgVaild = this.FindIDValidate(tableName, "Organizations", "OrgID");
                // FindIDValidate skips Employees rows whose TitleName is blank, so only non-blank
                // titles must exist in Titles.
                bool isTlVaild  = this.FindIDValidate(tableName, "Titles", "TitleName");
                bool isLenVaild = this.LengthValidate(tableName);
                // GenderValidate also writes "M" into any blank Gender, so it has to run before
                // the data is used.
                bool isGndVaild = this.GenderValidate();
                bool isCharVaild= this.AbusionCharValidate(tableName);
                bool isRqdVaild = this.RequiredValidate(tableName, "EmployeeID");
                bool isFRqdVaild= this.RequiredValidate(tableName, "FamilyNameKNJ");
                bool isGRqdVaild= this.RequiredValidate(tableName, "GivenNameKNJ");
                bRet = (isKeyVaild && isOrgVaild && isTlVaild && isLenVaild && isGndVaild && isCharVaild 
                    && isRqdVaild && isFRqdVaild && isGRqdVaild);
            }
            return bRet;
        }

        /// <summary>
        /// Organizationsテーブルのスキーマバリデーションを確認します。
        /// </summary>
		/// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool OrganizaitonsValidate()
		{
			this.ErrorMessage = "";
			bool bRet = true;

			string tableName = "Organizations";
			strMessage = strMessage + "--------------------- " + tableName + " Table Error ---------------------\r\n";

            if (dsSchema.Tables.Contains(tableName))
            {
                this.NullValidate(tableName);
                bool isKeyVaild = this.DuplicateKeyValidate(tableName, "OrgID");
                // Self-reference: each OrgParentID must appear as an OrgID in the same table, and
                // blank parents are skipped inside FindIDValidate.
                bool isOrgVaild = this.FindIDValidate(tableName, tableName, "OrgParentID", "OrgID");
                bool isLenVaild = this.LengthValidate(tableName);
                bool isCharVaild = this.AbusionCharValidate(tableName);
                bool isRqdVaild = this.RequiredValidate(tableName, "OrgID");
                bool isORqdVaild= this.RequiredValidate(tableName, "OrgName");
                // Needs at least one row whose OrgParentID is blank or "0".
                bool isRootVaild = this.RootValidate();
                // Walks each parent chain to make sure it ends at a blank parent.
                bool isFileVaild = this.FiliationValidate();
                bRet = (isKeyVaild && isOrgVaild && isLenVaild && isCharVaild && isRqdVaild && isORqdVaild && isRootVaild && isFileVaild);
            }
			return bRet;
		}

        /// <summary>
        /// Titlesテーブルのスキーマバリデーションを確認します。
        /// </summary>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool TitlesValidate()
		{
			this.ErrorMessage = "";
			bool bRet = true;
			string tableName = "Titles";
			strMessage = strMessage + "--------------------- " + tableName + " Table Error ---------------------\r\n";

            if (dsSchema.Tables.Contains(tableName))
            {
                this.NullValidate(tableName);
                bool isLenVaild = this.LengthValidate(tableName);
                bool isCharVaild = this.AbusionCharValidate(tableName);
                bool isRqdVaild = this.RequiredValidate(tableName, "TitleName");
                bRet = (isLenVaild && isCharVaild && isRqdVaild);
            }
			return bRet;
		}

        /// <summary>
        /// Organizationsテーブルの親子関係を確認します。
        /// </summary>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool FiliationValidate()
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables["Organizations"];
			// For each row it follows parent links until it reaches an empty parent ID, and
			// reports the row if it never gets there.
			foreach(DataRow r in dt.Rows)
			{
				string strParentid = r["OrgParentID"].ToString();

				//最上位の親に行き着くまで繰り返し。
				for(int cnt = 0; cnt < dt.Rows.Count; cnt++)
				{
					// Single quotes are doubled so the value can sit inside a DataTable.Select
					// filter literal.
					string strExe = "OrgID='" + strParentid.Replace( "'", "''" ) + "'";
					DataRow[] drs = dt.Select(strExe);
					// If no row has this OrgID, strParentid is left unchanged, so a missing parent
					// "X" is looked up again on every pass and is still "X" at the end.
					if(drs.Length > 0)
					{
						strParentid = drs[0]["OrgParentID"].ToString();
					}
					if(strParentid.Length == 0)
					{
						break;
					}
				}
				
				// Example: with A(parent ""), B(parent A) and C(parent B), the walk for C goes B,
				// A, then "" and passes. With C(parent X) and no X, it ends at "X" and "X" is
				// reported.
				if(strParentid != "")
				{
					strMessage += "OrganizationsテーブルのOrgIDとOrgParentIDの親子関係が成り立っていません。";
					strMessage = strMessage + "OrgParentID(" + strParentid + ")の、最上位組織が存在しません。";
					strMessage += "指定したXMLファイルをご確認ください。";
					strMessage += "\r\n";
					bRet = false;
				}
			}

			return bRet;
		}

        /// <summary>
        /// 最上位の組織が指定されているか確認します。
        /// </summary>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool RootValidate()
		{
			// Starts false, and any single qualifying row is enough to turn it true.
			bool bRet = false;
			DataTable dt = dsSchema.Tables["Organizations"];
			foreach(DataRow r in dt.Rows)
			{
				if(r["OrgParentID"].ToString().Length == 0 
					|| r["OrgParentID"].ToString() == "0")
				{
					bRet = true;
				}
			}
	
			if(!bRet)
			{
				strMessage += "OrganizationsテーブルのOrgParentIDには最上位組織を指定する必要があります。";
				strMessage += "指定したXMLファイルをご確認ください。";
				strMessage += "\r\n";
				bRet = false;
			}

			return bRet;
		}



        /// <summary>
        /// 指定したフィールドが必須項目かどうか確認します。
        /// </summary>
		/// <param name="strTableName">対象テーブル名</param>
		/// <param name="strColumnName">対象フィールド名</param>
		/// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool RequiredValidate(string strTableName, string strColumnName)
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables[strTableName];

			foreach(DataRow r in dt.Rows)
			{
				// The column must exist, because the DataRow indexer throws for an unknown name.
				// One line is added per empty row, so three blank rows give three lines.
				if(r[strColumnName].ToString().Length == 0)
				{
					strMessage += strTableName + "テーブルの" + strColumnName + "フィールドは必須項目です。";
					strMessage += "指定したXMLファイルをご確認ください。";
					strMessage += "\r\n";
					bRet = false;
				}
			}

			return bRet;
		}

        /// <summary>
        /// 各フィールドの入力された文字数が定義値を超えていないかを確認します。
        /// </summary>
		/// <param name="strTableName">対象テーブル名</param>
		/// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool LengthValidate(string strTableName)
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables[strTableName];

			foreach(DataRow r in dt.Rows)
			{
				foreach(DataColumn c in dt.Columns)
				{
					// DictField.GetFieldSize supplies the limit per column name. The check
					// compares .NET string Length (UTF-16 chars), so with a limit of 10 an
					// 11-character value is reported.
					if(r[c.ColumnName].ToString().Length > DictField.GetFieldSize(c.ColumnName))
					{
                        strMessage += strTableName + "テーブルの" + c.ColumnName + "フィールドに入力されている";
                        strMessage = strMessage + "'" + r[c.ColumnName].ToString() + "'は、半角";
                        strMessage = strMessage + DictField.GetFieldSize(c.ColumnName) + "文字を超えています。";
						strMessage += "指定したXMLファイルをご確認ください。";
						strMessage += "\r\n";
						bRet = false;
					}
				}
			}

			return bRet;
		}

        /// <summary>
        /// 各フィールドの入力された値に不正な文字が入っていないかを確認します。
        /// </summary>
        /// <param name="strTableName">対象テーブル名</param>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool AbusionCharValidate(string strTableName)
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables[strTableName];

			foreach(DataRow r in dt.Rows)
			{
				foreach(DataColumn c in dt.Columns)
				{
					// ID columns get a stricter set: backslash, <, >, +, ?, #, &, single and
					// double quote, and any whitespace. For example, "A 01" in EmployeeID fails on
					// the space.
					if(c.ColumnName == "EmployeeID" || c.ColumnName == "ManagerID" || c.ColumnName == "OrgID" || c.ColumnName == "OrgParentID")
					{
						if(System.Text.RegularExpressions.Regex.IsMatch( r[c.ColumnName].ToString(), @"[\\\<\>\+\?\#\&\'\""\s]"))
						{
							strMessage += strTableName + "テーブルの" + c.ColumnName + "フィールドに入力されている";
							strMessage = strMessage + "'" + r[c.ColumnName].ToString() + "'は、";
							strMessage += "\"\\\", \"<\", \">\", \"+\", \"?\", \"#\", \"&\", \"'\", \"\"\" 空白 ";
							strMessage += "のいずれかを指定しています。指定したXMLファイルをご確認ください。";
							strMessage += "\r\n";
							bRet = false;
						}
					}
					else
					{
						// All other columns reject only < and >.
						if(System.Text.RegularExpressions.Regex.IsMatch( r[c.ColumnName].ToString(), @"[\<\>]"))
						{
							strMessage += strTableName + "テーブルの" + c.ColumnName + "フィールドに入力されている";
							strMessage = strMessage + "'" + r[c.ColumnName].ToString() + "'は、";
							strMessage += "\"<\", \">\" ";
							strMessage += "のいずれかをを指定しています。指定したXMLファイルをご確認ください。";
							strMessage += "\r\n";
							bRet = false;
						}
					}
				}
			}

			return bRet;
		}


        /// <summary>
        /// 性別の値が不正かどうかを確認します。
        /// </summary>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		private bool GenderValidate()
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables["Employees"];

			foreach(DataRow r in dt.Rows)
			{
				string g = r["Gender"].ToString();
				// A blank Gender is replaced by "M" in the row itself before the check, so blanks
				// never produce an error. g can never be null here because it comes from ToString.
				if(g == "")
				{
					r["Gender"] = "M";
					g = r["Gender"].ToString();
				}
				if( g != null && g != "M" && g != "F" )
				{
					strMessage += "EmployeesテーブルのGenderフィールドに入力されている";
					strMessage = strMessage + "'" + r["Gender"].ToString() + "'は不正な値です。";
					strMessage += "'M'か'F'もしくは空白を指定します。";
					strMessage += "指定したXMLファイルをご確認ください。";
					strMessage += "\r\n";
					bRet = false;
				}
			}

			return bRet;
		}


        /// <summary>
        /// 指定したフィールドが数値型かどうか。
        /// 数値でなくてもエラーとはせず、指定した初期値にセットします。
        /// </summary>
        /// <param name="strTableName">対象テーブル名</param>
        /// <param name="strFieldName">対象フィールド名</param>
        /// <param name="iniValue">初期値</param>
		public void NumberValidate(string strTableName, string strFieldName, int iniValue)
		{
            // If the column is absent, nothing is changed.
            if(!dsSchema.Tables[strTableName].Columns.Contains(strFieldName))
            {
                return;
            }
			DataTable dt = dsSchema.Tables[strTableName];
			foreach(DataRow r in dt.Rows)
			{
				// Anything IsNum rejects, including "", " 3" and "-1", is overwritten with
				// iniValue.
				if(!this.IsNum(r[strFieldName].ToString()))
				{
					r[strFieldName] = iniValue;
				}
			}
		}

        /// <summary>
        /// 引数の値が数値かどうかを返します。
        /// </summary>
        /// <param name="val">チェックする値</param>
        /// <returns>数値なら true。数値でなければ false。</returns>
		public bool IsNum(string val)
		{
			bool bRet = false;
            if (val != null)
            {
                // One or more ASCII digits only. In .NET, $ also matches before a final "\n", so
                // "12\n" counts as numeric.
                bRet = System.Text.RegularExpressions.Regex.IsMatch(val, @"^[0-9]+$");
            }
			return bRet;
		}

        /// <summary>
        /// 指定したテーブルの値が他のテーブルに存在するかを確認します。
        /// </summary>
        /// <param name="strCheckTable">チェックしたい値がフィールドが所属するテーブル</param>
        /// <param name="strFindTable">チェックしたい値がフィールドが存在するのが期待されるテーブル</param>
        /// <param name="strCheckField">チェックしたい値が所属するフィールド名</param>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
        public bool FindIDValidate(string strCheckTable, string strFindTable, string strCheckField)
		{
            // Used when the value and the lookup column share a name, as with EmployeeID, OrgID
            // and TitleName.
            return this.FindIDValidate(strCheckTable, strFindTable, strCheckField, strCheckField);
		}


        /// <summary>
        /// 指定したテーブルの値が他のテーブルに存在するかを確認します。
        /// 引数のフィールド名が異なる場合に使用します。
        /// </summary>
        /// <param name="strCheckTable">チェックしたい値がフィールドが所属するテーブル</param>
        /// <param name="strFindTable">チェックしたい値がフィールドが存在するのが期待されるテーブル</param>
        /// <param name="strCheckField">チェックしたい値が所属するフィールド名</param>
        /// <param name="strKeyField">strCheckFieldに対応するフィールド名</param>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool FindIDValidate(string strCheckTable, string strFindTable, string strCheckField, string strKeyField)
		{
			bool bRet = true;
            // The existence test is made on strKeyField in the check table. If it is absent, the
            // whole check passes without looking at any rows.
            if(!dsSchema.Tables[strCheckTable].Columns.Contains(strKeyField))
            {
                return true;
            }

			DataTable dt = dsSchema.Tables[strCheckTable];
			foreach(DataRow r in dt.Rows)
			{
				// The filter compares strKeyField in the find table with this row's strCheckField
				// value, with quotes doubled.
				string sel = strKeyField + "='" + r[strCheckField].ToString().Replace( "'", "''" ) + "'";
				// A blank ManagerID or TitleName in Employees is allowed and is not looked up.
				if(strCheckTable == "Employees" && strCheckField == "ManagerID" && r[strCheckField].ToString().Length == 0)
				{
					continue;
				}
				if(strCheckTable == "Employees" && strCheckField == "TitleName" && r[strCheckField].ToString().Length == 0)
				{
					continue;
				}

				DataRow[] drs = null;
                // If the find table does not exist, drs stays null. The !Contains test below
                // short-circuits before drs.Length, and every non-skipped row is reported.
                if (dsSchema.Tables.Contains(strFindTable))
                {
                    drs = dsSchema.Tables[strFindTable].Select( sel );
                }

				// A blank value in Organizations (the top-level parent) is skipped, but only after
				// the lookup has already run.
				if(strCheckTable == "Organizations" && r[strCheckField].ToString() == "")
				{
					continue;
				}

				if(!dsSchema.Tables.Contains(strFindTable) || drs.Length == 0)
				{
					strMessage += strCheckTable + "テーブルの" + strCheckField + "フィールドに入力されている";
					strMessage += "'" + r[strCheckField].ToString() + "'は,";
					strMessage += strFindTable + "テーブルの";
					strMessage += strKeyField + "フィールドに存在しません。";
                    // With Active Directory in use, errors that involve Employees also point to
                    // the user's directory settings.
                    if (isUseAD)
                    {
                        if (strCheckTable == "Employees" || strFindTable == "Employees")
                        {
                            strMessage += "Active Directoryのユーザーの詳細設定、または指定したXMLファイルをご確認ください。";
                        }
                        else
                        {
                            strMessage += "指定したXMLファイルをご確認ください。";
                        }
                    }
                    else
                    {
                        strMessage += "指定したXMLファイルをご確認ください。";
                    }

					strMessage += "\r\n";
					bRet = false;
				}
			}

			return bRet;
		}

        /// <summary>
        /// 指定したフィールドの値が重複していないかを調べます。
        /// </summary>
        /// <param name="strTableName">対象テーブル名</param>
        /// <param name="strKeyField">対象フィールド名</param>
        /// <returns>エラーがなければ true。エラーがあれば false。</returns>
		public bool DuplicateKeyValidate(string strTableName, string strKeyField)
		{
			bool bRet = true;
			DataTable dt = dsSchema.Tables[strTableName];

			foreach(DataRow r in dt.Rows)
			{
				// The Select result includes r itself, so a count above 1 means a duplicate. A
				// value that appears three times is reported three times, once per row.
				DataRow[] drs = dt.Select( strKeyField + "='" + r[strKeyField].ToString().Replace( "'", "''" ) + "'" );
				if(drs.Length > 1)
				{
					strMessage += strTableName + "テーブルの" + strKeyField + "フィールドに重複する値";
					strMessage = strMessage + "'" + r[strKeyField].ToString() + "'が、入力されています。\n";
					strMessage += "指定したXMLファイルをご確認ください。";
					strMessage += "\r\n";
					bRet = false;
				}
			}
			return bRet;
		}


        /// <summary>
        /// 指定したテーブルの値にDBNullがあれば空文字に置き換えます。
        /// </summary>
        /// <param name="strTableName">対象テーブル名</param>
		public void NullValidate(string strTableName)
		{
			DataTable dt = dsSchema.Tables[strTableName];
			foreach(DataRow r in dt.Rows)
			{
				foreach(DataColumn c in dt.Columns)
				{
					// Compares the runtime type name with DBNull and writes string.Empty back into
					// the row, changing the DataSet.
					if(r[c].GetType().ToString() == "System.DBNull")
					{
						r[c] = string.Empty;
					}
				}
			}
		}


	} 
}
