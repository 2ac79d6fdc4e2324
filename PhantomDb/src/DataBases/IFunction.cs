/*
 * Named SQL function that Select writes into its select list through ToString.
 */
using PhantomDb.Core;

namespace PhantomDb.DataBases
{
    public interface IFunction
    {
        string Name { get; }
        string ToString();
    }
}
