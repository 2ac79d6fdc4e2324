/*
 * Reads the "Phantom" config section and builds a PhantomDb.Core.Environment holding one schema
 * per configured Schema element, then stores it in ASP.NET application state under "phantom". For
 * each element it resolves the context and handler types by name, creates them, and sets the
 * connection and trace options on the handler before calling Generate. Configure needs
 * HttpContext.Current to be set, and must run before PhantomMvc.E reads the environment back.
 */
using System;
using System.Configuration;
using PhantomDb.MVC.Configuration;
using System.Web.Configuration;
using PhantomDb.Core;

namespace PhantomDb.MVC {
    /// <summary>
    /// A class to configure Phantom in asp.net.
    /// </summary>
    public class PhantomConfigurator {
        #region Constants
        /// <summary>
        /// For intern the name is phantom.
        /// </summary>
        public const string PhantomApp = "phantom";
        #endregion

        /// <summary>
        /// Get the configuration of Web.config, instance all the try to load in application structure. Save and set in application PhantomMvc.E.
        /// </summary>
        public static void Configure(string path = null) {
            var section = WebConfigurationManager.GetSection("Phantom") as Phantom;

            // validate if have configuration.
            if (section == null || !section.ElementInformation.IsPresent) {
                // Raised when the section is missing from web.config or is declared but absent.
                throw new System.Exception("PhantomDv.MVC configuration error.");
            }

            var env = new PhantomDb.Core.Environment();

            string name, contextName, handlerName, connection;
            Type context, handler;

            PhantomDb.Core.Schema schema;

            foreach (PhantomDb.MVC.Configuration.Schema s in section.Schemas)
            {
                name = s.Name;
                contextName = s.Context;
                handlerName = s.Handler;
                connection = s.Connection;

                // The config attribute defaults to an empty string, so an omitted handler is
                // rejected here before any type is loaded.
                if (string.IsNullOrWhiteSpace(handlerName))
                    throw new ConfigurationErrorsException("Error, the database handler can't be null or empty.");

                schema = new PhantomDb.Core.Schema(name);

                // "generic" in any letter case selects GenericContext; any other value is loaded
                // by type name.
                context = contextName.ToLower().Equals("generic") ? typeof(GenericContext) : Type.GetType(contextName);
                handler = Type.GetType(handlerName);

                schema.Context = Activator.CreateInstance(context) as IContext;
                schema.Handler = Activator.CreateInstance(handler) as DataBaseHandler;
                schema.Handler.Connection = connection;

                schema.Handler.TraceSql = s.TraceSql;
                // An empty format leaves whatever TraceFormat the handler already has.
                if (!string.IsNullOrWhiteSpace(s.TraceFormat))
                    schema.Handler.TraceFormat = s.TraceFormat;
                schema.Generate();

                env.Add(schema);
            }

            System.Web.HttpContext.Current.Application[PhantomApp] = env;
        }
    }
}
