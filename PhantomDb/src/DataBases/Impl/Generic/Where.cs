using PhantomDb.Core;

namespace PhantomDb.DataBases.Impl.Generic {
    /// <summary>
    /// And and Or append "(a AND b)" and "(a OR b)", joined to what came before by the same word.
    /// </summary>
    public class Where : IWhere {
        private Query query;
        private Dialect dialect;
        private bool first = true;

        internal Where( Dialect dialect, Query query ) {
            this.dialect = dialect;
            this.query = query;
        }

        public IWhere And( string a, string b ) {
            return this.Join( "AND", a, b );
        }

        public IWhere Or( string a, string b ) {
            return this.Join( "OR", a, b );
        }

        /// <summary>
        /// The attribute a in the dialect's format, then b in its value format.
        /// </summary>
        public string Equals( string a, string b ) {
            return this.Condition( "=", a, b );
        }

        public string Like( string a, string b ) {
            return this.Condition( "LIKE", a, b );
        }

        private IWhere Join( string word, string a, string b ) {
            if ( !this.first )
                this.query.Append( " {0} ", word );
            this.first = false;
            this.query.Append( "({0} {1} {2})", a, word, b );
            return this;
        }

        private string Condition( string op, string a, string b ) {
            return string.Format( this.dialect.FormatAttribute, a ) + " " + op + " " + string.Format( this.dialect.FormatValue, b );
        }

        public override string ToString() {
            return this.query.SqlQuery;
        }
    }
}
