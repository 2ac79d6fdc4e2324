/*
 * Fluent select-list builder: add attributes, aliases or functions, then From continues to the
 * FROM clause.
 */
using PhantomDb.Core;
using System;

namespace PhantomDb.DataBases {
    public interface ISelect {
        ISelect Attribute( string name );
        ISelect AttributeAs( string name, string nick );
        ISelect Function( IFunction f );
        IFrom From();
    }
}
