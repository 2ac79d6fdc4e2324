/*
 * Keeps a PhantomDb Environment in ASP.NET application state and passes schema lookups to it;
 * Parallel copies it into a static field for code running without a request.
 */
using System;
using System.Web;
using PhantomDb.Core;
using Environment = PhantomDb.Core.Environment;

namespace PhantomDb.Config.Web
{
    public class PhantomConfig
    {
        private const string PhantomApp = "phantom";
        private static Environment environment;

        public static Environment E
        {
            get
            {
                // With no current request, the static copy set by Parallel is returned; it stays
                // null until Parallel runs during a request.
                if (HttpContext.Current == null)
                {
                    return environment;
                }

                return HttpContext.Current.Application[PhantomApp] as Environment;
            }
            internal set { HttpContext.Current.Application[PhantomApp] = value; }
        }

        public static Schema Get(string val)
        {
            return E.Get(val);
        }

        public static void Parallel()
        {
            environment = E;
        }
    }
}
