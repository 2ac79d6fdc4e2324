/*
 * Gives fixed date, date-time and time formats, and a new generic Dialect on each read of Dialect.
 */
namespace PhantomDb.Core {
    public class GenericContext : IContext {
        public string DateFormat { get { return "yyyy-MM-dd"; } }
        public string DateTimeFormat { get { return "yyyy-MM-dd HH:mm:ss"; } }
        public string TimeFormat { get { return "HH:mm:ss"; } }

        public virtual Dialect Dialect {
            get { return new Dialect(); }
        }
    }
}
