/*
 * Creates crud objects through their parameterless constructor and injects a mapper, either a
 * given Schema or one chosen from an Environment. With several schemas, the type is first mapped
 * through the first schema to read its Esquema name, and the schema with that name replaces it
 * when e.Get finds one.
 */
using System;
using System.Linq;
using PhantomDb.Core;


namespace PhantomDb.Ext.Crud
{
    public class CrudGen : IDisposable
    {
        private Schema s;

        public CrudGen(Schema s)
        {
            this.s = s;
        }

        public T Gen<T>() where T : ICrudBase
        {
            return Gen<T>(s);
        }

        public static T Gen<T>(Schema s) where T : ICrudBase
        {
            T crud = Activator.CreateInstance<T>();
            crud.SetMapper(s);
            return crud;
        }

        public static T Gen<T>(PhantomDb.Core.Environment e) where T : ICrudBase
        {
            T crud = Activator.CreateInstance<T>();
            // With no schemas, the crud is returned without a mapper, so its data operations fail
            // until SetMapper is called.
            if(e.Schemas.Count > 0)
            {
                var type = crud.GetMappedType;
                IMapper mapper = e.Schemas.First().Value;

                if(e.Schemas.Count > 1)
                {
                    var armador = mapper.Map(type);
                    if (!string.IsNullOrEmpty(armador.Esquema))
                    {
                        IMapper schemaMapper = e.Get(armador.Esquema);
                        mapper = schemaMapper == null ? mapper : schemaMapper;
                    }
                }

                crud.SetMapper(mapper);
            }

            return crud;
        }


        public void Dispose()
        {
            
        }
    }
}
