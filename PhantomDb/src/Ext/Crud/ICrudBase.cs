/*
 * Lets factories read a crud's mapped type and supply its mapper.
 */
using PhantomDb.Core;
using System;

namespace PhantomDb.Ext.Crud
{
    public interface ICrudBase
    {
        Type GetMappedType { get; }
        void SetMapper(IMapper mapper);
    }
}
