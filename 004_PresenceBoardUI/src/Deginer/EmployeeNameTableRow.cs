/*
 * Table row that edits an employee's name in nine text boxes: family, given and birth name, each
 * in kanji, kana and English. The constructor builds a nested table with a header row and, for
 * each script, an input row followed by a validator row. Control IDs are a field prefix plus the
 * script suffix KNJ, KANA or E. The properties find those boxes and validators again by ID through
 * FindControl, Update copies the nine texts into matching DataRow columns, and GetControls hands
 * out each length validator's limit and client function name.
 */
namespace PresenceBoard.UI.Deginer
{
	using System.Data;
	using System.Collections;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Summary description for EmployeeNameTableRow.
	/// </summary>
	public class EmployeeNameTableRow : EmployeeInfoTableRow
	{
		#region プロパティ

		public EmployeeNameTableRow(string title, string familyKNJ, string familyKANA, string familyENG,
									string givenKNJ, string givenKANA, string givenENG,
									string birthKNJ, string birthKANA, string birthENG) : base(title, "", "")
		{
			Table table = new Table();

			// ヘッダ
			table.Rows.Add(CreateRow("", "姓", "名", "旧姓"));

			// 漢字
			table.Rows.Add(CreateRow("漢字：", "KNJ", familyKNJ, givenKNJ, birthKNJ));
			// The one-argument CreateRow adds validators for the boxes created just above. It must
			// get the same suffix so that each ControlToValidate names a box in this table.
			table.Rows.Add(CreateRow("KNJ"));

			// カナ
			table.Rows.Add(CreateRow("カナ：", "KANA", familyKANA, givenKANA, birthKANA));
			table.Rows.Add(CreateRow("KANA"));

			// 英語
			table.Rows.Add(CreateRow("英語：", "E", familyENG, givenENG, birthENG));
			// The suffix "E" ties the English boxes to the FamilyNameE, GivenNameE and BirthNameE
			// columns written in Update.
			table.Rows.Add(CreateRow("E"));

			// Every text box and validator that the properties look up is inside this nested
			// table.
			this.RightCell.Controls.Add(table);
		}

