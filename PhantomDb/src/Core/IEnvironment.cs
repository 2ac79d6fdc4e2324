/*
 * Internal registry that stores Schema objects and looks them up by name.
 */
using PhantomDb.Core;

namespace PhantomDb.Core {
    internal interface IEnvironment {

        void Add( Schema schema );

        Schema Get( string name );
    }
}
