/*
 * Roles are only read: the constructor sets the connection string, the table name and my_GetRoles,
 * and no write procedure.
 */
using System.Data.SqlClient;
using System.Configuration;
using PresenceBoard.DataComponent;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// Roles の概要の説明です。
	/// </summary>
	public class Roles : DBAccess
	{
		public Roles()
		{
			this.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			this.TableName = "Roles";
			this.StoredProcedureSelect	= "my_GetRoles";
		}
	}
}