		/// <summary>
		/// 姓(漢字)プロパティ
		/// </summary>
		public string FamilyKNJ
		{
			get
			{
				// The box is found by ID rather than kept in a field, so this string must match
				// the ID CreateRow builds from "txtFamilyName" plus "KNJ". When nothing is found
				// the getter returns null.
				TextBox txtFamilyNameKNJ =(TextBox)this.FindControl("txtFamilyNameKNJ");

				if (txtFamilyNameKNJ != null)
				{
					return txtFamilyNameKNJ.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// When the box is not found the setter does nothing and the value is dropped
				// without notice.
				TextBox txtFamilyNameKNJ = (TextBox)this.FindControl("txtFamilyNameKNJ");

				if (txtFamilyNameKNJ != null)
				{
					txtFamilyNameKNJ.Text = value;
				}
			}
		}

		/// <summary>
		/// 姓(カナ)プロパティ
		/// </summary>
		public string FamilyKANA
		{
			get
			{
				// The explicit cast throws if a control of another type has this ID.
				TextBox txtFamilyNameKANA =(TextBox)this.FindControl("txtFamilyNameKANA");

				if (txtFamilyNameKANA != null)
				{
					return txtFamilyNameKANA.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtFamilyNameKANA = (TextBox)this.FindControl("txtFamilyNameKANA");

				if (txtFamilyNameKANA != null)
				{
					txtFamilyNameKANA.Text = value;
				}
			}
		}

		/// <summary>
		/// 姓(英語)プロパティ
		/// </summary>
		public string FamilyENG
		{
			get
			{
				// English boxes use the short suffix E, not ENG, in their IDs.
				TextBox txtFamilyNameE =(TextBox)this.FindControl("txtFamilyNameE");

				if (txtFamilyNameE != null)
				{
					return txtFamilyNameE.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtFamilyNameE = (TextBox)this.FindControl("txtFamilyNameE");

				if (txtFamilyNameE != null)
				{
					txtFamilyNameE.Text = value;
				}
			}
		}


		/// <summary>
		/// 旧姓(漢字)プロパティ
		/// </summary>
		public string BirthKNJ
		{
			get
			{
				// Birth-name boxes have no required-field check, so an empty string is a normal
				// result here.
				TextBox txtBirthNameKNJ =(TextBox)this.FindControl("txtBirthNameKNJ");

				if (txtBirthNameKNJ != null)
				{
					return txtBirthNameKNJ.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtBirthNameKNJ = (TextBox)this.FindControl("txtBirthNameKNJ");

				if (txtBirthNameKNJ != null)
				{
					txtBirthNameKNJ.Text = value;
				}
			}
		}

		/// <summary>
		/// 旧姓(カナ)プロパティ
		/// </summary>
		public string BirthKANA
		{
			get
			{
				// Feeds the BirthNameKANA column in Update; null comes back only when the lookup
				// fails.
				TextBox txtBirthNameKANA =(TextBox)this.FindControl("txtBirthNameKANA");

				if (txtBirthNameKANA != null)
				{
					return txtBirthNameKANA.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtBirthNameKANA = (TextBox)this.FindControl("txtBirthNameKANA");

				if (txtBirthNameKANA != null)
				{
					txtBirthNameKANA.Text = value;
				}
			}
		}

		/// <summary>
		/// 旧姓(英語)プロパティ
		/// </summary>
		public string BirthENG
		{
			get
			{
				TextBox txtBirthNameE =(TextBox)this.FindControl("txtBirthNameE");

				if (txtBirthNameE != null)
				{
					return txtBirthNameE.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtBirthNameE = (TextBox)this.FindControl("txtBirthNameE");

				if (txtBirthNameE != null)
				{
					txtBirthNameE.Text = value;
				}
			}
		}

		/// <summary>
		/// 名(漢字)プロパティ
		/// </summary>
		public string GivenKNJ
		{
			get
			{
				// Given-name boxes carry a required-field check, so after a page passes validation
				// this text is not empty.
				TextBox txtGivenNameKNJ =(TextBox)this.FindControl("txtGivenNameKNJ");

				if (txtGivenNameKNJ != null)
				{
					return txtGivenNameKNJ.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtGivenNameKNJ = (TextBox)this.FindControl("txtGivenNameKNJ");

				if (txtGivenNameKNJ != null)
				{
					txtGivenNameKNJ.Text = value;
				}
			}
		}

		/// <summary>
		/// 名(カナ)プロパティ
		/// </summary>
		public string GivenKANA
		{
			get
			{
				TextBox txtGivenNameKANA =(TextBox)this.FindControl("txtGivenNameKANA");

				if (txtGivenNameKANA != null)
				{
					return txtGivenNameKANA.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtGivenNameKANA = (TextBox)this.FindControl("txtGivenNameKANA");

				if (txtGivenNameKANA != null)
				{
					txtGivenNameKANA.Text = value;
				}
			}
		}

		/// <summary>
		/// 名(英語)プロパティ
		/// </summary>
		public string GivenENG
		{
			get
			{
				// Feeds the GivenNameE column in Update.
				TextBox txtGivenNameE =(TextBox)this.FindControl("txtGivenNameE");

				if (txtGivenNameE != null)
				{
					return txtGivenNameE.Text;
				}
				else
				{
					return null;
				}
			}
			set
			{
				TextBox txtGivenNameE = (TextBox)this.FindControl("txtGivenNameE");

				if (txtGivenNameE != null)
				{
					txtGivenNameE.Text = value;
				}
			}
		}

		/// <summary>
		/// 姓(漢字)プロパティ
		/// </summary>
		public CustomValidatorLength CvlFamilyKNJ
		{
			get
			{
				// The result is null when no validator with this ID is found. GetControls reads
				// Length from it without a check, so a failed lookup there throws
				// NullReferenceException.
				CustomValidatorLength cvlFamilyNameKNJ =(CustomValidatorLength)this.FindControl("cvlFamilyNameKNJ");
				return cvlFamilyNameKNJ;
			}
			set
			{
				CustomValidatorLength cvlFamilyNameKNJ = (CustomValidatorLength)this.FindControl("cvlFamilyNameKNJ");
			}
		}

		/// <summary>
		/// 姓(カナ)プロパティ
		/// </summary>
		public CustomValidatorLength CvlFamilyKANA
		{
			get
			{
				CustomValidatorLength cvlFamilyNameKANA =(CustomValidatorLength)this.FindControl("cvlFamilyNameKANA");
				return cvlFamilyNameKANA;
			}
			set
			{
				CustomValidatorLength cvlFamilyNameKANA = (CustomValidatorLength)this.FindControl("cvlFamilyNameKANA");
			}
		}

		/// <summary>
		/// 姓(英語)プロパティ
		/// </summary>
		public CustomValidatorLength CvlFamilyENG
		{
			get
			{
				// The validator ID is "cvlFamilyName" plus "E", built in the one-argument
				// CreateRow.
				CustomValidatorLength cvlFamilyNameE =(CustomValidatorLength)this.FindControl("cvlFamilyNameE");
				return cvlFamilyNameE;
			}
			set
			{
				CustomValidatorLength cvlFamilyNameE = (CustomValidatorLength)this.FindControl("cvlFamilyNameE");
			}
		}


		/// <summary>
		/// 旧姓(漢字)プロパティ
		/// </summary>
		public CustomValidatorLength CvlBirthKNJ
		{
			get
			{
				CustomValidatorLength cvlBirthNameKNJ =(CustomValidatorLength)this.FindControl("cvlBirthNameKNJ");
				return cvlBirthNameKNJ;
			}
			set
			{
				CustomValidatorLength cvlBirthNameKNJ = (CustomValidatorLength)this.FindControl("cvlBirthNameKNJ");
			}
		}

		/// <summary>
		/// 旧姓(カナ)プロパティ
		/// </summary>
		public CustomValidatorLength CvlBirthKANA
		{
			get
			{
				CustomValidatorLength cvlBirthNameKANA =(CustomValidatorLength)this.FindControl("cvlBirthNameKANA");
				return cvlBirthNameKANA;
			}
			set
			{
				CustomValidatorLength cvlBirthNameKANA = (CustomValidatorLength)this.FindControl("cvlBirthNameKANA");
			}
		}

		/// <summary>
		/// 旧姓(英語)プロパティ
		/// </summary>
		public CustomValidatorLength CvlBirthENG
		{
			get
			{
				CustomValidatorLength cvlBirthNameE =(CustomValidatorLength)this.FindControl("cvlBirthNameE");
				return cvlBirthNameE;
			}
			set
			{
				CustomValidatorLength cvlBirthNameE = (CustomValidatorLength)this.FindControl("cvlBirthNameE");
			}
		}

		/// <summary>
		/// 名(漢字)プロパティ
		/// </summary>
		public CustomValidatorLength CvlGivenKNJ
		{
			get
			{
				CustomValidatorLength cvlGivenNameKNJ =(CustomValidatorLength)this.FindControl("cvlGivenNameKNJ");
				return cvlGivenNameKNJ;
			}
			set
			{
				CustomValidatorLength cvlGivenNameKNJ = (CustomValidatorLength)this.FindControl("cvlGivenNameKNJ");
			}
		}

		/// <summary>
		/// 名(カナ)プロパティ
		/// </summary>
		public CustomValidatorLength CvlGivenKANA
		{
			get
			{
				CustomValidatorLength cvlGivenNameKANA =(CustomValidatorLength)this.FindControl("cvlGivenNameKANA");
				return cvlGivenNameKANA;
			}
			set
			{
				CustomValidatorLength cvlGivenNameKANA = (CustomValidatorLength)this.FindControl("cvlGivenNameKANA");
			}
		}

		/// <summary>
		/// 名(英語)プロパティ
		/// </summary>
		public CustomValidatorLength CvlGivenENG
		{
			get
			{
				CustomValidatorLength cvlGivenNameE =(CustomValidatorLength)this.FindControl("cvlGivenNameE");
				return cvlGivenNameE;
			}
			set
			{
				CustomValidatorLength cvlGivenNameE = (CustomValidatorLength)this.FindControl("cvlGivenNameE");
			}
		}

		#endregion

		/// <summary>
		/// (オーバライド)
		/// </summary>
		/// <param name="dr"></param>
		public override bool Update(DataRow dr)
		{
			// Each column gets the current text of its box. Column names match the box IDs without
			// the "txt" prefix, for example txtFamilyNameE goes to FamilyNameE.
			dr["FamilyNameE"] = this.FamilyENG;
			dr["FamilyNameKANA"] = this.FamilyKANA;
			dr["FamilyNameKNJ"] = this.FamilyKNJ;
			dr["GivenNameE"] = this.GivenENG;
			dr["GivenNameKANA"] = this.GivenKANA;
			dr["GivenNameKNJ"] = this.GivenKNJ;
			dr["BirthNameE"] = this.BirthENG;
			dr["BirthNameKANA"] = this.BirthKANA;
			dr["BirthNameKNJ"] = this.BirthKNJ;

			return true;
		}

		/// <summary>
		/// (オーバライド)
		/// </summary>
		/// <returns></returns>
		public override ArrayList GetControls()
		{
			// Builds one StringCollection per length validator, in a fixed order: family E, KANA,
			// KNJ, then given and birth in the same script order. Each holds the Length as text
			// followed by the client function name. For the kana family validator that is {"40",
			// "cvlFamilyNameKANAValidateLength"}. This order differs from the table's display
			// order of kanji, kana, English, so callers that read by position must follow the
			// order here.
			ArrayList alControls = new ArrayList();
			System.Collections.Specialized.StringCollection scValidatorParam;

			string[] arrFamilyNameE	= {this.CvlFamilyENG.Length.ToString(), this.CvlFamilyENG.ClientValidationFunction};
			string[] arrFamilyNameKANA	= {this.CvlFamilyKANA.Length.ToString(), this.CvlFamilyKANA.ClientValidationFunction};
			string[] arrFamilyNameKNJ	= {this.CvlFamilyKNJ.Length.ToString(), this.CvlFamilyKNJ.ClientValidationFunction};
			string[] arrGivenNameE	= {this.CvlGivenENG.Length.ToString(), this.CvlGivenENG.ClientValidationFunction};
			string[] arrGivenNameKANA = {this.CvlGivenKANA.Length.ToString(), this.CvlGivenKANA.ClientValidationFunction};
			string[] arrGivenNameKNJ	= {this.CvlGivenKNJ.Length.ToString(), this.CvlGivenKNJ.ClientValidationFunction};
			string[] arrBirthNameE	= {this.CvlBirthENG.Length.ToString(), this.CvlBirthENG.ClientValidationFunction};
			string[] arrBirthNameKANA	= {this.CvlBirthKANA.Length.ToString(), this.CvlBirthKANA.ClientValidationFunction};
			string[] arrBirthNameKNJ	= {this.CvlBirthKNJ.Length.ToString(), this.CvlBirthKNJ.ClientValidationFunction};

			// A new collection is made for each entry. Reusing one would add the same object nine
			// times, holding all eighteen strings.
			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrFamilyNameE);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrFamilyNameKANA);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrFamilyNameKNJ);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrGivenNameE);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrGivenNameKANA);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrGivenNameKNJ);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrBirthNameE);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrBirthNameKANA);
			alControls.Add(scValidatorParam);

			scValidatorParam = new System.Collections.Specialized.StringCollection();
			scValidatorParam.AddRange(arrBirthNameKNJ);
			alControls.Add(scValidatorParam);

			return alControls;
		}

