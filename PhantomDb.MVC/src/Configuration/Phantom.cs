using System.Configuration;

namespace PhantomDb.MVC.Configuration {
    /// <summary>
    /// The segment for phantom, required inside web.config.
    /// </summary>
    public class Phantom : ConfigurationSection {
        #region Accessores

        /// <summary>
        /// Collection of schemas found in the config *not null*.
        /// </summary>
        [ConfigurationProperty("Schemas")]
        public Schemas Schemas {
            get {
                // The section always gives back a collection object, which is empty when no
                // Schemas element is present.
                return (Schemas)base ["Schemas"];
            }
        }

        #endregion
    }

    /// <summary>
    /// A collection of schemas.
    /// </summary>
    [ConfigurationCollection(typeof(Schema), AddItemName = "Schema", CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class Schemas : ConfigurationElementCollection {
        protected override System.Configuration.ConfigurationElement CreateNewElement() {
            return new Schema();
        }

        /// <summary>
        /// Entries are keyed by name, so within the BasicMap, schemas that share a name map to the
        /// same key.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) {
            var elem = element as Schema;

            return elem.Name;
        }
    }

    /// <summary>
    /// A config element like NHibernate.
    /// </summary>
    public class Schema : ConfigurationElement {
        #region Accessors

        /// <summary>
        /// [required] The schema name
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name {
            get {
                // The name is required and read with ToString, so a missing attribute is reported
                // by the configuration system rather than coming through as null here.
                return base["name"].ToString();
            }
        }

        /// <summary>
        /// [required] The connection to the schema.
        /// </summary>
        [ConfigurationProperty("connection", IsRequired = true)]
        public string Connection {
            get {
                return base["connection"].ToString();
            }
        }

        /// <summary>
        /// [required] The context of the schema.
        /// </summary>
        [ConfigurationProperty("context", IsRequired = true)]
        public string Context {
            get {
                return base["context"].ToString();
            }
        }

        /// <summary>
        /// [required] The handler of the entities.
        /// </summary>
        [ConfigurationProperty("handler", IsRequired = false, DefaultValue = "")]
        public string Handler {
            // The summary says required, but the attribute is optional with an empty default;
            // PhantomConfigurator rejects the empty value.
            get {
                return base["handler"].ToString();
            }
        }

        /// <summary>
        /// [optional] sets if all sql will be showned int console logger.
        /// </summary>
        [ConfigurationProperty("traceSql", IsRequired = false, DefaultValue = false)]
        public bool TraceSql {
            get {
                // The cast is valid because the property's default is a bool, so the configuration
                // system converts the attribute to bool.
                return (bool) base["traceSql"];
            }
        }

        /// <summary>
        /// [optional] TraceSql should be true to trace.
        /// </summary>
        [ConfigurationProperty("traceFormat", IsRequired = false, DefaultValue = "")]
        public string TraceFormat {
            // The default is an empty string, which the configurator treats as meaning no format
            // was set.
            get {
                return base["traceFormat"].ToString();
            }
        }

        #endregion
    }
}
