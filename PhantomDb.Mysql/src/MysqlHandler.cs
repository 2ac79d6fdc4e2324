/*
 * Creates MySQL connections and data adapters for the generic handler, which works with them only
 * through the base DbConnection and DbDataAdapter types.
 */
using MySql.Data.MySqlClient;
using PhantomDb.Core;
using System.Data.Common;

namespace PhantomDb.Mysql
{
    public class MysqlHandler : GenericDataBaseHandler
    {
        #region GenericDataBaseHandler Methods

        protected override DbConnection Connect(string connection)
        {
            return new MySqlConnection(connection);
        }

        protected override DbDataAdapter Adapter(string query, DbConnection connection)
        {
            // The cast throws InvalidCastException for any connection that isn't a
            // MySqlConnection.
            return new MySqlDataAdapter(query, (MySqlConnection)connection);
        }
        #endregion
    }
}
