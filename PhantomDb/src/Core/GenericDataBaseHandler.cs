/*
 * Runs a parameterized SQL query and returns the results as a new DataSet, while subclasses choose
 * the provider-specific connection and adapter classes. ExecuteQuery hands straight to DoQuery.
 * DoQuery optionally traces the SQL, gets a connection from the inherited Connection string
 * through Connect, and builds an adapter through Adapter. It then binds the arguments and fills
 * the DataSet.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.Common;

namespace PhantomDb.Core {
    public abstract class GenericDataBaseHandler : DataBaseHandler {

        protected GenericDataBaseHandler() : base() { }
        /// <summary>
        /// Subclasses turn the connection string into a connection of their provider's type.
        /// </summary>
        protected abstract DbConnection Connect( string connection );
        /// <summary>
        /// Must return an adapter whose SelectCommand runs query on connection, because DoQuery
        /// adds its parameters to that command.
        /// </summary>
        protected abstract DbDataAdapter Adapter( String query, DbConnection connection );

        public override DataSet ExecuteQuery( string sql, params object[] args ) {
            return DoQuery( sql, args );
        }

        /// <summary>
        /// Opens a new connection per call and disposes it when done. The args become the
        /// parameters @p0, @p1, ..., null as DBNull.
        /// </summary>
        protected virtual DataSet DoQuery( String query, params object[] args ) {
            if ( TraceSql ) {
                Trace.WriteLine( string.Format( TraceFormat, query, DateTime.Now ) );
            }
            using ( DbConnection connection = this.Connect( this.Connection ) ) {
                try {
                    DbDataAdapter adapter = this.Adapter( query, connection );
                    // Binding is positional, so two args give @p0 and @p1 and the SQL text must
                    // name them that way.
                    for ( int i = 0; i < args.Length; i++ ) {
                        DbParameter parameter = adapter.SelectCommand.CreateParameter();
                        parameter.ParameterName = "@p" + i;
                        parameter.Value = args[i] ?? DBNull.Value;
                        adapter.SelectCommand.Parameters.Add( parameter );
                    }

                    DataSet ds = new DataSet();
                    adapter.Fill( ds );

                    connection.Close();

                    return ds;
                } catch ( Exception excep ) {
                    if ( connection != null ) {
                        connection.Close();
                    }
                    throw excep;
                }
            }
        }
    }
}
