/*
 * Collection of Schema entries, each added with a Schema tag and keyed by its name attribute;
 * CreateNewElement hands the parser empty instances to fill.
 */
using System.Configuration;

namespace PhantomDb.Config.Configuration
{
	[ConfigurationCollection(typeof(Schema), 
		AddItemName="Schema", 
		CollectionType=ConfigurationElementCollectionType.BasicMap)]
	public class Schemas : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new Schema();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			Schema schema = element as Schema;

			return schema.Name;
		}
	}
}
