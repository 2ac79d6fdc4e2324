/*
 * Holds MySQL's text templates for names and row limits: identifiers and aliases go in backticks,
 * and LIMIT clauses are added after the statement.
 */
using PhantomDb.Core;

namespace PhantomDb.Mysql
{
    public class MysqlDialect : Dialect
    {
        public MysqlDialect()
            : base()
        {
            this.DialectType = Dialects.MySQL;
            this.FormatValue = "{0}";
            // Backticks let reserved words and odd characters be used as column names.
            this.FormatAttribute = "`{0}`";

            this.FormatAttributeAs = "`{0}` AS `{1}`";

            this.FormatTable = "`{0}`";
            this.FormatTableAs = "`{0}` AS `{1}`";

            // For example, arguments 20 and 10 give "... LIMIT 20,10", which MySQL reads as skip
            // 20 rows, then return 10.
            this.FormatSelectLimit = "{0} LIMIT {1},{2}";
            this.FormatSelectLimitMax = "{0} LIMIT {1}";

            this.FormatUpdateLimit = "{0} LIMIT {1}";
            this.FormatDeleteLimit = "{0} LIMIT {1}";
        }

        public override bool SupportsLimit { get { return true; } }
    }
}