		#region private メソッド

		/// <summary>
		/// 行を生成する
		/// </summary>
		/// <param name="title"></param>
		/// <param name="familyValue"></param>
		/// <param name="givenValue"></param>
		/// <param name="birthValue"></param>
		/// <returns></returns>
		private TableRow CreateRow(string title, string familyValue, string givenValue, string birthValue)
		{
			// Builds a plain-text row: the title, then the family, given and birth text with an
			// empty cell between each, seven cells in all, matching the layout of the other two
			// row kinds.
			TableRow tableRow = new TableRow();
			TableCell titleCell = new TableCell();
			TableCell valueFamilyCell = new TableCell();
			TableCell valueGivenCell = new TableCell();
			TableCell valueBirthCell = new TableCell();

			titleCell.Text = title;
			valueFamilyCell.Text = familyValue;
			valueGivenCell.Text = givenValue;
			valueBirthCell.Text = birthValue;
			titleCell.CssClass = "tblData";
			valueFamilyCell.CssClass = "tblData";
			valueGivenCell.CssClass = "tblData";
			valueBirthCell.CssClass = "tblData";

			tableRow.Cells.Add(titleCell);
			// Empty cells stand in the columns where input rows have their asterisk markers.
			tableRow.Cells.Add(new TableCell());
			tableRow.Cells.Add(valueFamilyCell);
			tableRow.Cells.Add(new TableCell());
			tableRow.Cells.Add(valueGivenCell);
			tableRow.Cells.Add(new TableCell());
			tableRow.Cells.Add(valueBirthCell);

			return tableRow;
		}


