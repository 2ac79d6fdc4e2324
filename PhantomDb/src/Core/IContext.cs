/*
 * Supplies date, datetime and time format strings plus the active Dialect.
 */
namespace PhantomDb.Core {
    public interface IContext {
        string DateFormat{get;}
        string DateTimeFormat{get;}
        string TimeFormat{get;}
        Dialect Dialect{get;}
    }
}
