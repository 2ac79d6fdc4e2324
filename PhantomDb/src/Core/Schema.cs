using System;
using PhantomDb.Armadores;

namespace PhantomDb.Core {
    /// <summary>
    /// One database: its context, its handler, and the dialect that Generate takes from the context.
    /// </summary>
    public class Schema : IMapper {
        public string Name { get; private set; }
        public IContext Context { get; set; }
        public DataBaseHandler Handler { get; set; }
        public Dialect Dialect { get; private set; }

        public Schema( string name ) {
            this.Name = name;
        }

        public void Generate() {
            this.Dialect = this.Context.Dialect;
        }

        public Armador Map( Type t ) {
            return new Armador( t, this.Handler, this.Dialect );
        }
    }
}
