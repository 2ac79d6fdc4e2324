using System.Data;

namespace PhantomDb {
    /// <summary>
    /// Runs SQL on one connection string; with TraceSql on, each statement is traced in
    /// TraceFormat ({0} the SQL, {1} the time).
    /// </summary>
    public abstract class DataBaseHandler {
        public string Connection { get; set; }
        public bool TraceSql { get; set; }
        public string TraceFormat { get; set; }

        protected DataBaseHandler() {
            this.TraceFormat = "[{1}] {0}";
        }

        /// <summary>
        /// Runs the SQL with args as the parameters @p0, @p1, ...
        /// </summary>
        public abstract DataSet ExecuteQuery( string sql, params object[] args );
    }
}
