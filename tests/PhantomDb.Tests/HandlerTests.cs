/*
 * Runs raw SQL through the main and traced handlers: rows come back as values, parameters carry
 * quotes, backslashes and null unchanged, and only the handler with TraceSql on writes to the
 * trace.
 */
using System.Data;
using PhantomDb.Config.App;
using PhantomDb.Helpers;
using Xunit;

namespace PhantomDb.Tests
{
    public class HandlerTests : Db
    {
        [Fact]
        public void RawSqlReturnsTheRows()
        {
            DataSet ds = Main.Handler.ExecuteQuery("SELECT 1 + 1 AS n, 'x' AS s");

            Assert.Equal(new object[] { 2, "x" }, DataSetHelper.GetFirstRow(ds));
        }

        [Fact]
        public void ParametersCarryQuotesAndNulls()
        {
            DataSet ds = Main.Handler.ExecuteQuery("SELECT @p0, @p1 IS NULL", "O'Brien \"x\" \\", null);

            // @p1 IS NULL gives 1, so the null went to the server as SQL NULL.
            Assert.Equal(new object[] { "O'Brien \"x\" \\", 1 }, DataSetHelper.GetFirstRow(ds));
        }

        [Fact]
        public void TracingWritesEachStatementInTraceFormat()
        {
            string log = TraceOf(() =>
            {
                PhantomConfig.Get("traced").Handler.ExecuteQuery("SELECT 'traced one'");
                Main.Handler.ExecuteQuery("SELECT 'not traced'");
            });

            Assert.Equal("traced: SELECT 'traced one'" + System.Environment.NewLine, log);
        }
    }
}
