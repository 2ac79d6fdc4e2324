/*
 * Fluent WHERE clause: And and Or chain conditions, while Equals and Like return condition
 * strings.
 */
using PhantomDb.Core;

namespace PhantomDb.DataBases {
    public interface IWhere {
        IWhere And( string a, string b );
        IWhere Or( string a, string b );
        string Equals( string a, string b );
        string Like( string a, string b );
    }
}
