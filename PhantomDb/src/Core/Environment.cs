using System.Collections.Generic;

namespace PhantomDb.Core {
    /// <summary>
    /// The schemas of one setup, by name.
    /// </summary>
    public class Environment : IEnvironment {
        public Dictionary<string, Schema> Schemas { get; private set; }

        public Environment() {
            this.Schemas = new Dictionary<string, Schema>();
        }

        public void Add( Schema schema ) {
            this.Schemas[schema.Name] = schema;
        }

        /// <summary>
        /// Null when no schema has that name.
        /// </summary>
        public Schema Get( string name ) {
            Schema schema;
            return this.Schemas.TryGetValue( name, out schema ) ? schema : null;
        }
    }
}
