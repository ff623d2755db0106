/*
 * Holds the key name of the connection string setting.
 */
namespace PresenceBoardManager.Consts
{
	public class Key
	{
		public Key()
		{
		}

		public const string	CONNECTION_STRING	=	"ConnectionString";
	}
}
