/*
 * Holds string constants naming SQL dialects: Generic plus four specific database kinds.
 */
namespace PhantomDb.Core {
    public static class Dialects {
        public const string Generic = "Generic";
        public const string MySQL = "MySQL";
        public const string Oracle = "Oracle";
        public const string SQLite = "SQLite";
        public const string SQLServer = "SQLServer";
    }
}
