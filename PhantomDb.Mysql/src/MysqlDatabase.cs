/*
 * Sets up a database whose dialect is MySQL.
 */
using PhantomDb.DataBases.Impl;
using PhantomDb.Mysql;
using System.Data.Common;

namespace PhantomDb.Mysql
{
    public class MysqlDatabase : Database
    {
        public MysqlDatabase()
            : base()
        {
            // Assigned after the base constructor has run, so this value replaces any dialect it
            // set.
            this.DatabaseDialect = new MysqlDialect();
        }
    }
}