		/// <summary>
		/// 入力項目の行を生成する
		/// </summary>
		/// <param name="charType"></param>
		/// <returns></returns>
		private TableRow CreateRow(string charType)
		{
			// Builds the validator row. The first two cells are empty, then there is one cell of
			// validators per box with an empty cell between each, seven in all, so each validator
			// sits under the box it checks.
			TableRow tableRow = new TableRow();
			TableCell cellTop = new TableCell();
			tableRow.Cells.Add(cellTop);
			tableRow.Cells.Add(new TableCell());

			TableCell cellTopChild = new TableCell();
			CustomValidatorLength cvlFamilyNameChild = new CustomValidatorLength();
			cvlFamilyNameChild.ID = "cvlFamilyName" + charType;
			// A limit of 40 matches the MaxLength given to each box in the five-argument
			// CreateRow.
			cvlFamilyNameChild.Length = 40;
			cvlFamilyNameChild.ControlToValidate = "txtFamilyName" + charType;
			// The function name is built from the same parts as the ID, for example
			// "cvlFamilyNameKNJValidateLength". The page must have a script function of that name
			// for the check to run in the browser.
			cvlFamilyNameChild.ClientValidationFunction = "cvlFamilyName" + charType + "ValidateLength";
			cvlFamilyNameChild.ErrorMessage = "文字数オーバーです。<BR>";
			cvlFamilyNameChild.EnableClientScript = true;
			cvlFamilyNameChild.Display = ValidatorDisplay.Dynamic;

			cellTopChild.Controls.Add(cvlFamilyNameChild);

			RequiredFieldValidator rqFamilyNameChild = new RequiredFieldValidator();
			rqFamilyNameChild.ControlToValidate = "txtFamilyName" + charType;
			rqFamilyNameChild.ErrorMessage = "必須入力です。";
			// Client script is off for the required and character checks, so they run only in
			// server-side validation. Only the length check also runs in the browser.
			rqFamilyNameChild.EnableClientScript = false;
			rqFamilyNameChild.Display = ValidatorDisplay.Dynamic;
			cellTopChild.Controls.Add(rqFamilyNameChild);

			RegularExpressionValidator reFamilyNameChild = new RegularExpressionValidator();
			reFamilyNameChild.ControlToValidate = "txtFamilyName" + charType;
			// The pattern needs at least one character and rejects any < or >. ASP.NET validators
			// other than RequiredFieldValidator pass empty input, so an empty box is caught only
			// by the required check.
			reFamilyNameChild.ValidationExpression = @"^[^<>]+$";
			reFamilyNameChild.ErrorMessage = "不正な文字";
			reFamilyNameChild.EnableClientScript = false;
			reFamilyNameChild.Display = ValidatorDisplay.Dynamic;
			cellTopChild.Controls.Add(reFamilyNameChild);

			tableRow.Cells.Add(cellTopChild);
			tableRow.Cells.Add(new TableCell());

			TableCell cellBottom = new TableCell();
			CustomValidatorLength cvlGivenNameChild = new CustomValidatorLength();
			cvlGivenNameChild.ID = "cvlGivenName" + charType;
			cvlGivenNameChild.Length = 40;
			cvlGivenNameChild.ControlToValidate = "txtGivenName" + charType;
			cvlGivenNameChild.ClientValidationFunction = "cvlGivenName" + charType + "ValidateLength";
			cvlGivenNameChild.ErrorMessage = "文字数オーバーです。<BR>";
			cvlGivenNameChild.EnableClientScript = true;
			cvlGivenNameChild.Display = ValidatorDisplay.Dynamic;

			cellBottom.Controls.Add(cvlGivenNameChild);

			RequiredFieldValidator rqGivenNameChild = new RequiredFieldValidator();
			rqGivenNameChild.ControlToValidate = "txtGivenName" + charType;
			rqGivenNameChild.ErrorMessage = "必須入力です。";
			rqGivenNameChild.EnableClientScript = false;
			rqGivenNameChild.Display = ValidatorDisplay.Dynamic;
			cellBottom.Controls.Add(rqGivenNameChild);

			RegularExpressionValidator reGivenNameChild = new RegularExpressionValidator();
			reGivenNameChild.ControlToValidate = "txtGivenName" + charType;
			reGivenNameChild.ValidationExpression = @"^[^<>]+$";
			reGivenNameChild.ErrorMessage = "不正な文字";
			reGivenNameChild.EnableClientScript = false;
			reGivenNameChild.Display = ValidatorDisplay.Dynamic;
			cellBottom.Controls.Add(reGivenNameChild);

			tableRow.Cells.Add(cellBottom);
			tableRow.Cells.Add(new TableCell());


			TableCell cellBottom2 = new TableCell();
			// Birth names get only the length and character checks, with no
			// RequiredFieldValidator, so they may be left empty.
			CustomValidatorLength cvlBirthNameChild = new CustomValidatorLength();
			cvlBirthNameChild.ID = "cvlBirthName" + charType;
			cvlBirthNameChild.Length = 40;
			cvlBirthNameChild.ControlToValidate = "txtBirthName" + charType;
			cvlBirthNameChild.ClientValidationFunction = "cvlBirthName" + charType + "ValidateLength";
			cvlBirthNameChild.ErrorMessage = "文字数オーバーです。<BR>";
			cvlBirthNameChild.Display = ValidatorDisplay.Dynamic;
			cvlBirthNameChild.EnableClientScript = true;

			cellBottom2.Controls.Add(cvlBirthNameChild);

			RegularExpressionValidator reBirthNameChild = new RegularExpressionValidator();
			reBirthNameChild.ControlToValidate = "txtBirthName" + charType;
			reBirthNameChild.ValidationExpression = @"^[^<>]+$";
			reBirthNameChild.ErrorMessage = "不正な文字";
			reBirthNameChild.EnableClientScript = false;
			reBirthNameChild.Display = ValidatorDisplay.Dynamic;
			cellBottom2.Controls.Add(reBirthNameChild);

			tableRow.Cells.Add(cellBottom2);

			return tableRow;
		}


