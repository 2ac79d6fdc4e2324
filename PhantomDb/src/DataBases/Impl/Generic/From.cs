/*
 * Continues a SELECT by writing FROM and a comma-separated table list into the Query it shares
 * with Select and Where, formatting each table with the dialect.
 */
using PhantomDb.Core;

namespace PhantomDb.DataBases.Impl.Generic {
    /// <summary>
    /// Appends "FROM" and the tables, separated by commas, to the Select's Query.
    /// </summary>
    public class From : IFrom {
        private Query query;
        private Dialect dialect;
        private bool first = true;

        internal From( Dialect dialect, Query query ) {
            this.dialect = dialect;
            this.query = query;
            this.query.Append( "FROM " );
        }

        public IFrom Table( string table ) {
            this.Separate();
            this.query.Append( this.dialect.FormatTable, table );
            return this;
        }

        public IFrom Table( string table, string nick ) {
            this.Separate();
            this.query.Append( this.dialect.FormatTableAs, table, nick );
            return this;
        }

        public IWhere Where() {
            // Where writes into the same Query, so its conditions follow the tables.
            this.query.Append( " WHERE " );
            return new Where( this.dialect, this.query );
        }

        private void Separate() {
            // The first flag puts a comma before every table but the first:
            // Table("people").Table("pets") gives FROM people, pets.
            if ( !this.first )
                this.query.Append( ", " );
            this.first = false;
        }

        public override string ToString() {
            return this.query.SqlQuery;
        }
    }
}
