using System.Text;

namespace PhantomDb.DataBases.Impl.Generic {
    /// <summary>
    /// The SQL text that Select, From and Where append to.
    /// </summary>
    public class Query {
        private StringBuilder sql = new StringBuilder();

        public void Append( string text ) {
            this.sql.Append( text );
        }

        public void Append( string format, params object[] args ) {
            this.sql.AppendFormat( format, args );
        }

        public string SqlQuery { get { return this.sql.ToString(); } }
    }
}
