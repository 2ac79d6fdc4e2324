using PhantomDb.Core;

namespace PhantomDb.DataBases.Impl {
    /// <summary>
    /// Starts SELECT statements in DatabaseDialect, the generic one unless a subclass sets its own.
    /// </summary>
    public class Database {
        public Dialect DatabaseDialect { get; set; }

        public Database() {
            this.DatabaseDialect = new Dialect();
        }

        public Generic.Select Select() {
            return new Generic.Select( this.DatabaseDialect );
        }
    }
}
