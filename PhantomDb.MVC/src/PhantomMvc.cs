using System;
using System.Web;
using PhantomDb.Core;

namespace PhantomDb.MVC {
    /// <summary>
    /// A easy class to connect, business and other..
    /// </summary>
    public class PhantomMvc {
        #region Accessors

        /// <summary>
        /// A easy get for the environment.
        /// </summary>
        public static PhantomDb.Core.Environment E {
            get {
                // Returns null when Configure has not run, or when the stored value is not an
                // Environment.
                return HttpContext.Current.Application[PhantomConfigurator.PhantomApp] as PhantomDb.Core.Environment;
            }
        }

        #endregion

        /// <summary>
        /// Easy, fast and boostable dinamic methods to get a schema connections.
        /// </summary>
        /// <param name="val">The schema.</param>
        /// <returns>A schema if found.</returns>
        public static Schema Get(string val) {
            // If E is null, this call throws, so Configure must run first.
            return E.Get(val);
        }
    }
}
