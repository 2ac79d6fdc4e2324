/*
 * Reads the app config section named Phantom for the base configurator and publishes the
 * configured environment through the static PhantomConfig holder.
 */
using PhantomDb.Core;
using PhantomDb.Config.Configuration;
using System.Configuration;

namespace PhantomDb.Config.App
{
	public class PhantomAppConfig : AbstractConfigurator
	 {
		
		protected override void Save(Core.Environment e){
				
			PhantomConfig.E = e; 
			
		}
		
		protected override Phantom GetSection ()
		{
			// The as cast yields null when the section is missing or has another type.
			return ConfigurationManager.GetSection("Phantom") as Phantom;
		}
			
	}
}