		/// <summary>
		/// 行全てを生成する
		/// </summary>
		/// <param name="title"></param>
		/// <param name="charType"></param>
		/// <param name="familyValue"></param>
		/// <param name="givenValue"></param>
		/// <param name="birthValue"></param>
		/// <returns></returns>
		private TableRow CreateRow(string title, string charType, string familyValue, string givenValue, string birthValue)
		{
			// Builds an input row of seven cells: the title, a red asterisk, the family box, an
			// asterisk, the given box, an empty narrow cell and the birth box. Asterisks stand
			// before the two required fields, and the birth column's marker cell is left blank.
			TableRow tableRow = new TableRow();
			TableCell titleCell = new TableCell();
			TableCell valueFamilyCell = new TableCell();
			TableCell valueGivenCell = new TableCell();
			TableCell valueBirthCell = new TableCell();

			titleCell.Wrap = false;

			TextBox txtFamilyName = new TextBox();
			TextBox txtGivenName = new TextBox();
			TextBox txtBirthName = new TextBox();

			// The properties and the validators from the one-argument CreateRow look up these IDs,
			// for example "txtGivenNameKANA".
			txtFamilyName.ID = "txtFamilyName" + charType;
			txtGivenName.ID = "txtGivenName" + charType;
			txtBirthName.ID = "txtBirthName" + charType;

			titleCell.CssClass = "tblData";
			valueFamilyCell.CssClass = "tblData";
			valueGivenCell.CssClass = "tblData";
			valueBirthCell.CssClass = "tblData";

			titleCell.Text = title;
			// "&nbsp;" comes from a display cell's placeholder for an empty value. It is turned
			// back into an empty box so the placeholder is never saved as a name.
			txtFamilyName.Text = (familyValue == "&nbsp;") ? "" : familyValue;
			txtGivenName.Text = (givenValue == "&nbsp;") ? "" : givenValue;
			txtBirthName.Text = (birthValue == "&nbsp;") ? "" : birthValue;
			// MaxLength limits typing in the browser to 40. The length validator sets the same
			// limit for checking.
			txtFamilyName.MaxLength = 40;
			txtGivenName.MaxLength = 40;
			txtBirthName.MaxLength = 40;

			valueFamilyCell.Controls.Add(txtFamilyName);
			valueGivenCell.Controls.Add(txtGivenName);
			valueBirthCell.Controls.Add(txtBirthName);

			tableRow.Cells.Add(titleCell);

			TableCell ptCell2 = new TableCell();
			ptCell2.Text = "<font color=\"red\" size=\"1\" >*</font>";
			// One pixel keeps the marker column only as wide as the asterisk needs.
			ptCell2.Width = Unit.Pixel(1);
			tableRow.Cells.Add(ptCell2);

			tableRow.Cells.Add(valueFamilyCell);

			TableCell ptCell = new TableCell();
			ptCell.Text = "<font color=\"red\" size=\"1\" >*</font>";
			ptCell.Width = Unit.Pixel(1);
			tableRow.Cells.Add(ptCell);

			tableRow.Cells.Add(valueGivenCell);


			TableCell ptCell3 = new TableCell();
			ptCell3.Width = Unit.Pixel(1);
			tableRow.Cells.Add(ptCell3);

			tableRow.Cells.Add(valueBirthCell);

			return tableRow;
		}

		#endregion
	}
}
