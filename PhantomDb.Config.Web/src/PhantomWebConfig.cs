/*
 * Reads the Phantom section from web.config, turns an app-relative "~/" path in a connection
 * string into a physical server path, and saves the resulting Environment into application state
 * through PhantomConfig.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Web;
using PhantomDb.Config.Configuration;
using PhantomDb.Core;
using Cfg = PhantomDb.Config.Configuration;
using System.Web.Configuration;
using Environment = PhantomDb.Core.Environment;

namespace PhantomDb.Config.Web
{
    public class PhantomWebConfig : AbstractConfigurator
    {
        public override string ParseConnectionString(string connection)
        {
            string result = base.ParseConnectionString(connection);

            if (result.Contains("~/"))
            {
                // Only the first "~/" is mapped, up to the next semicolon or the end of the
                // string, so "Data Source=~/App_Data/x.db;Mode=1" maps "~/App_Data/x.db"; MapPath
                // needs a current HTTP request.
                int start = result.IndexOf("~/");
                int end = result.IndexOf(";", start);

                string relative;
                if (end == -1)
                {
                    relative = result.Substring(start);
                }else{
                    relative = result.Substring(start, end - start);
                }
                
                string mapped = HttpContext.Current.Server.MapPath(relative);
                result = result.Replace(relative, mapped);
            }

            return result;
        }

        protected override Cfg.Phantom GetSection()
        {
            return WebConfigurationManager.GetSection("Phantom") as Cfg.Phantom;
        }

        protected override void Save(Environment e)
        {
            PhantomConfig.E = e;
        }
    }
}
