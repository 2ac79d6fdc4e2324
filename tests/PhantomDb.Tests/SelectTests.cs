/*
 * Checks the text the SELECT builders produce: the MySQL one quotes names with backticks and must
 * run on the server, while the generic one writes names as given and * when no attribute is
 * chosen.
 */
using PhantomDb.DataBases;
using PhantomDb.DataBases.Impl;
using PhantomDb.Mysql;
using Xunit;

namespace PhantomDb.Tests
{
    public class SelectTests : Db
    {
        private class Count : IFunction
        {
            public string Name { get { return "COUNT"; } }
            public override string ToString() { return "COUNT(*)"; }
        }

        [Fact]
        public void MysqlSelectTextRunsOnMariaDb()
        {
            var select = new MysqlDatabase().Select().Attribute("Name").AttributeAs("Age", "a").Function(new Count());
            var where = select.From().Table("people", "p").Where();
            where.And(where.Equals("Id", "1"), where.Like("Name", "'A%'")).Or(where.Equals("Id", "2"), "1 = 0");

            string sql = where.ToString();

            Assert.Equal("SELECT `Name`, `Age` AS `a`, COUNT(*) FROM `people` AS `p` WHERE (`Id` = 1 AND `Name` LIKE 'A%') OR (`Id` = 2 OR 1 = 0)", sql);
            // GROUP BY is added so that COUNT(*) beside plain columns is accepted; only that the
            // statement runs is checked.
            Main.Handler.ExecuteQuery(sql + " GROUP BY `Name`, `Age`");
        }

        [Fact]
        public void GenericSelectListsAllOrNothingSelected()
        {
            Assert.Equal("SELECT * FROM people, pets", new Database().Select().AllFrom().Table("people").Table("pets").ToString());
            Assert.Equal("SELECT * FROM people", new Database().Select().From().Table("people").ToString());
        }
    }
}
