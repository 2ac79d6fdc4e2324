/*
 * Holds the format strings that the SQL builders and Armador pass to string.Format, with {0} the
 * name or value and {1} the alias in the As forms. The generic constructor leaves the limit
 * formats null.
 */
namespace PhantomDb.Core {
    /// <summary>
    /// Format strings of the generic dialect; a database's dialect sets its own in its constructor.
    /// </summary>
    public class Dialect {
        public string DialectType { get; set; }
        public string FormatValue { get; set; }
        public string FormatAttribute { get; set; }
        public string FormatAttributeAs { get; set; }
        public string FormatTable { get; set; }
        public string FormatTableAs { get; set; }
        public string FormatSelectLimit { get; set; }
        public string FormatSelectLimitMax { get; set; }
        public string FormatUpdateLimit { get; set; }
        public string FormatDeleteLimit { get; set; }

        public Dialect() {
            // The config test expects this type to read "Generic".
            this.DialectType = Dialects.Generic;
            this.FormatValue = "{0}";
            this.FormatAttribute = "{0}";
            this.FormatAttributeAs = "{0} AS {1}";
            this.FormatTable = "{0}";
            this.FormatTableAs = "{0} AS {1}";
        }

        /// <summary>
        /// Virtual; the generic dialect reports no limit support.
        /// </summary>
        public virtual bool SupportsLimit { get { return false; } }
    }
}
