/*
 * Wraps one string in an HTML element on demand. Each method returns the stored text between an
 * opening and closing tag plus a newline, so callers nest elements by passing one result into a
 * new HtmlTag.
 */
namespace PresenceBoardManager.View
{
	/// <summary>
	/// Tableタグ作成
	/// </summary>
	public class HtmlTag
	{
		private string strValue = null;

		public HtmlTag( string str ) 
		{
			strValue = str;
		}
		public virtual string Table()
		{
			return "<Table>" + strValue + "</Table>\n";
		}
		public virtual string Tr()
		{
			return "<TR>" + strValue + "</TR>\n";
		}
		public virtual string Td( int colspan, string bgcolor, string align )
		{
			// Content and attribute values are inserted as given, so passing 0 writes colspan="0".
			return "<TD nowrap colspan=\"" + colspan + "\" bgcolor=\"" + bgcolor + "\" align=\"" + align + "\">" + strValue + "</TD>\n";
		}
		public virtual string B()
		{
			return "<B>" + strValue + "</B>\n";
		}
		public virtual string FONT( int size, string color )
		{
			return "<FONT size=\"" + size + "\" color=\"" + color + "\" >" + strValue + "</FONT>\n";
		}
	}
}
