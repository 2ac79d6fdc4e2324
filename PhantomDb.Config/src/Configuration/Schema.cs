/*
 * One schema entry, read from the attributes of a Schema element. Name, connection and context are
 * required. Handler and traceFormat default to an empty string and traceSql to false.
 */
using System.Configuration;

namespace PhantomDb.Config.Configuration
{
	public class Schema : ConfigurationElement	{

		[ConfigurationProperty("name", IsRequired=true)]
		public string Name {
			get { return this["name"].ToString(); }
		}

		[ConfigurationProperty("connection", IsRequired=true)]
		public string Connection {
			get { return this["connection"].ToString(); }
		}

		[ConfigurationProperty("context", IsRequired=true)]
		public string Context {
			get { return this["context"].ToString(); }
		}

        /// <summary>
        /// The empty default passes parsing but is rejected by Configure, which requires a
        /// non-blank handler.
        /// </summary>
        [ConfigurationProperty("handler", IsRequired = false, DefaultValue = "")]
        public string Handler
        {
            get { return this["handler"].ToString(); }
        }

        [ConfigurationProperty("traceSql", IsRequired = false, DefaultValue = false)]
        public bool TraceSql
        {
            get { return (bool)this["traceSql"]; }
        }
        
        [ConfigurationProperty("traceFormat", IsRequired = false, DefaultValue = "")]
        public string TraceFormat
        {
            get { return this["traceFormat"].ToString(); }
        }
	}
}
