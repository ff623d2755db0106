/*
 * Builds a script function-call string by adding arguments one at a time, each followed by a
 * comma, then closing it. GetFunctionCallString appends to the stored text, so call it only once.
 */
namespace PresenceBoard.UI.ClientScript
{
	using System;

	public class FunctionCall
	{
		private string strCallString;
		public FunctionCall(string functionName)
		{
			strCallString = functionName + "(";
		}

		public void AddParam(string prm)
		{
			strCallString = strCallString + prm + ",";
		}

		public void AddParamAsString(string prm)
		{
			strCallString = strCallString + "\"" + EscapeScriptString(prm) + "\",";
		}

		private static string EscapeScriptString(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public string GetFunctionCallString()
		{
			strCallString += ");";
			// Drops the last argument's comma, so f(a,b,); becomes f(a,b); and f(); stays as it
			// is.
			return strCallString.Replace(",);", ");");
		}
	}
}
