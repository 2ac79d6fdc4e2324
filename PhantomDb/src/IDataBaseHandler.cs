/*
 * Delegate types that run a query, optionally with a connection argument, and return DataSets.
 */
using PhantomDb.Core;
using PhantomDb.Entidades;

namespace PhantomDb {
    public delegate System.Data.DataSet DataSet_String( string query );
    public delegate System.Data.DataSet DataSet_StringString( string query, string connection );
}
