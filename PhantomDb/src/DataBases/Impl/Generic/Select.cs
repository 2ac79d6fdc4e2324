using System;
using System.Collections.Generic;
using PhantomDb.Core;
using PhantomDb.Entidades;

namespace PhantomDb.DataBases.Impl.Generic {
    /// <summary>
    /// Builds a SELECT: the dialect-formatted select list is kept until From writes it to a shared
    /// Query.
    /// </summary>
    public class Select : ISelect {
        private Query query;
        private Dialect dialect;
        private List<Object> selects;
        internal Select( Dialect dialect ) {
            this.dialect = dialect;
            this.query = new Query();
            this.query.Append( "SELECT" );
            this.query.Append( " " );
            this.selects = new List<object>();
        }

        public ISelect Attribute( string name ) {
            // FormatAttribute is used as a format string with the name as its argument.
            this.selects.Add( string.Format( this.dialect.FormatAttribute, name ) );
            return this;
        }

        public ISelect AttributeAs( string name, string nick ) {
            this.selects.Add( string.Format( this.dialect.FormatAttributeAs, name, nick ) );
            return this;
        }

        /// <summary>
        /// Adds the function, written through its ToString.
        /// </summary>
        public ISelect Function( IFunction f ) {
            this.selects.Add( f );
            return this;
        }

        /// <summary>
        /// Adds "*" as it is, then goes on to From.
        /// </summary>
        public IFrom AllFrom() {
            this.selects.Add( "*" );
            return this.From();
        }

        public IFrom From() {
            // With nothing selected the list is "*"; else the items, separated by commas.
            if ( this.selects.Count == 0 )
                this.query.Append( "* " );
            else {
                this.query.Append( string.Join( ", ", this.selects ) );
                this.query.Append( " " );
            }
            // The From part keeps appending to the same Query, so this Select's ToString shows
            // later clauses as well.
            return new From( this.dialect, this.query );
        }

        public override string ToString() {
            return this.query.SqlQuery;
        }
    }
}
