/*
 * Supplies the MySQL dialect to the generic context.
 */
using PhantomDb.Core;
using MySql.Data.MySqlClient;

namespace PhantomDb.Mysql
{
    public class MysqlContext : GenericContext
    {
        public override Dialect Dialect
        {
            // Each read returns a new dialect instance.
            get { return new MysqlDialect(); }
        }
    }
}
