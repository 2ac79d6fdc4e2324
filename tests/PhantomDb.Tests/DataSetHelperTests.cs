/*
 * Checks DataSetHelper's readers on result sets from the main handler: the first value as an int
 * or a string, whole columns and rows, the empty check, and text parsed as numbers and booleans.
 */
using System.Data;
using PhantomDb.Helpers;
using Xunit;

namespace PhantomDb.Tests
{
    public class DataSetHelperTests : Db
    {
        [Fact]
        public void ReadsValuesRowsAndColumns()
        {
            DataSet ds = Main.Handler.ExecuteQuery("SELECT 3 AS n, 'x' AS s UNION ALL SELECT 4, 'y'");

            Assert.False(DataSetHelper.IsEmpty(ds));
            Assert.Equal(3, DataSetHelper.GetValueAsInt32(ds));
            Assert.Equal("3", DataSetHelper.GetValueAsString(ds));
            Assert.Equal(new object[] { 3, 4 }, DataSetHelper.GetFirstColumn(ds));
            Assert.Equal(new object[] { "x", "y" }, DataSetHelper.GetColumn(ds, 1));
            Assert.Equal(2, DataSetHelper.GetValues(ds).Count);
            // people is emptied before each test, so this result has no rows.
            Assert.True(DataSetHelper.IsEmpty(Main.Handler.ExecuteQuery("SELECT 1 FROM people")));
        }

        [Fact]
        public void ParsesNumbersAndBooleansFromText()
        {
            // The float reader must accept a comma decimal here, and the double reader a dot one
            // below.
            Assert.Equal(2.5f, DataSetHelper.GetValueAsFloat(Main.Handler.ExecuteQuery("SELECT '2,5'")));
            Assert.Equal(1.25, DataSetHelper.GetValueAsDouble(Main.Handler.ExecuteQuery("SELECT '1.25'")));
            Assert.False(DataSetHelper.GetValueAsBoolean(Main.Handler.ExecuteQuery("SELECT 'FALSE'")));
            // Both a numeric 0 and the text FALSE read as false, while 'yes' reads as true.
            Assert.False(DataSetHelper.GetValueAsBoolean(Main.Handler.ExecuteQuery("SELECT 0")));
            Assert.True(DataSetHelper.GetValueAsBoolean(Main.Handler.ExecuteQuery("SELECT 'yes'")));
        }
    }
}
