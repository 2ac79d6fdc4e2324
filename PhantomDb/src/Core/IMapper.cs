/*
 * Produces an Armador for a given Type through its single method Map.
 */
using System;
using PhantomDb.Armadores;
using PhantomDb.Entidades;

namespace PhantomDb.Core {
    public interface IMapper {
        Armador Map( Type t );
    }
}
