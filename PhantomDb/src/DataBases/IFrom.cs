/*
 * Fluent FROM clause: adds tables, optionally aliased, then moves on to Where.
 */
using PhantomDb.Core;

namespace PhantomDb.DataBases {
    public interface IFrom {
        IFrom Table( string table );
        IFrom Table( string table, string nick );
        IWhere Where();
    }
}
