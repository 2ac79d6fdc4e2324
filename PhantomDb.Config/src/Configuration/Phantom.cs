/*
 * Configuration section exposing the Schemas collection read from its "Schemas" child.
 */
using System.Configuration;

namespace PhantomDb.Config.Configuration
{
	public class Phantom : ConfigurationSection {

		[ConfigurationProperty("Schemas")]
		public Schemas Schemas {
			get { 
				return (Schemas)this["Schemas"];
			}
		}
	}
}
