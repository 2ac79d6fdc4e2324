/*
 * Builds a core Environment from a configuration section that subclasses supply through GetSection
 * and persist through Save. Configure walks each schema element, expands placeholders in its
 * connection string, resolves the context and handler types by name, instantiates them, sets
 * connection and tracing on the handler, calls Generate and adds the schema. Any failure throws
 * before Save runs.
 */
using System;
using System.Configuration;
using Models = PhantomDb.Core;
using PhantomDb.Config.Configuration;

namespace PhantomDb.Config
{
	public abstract class AbstractConfigurator
	{
		protected abstract Phantom GetSection();
		protected abstract void Save(PhantomDb.Core.Environment e);
	  
		/// <summary>
		/// Replaces $(current_dir) with the process working directory and $(app_data) with the
		/// user's application data folder, so "$(app_data)\db.sdf" becomes that folder path
		/// followed by \db.sdf.
		/// </summary>
		public virtual string ParseConnectionString(string connection)
		{
			string result = connection;

			result = result.Replace("$(current_dir)", Environment.CurrentDirectory);
			result = result.Replace("$(app_data)", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

			return result;
		}

		public void Configure(string path = null) {
			var configuration = GetSection();

			// A missing section, or one absent from the config file, stops configuration before
			// any schema is built.
			if (configuration == null || !configuration.ElementInformation.IsPresent)
			{
				throw new Exception("PhantomDv.MVC configuration error.");
			}

			var environment = new Models.Environment();

			foreach(Schema schema in configuration.Schemas)								
			{
				var name = schema.Name;
				var context = schema.Context;
                var handler = schema.Handler;
				var connection = schema.Connection;
				
				connection = this.ParseConnectionString(connection);

                if (String.IsNullOrWhiteSpace(handler))
                {
                    throw new ConfigurationErrorsException("Error, the database handler can't be null or empty.");
                }

				var phantomSchema 			= new Models.Schema(name);
				// "generic" matches in any letter case; other names go to Type.GetType, which
				// returns null when a type can't be resolved, hence the checks below.
				var contextType 			= context.ToLower().Equals("generic") ? typeof(Models.GenericContext) : Type.GetType(context);
				var handlerType				= Type.GetType(handler);                

                if (contextType == null)
                {
                    throw new System.Exception("No se ha podido generar el contexto " + context);
                }

                if (handlerType == null)
                {
                    throw new System.Exception("No se ha podido generar el manejador " + handler);
                }
                
				phantomSchema.Context 		= Activator.CreateInstance(contextType) as Models.IContext;
                phantomSchema.Handler       = Activator.CreateInstance(handlerType) as DataBaseHandler;
                phantomSchema.Handler.Connection = connection;
                phantomSchema.Handler.TraceSql = schema.TraceSql;

                // A blank format leaves the handler's own value untouched.
                if (!String.IsNullOrWhiteSpace(schema.TraceFormat))
                {
                    phantomSchema.Handler.TraceFormat = schema.TraceFormat;
                }
				
				phantomSchema.Generate();
				environment.Add(phantomSchema);
			}
			
			// Reached only after every schema is built without throwing.
			Save(environment);
		}
	}
}
