using System;
using System.Collections.Generic;
using PhantomDb.Core;
using PhantomDb.Entidades;

namespace PhantomDb.DataBases.Impl.Generic {
    /// <summary>
    /// Builds a SELECT by appending dialect-formatted pieces to a shared Query, each followed by a
    /// space.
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
            this.query.Append( this.dialect.FormatAttribute, name );
            this.query.Append( " " );
            return this;
        }

        public ISelect AttributeAs( string name, string nick ) {
            this.query.Append( this.dialect.FormatAttributeAs, name, nick );
            this.query.Append( " " );
            return this;
        }

        /// <summary>
        /// Ignores the function and appends nothing.
        /// </summary>
        public ISelect Function( IFunction f ) {
            return this;
        }

        /// <summary>
        /// Appends "*" through the attribute format, then From adds "* " too, since the selects
        /// list is never filled here.
        /// </summary>
        public IFrom AllFrom() {
            return this.Attribute( "*" ).From();
        }

        public IFrom From() {
            // selects is never added to in this class, so this branch always appends "* ".
            if ( this.selects.Count == 0 )
                this.query.Append( "* " );
            else {
                foreach ( object o in this.selects ) {
                    this.query.Append( o.ToString() );
                }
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
