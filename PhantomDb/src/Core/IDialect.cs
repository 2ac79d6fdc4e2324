/*
 * Describes an SQL dialect by its type name and by settable format strings for attributes, tables,
 * values and SELECT and UPDATE limits. It also reports whether LIMIT is supported and can encrypt
 * a word.
 */
namespace PhantomDb.Core {
    public interface IDialect {
        string DialectType {
            get;
            set;
        }

        string FormatAttribute {
            get;
            set;
        }

        /// <summary>
        /// Select passes the attribute name and its nick to string.Format with this format.
        /// </summary>
        string FormatAttributeAs {
            get;
            set;
        }

        string FormatSelectLimit {
            get;
            set;
        }

        string FormatTable {
            get;
            set;
        }

        string FormatTableAs {
            get;
            set;
        }

        string FormatUpdateLimit {
            get;
            set;
        }

        string FormatValue {
            get;
            set;
        }

        bool SupportsLimit {
            get;
        }

        string Encrypt( string word );
    }
}
