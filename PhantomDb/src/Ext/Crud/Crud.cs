/*
 * Implements ICrud<T> by forwarding each call to the Armador that the injected mapper returns for
 * typeof(T). SetMapper must run first, because until then mapper is null and any member that reads
 * A throws a NullReferenceException. Save picks Insert or Update from an existence check.
 * Overloads that take column names wrap them in EditValue or GetValue objects. The Get overloads
 * that take a row or a where string turn any exception into null.
 */
using PhantomDb.Armadores;
using PhantomDb.Core;
using PhantomDb.Entidades;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace PhantomDb.Ext.Crud
{
    public class Crud<T> : ICrudBase, ICrud<T> where T: class
    {
        public Type GetMappedType { get { return typeof(T); } }

        private IMapper mapper;

        /// <summary>
        /// Evaluated on every access, so each use asks the mapper again; nothing is cached in this
        /// class.
        /// </summary>
        protected virtual Armador A { get { return mapper.Map(typeof(T)); } }

        public Crud()
        {
            mapper = null;
        }

        /// <summary>
        /// Required before any data operation; CrudGen calls it right after constructing the
        /// instance.
        /// </summary>
        public void SetMapper(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public virtual DataSet ExecuteQuery(string sql)
        {
            return A.ExecuteQuery(sql);
        }

        public virtual DataSet ExecuteFunction(string name, params object[] args)
        {
            return A.ExecuteFunction(name, args);
        }


        /// <summary>
        /// A new row returns whatever Insert yields, while an existing row is updated in full and
        /// the same object is passed back.
        /// </summary>
        public virtual T Save(T row)
        {
            if (!Exists(row))
                return Insert(row);
            else
            {
                Update(row);
                return row;
            }
        }

        /// <summary>
        /// Uses the same existence test as Save(row); oldRow is used only on the update path.
        /// </summary>
        public virtual T Save(T row, T oldRow)
        {
            if (!Exists(row))
                return Insert(row);
            else
            {
                Update(row, oldRow);
                return row;
            }
        }

        public virtual T Insert(T row)
        {
             return (T)A.Insertar(row);
        }

        public virtual void Update(T row)
        {
            A.ModificarInstancia(row);
        }

        public virtual void Update(T row, T oldRow)
        {
            if (oldRow == null) Update(row); //si no es un cambio
            else
            {
                // A is read twice: cOld is bound to oldRow through AsociarYLeer, then c applies
                // row through ModificarCambiosInstancia with cOld as the reference.
                var cOld = A;
                var c = A;
                cOld.AsociarYLeer(oldRow);
                c.ModificarCambiosInstancia(row, cOld);
            }
        }

        public virtual void Update(T row, params EditValue[] values)
        {
            A.ModificarInstancia(row, values);
        }

        public virtual void Update(T row, params string[] columns)
        {
             // Each name becomes an EditValue and the EditValue overload does the work; an empty
             // array passes an empty EditValue array.
             var cols = new List<EditValue>(columns.Length);
             foreach (var column in columns)
                 cols.Add(new EditValue(column));

            Update(row, cols.ToArray());
        }


        public virtual bool Exists(T prerow)
        {
            return A.ExistsRow(prerow);
        }

        public virtual bool Exists(string where)
        {
            return A.Existe(where);
        }

        public virtual T Get(T preRow)
        {
            // Any exception is swallowed and default(T), which is null for a class T, is returned,
            // so callers see null for every failure.
            try
            {
                return (T)A.ObtenerInstancia(preRow);
            }
            catch { return default(T); }
        }

        public virtual T Get(T preRow, params string[] columns)
        {
            try
            {
                var cols = new List<GetValue>(columns.Length);
                foreach (var column in columns)
                    cols.Add(new GetValue(column));

                // One Armador is kept in c because preRow is bound to it first; CargarInstancia
                // then loads the GetValue columns and InstanciaAsociada returns the bound
                // instance.
                var c = A;
                c.AsociarYLeer(preRow);
                c.CargarInstancia(cols.ToArray());
                return (T)c.InstanciaAsociada;
            }
            catch { return default(T); }
        }

        public virtual T Get(string where)
        {
            try
            {
                return (T)A.CargarInstancia(where);
            }
            catch { return default(T); }
        }

        public virtual T Get(string where, params string[] columns)
        {
            try
            {
                var cols = new List<GetValue>(columns.Length);
                foreach (var column in columns)
                    cols.Add(new GetValue(column));

                return (T)A.CargarInstancia(where, cols.ToArray());
            }
            catch { return default(T); }
        }

        /// <summary>
        /// Unlike the other Get overloads, exceptions are not caught here and reach the caller.
        /// </summary>
        public virtual T GetFromFilter(T filter)
        {
            return (T)A.ObtenerInstanciaDeFiltro(filter);
        }

        public virtual List<T> List()
        {
            // Cast<T> throws InvalidCastException if any returned element is not a T.
            return A.CargarInstancias().Cast<T>().ToList();
        }

        public virtual List<T> List(string where)
        {
            return A.CargarInstancias(where).Cast<T>().ToList();
        }

        public virtual List<T> List(string where, params string[] columns)
        {
          // Column names are passed through as plain strings here, unlike Get and Update, which
          // wrap them first.
          return A.CargarInstancias(where, columns).Cast<T>().ToList();
        }

        public virtual List<T> ListDistinct(string where, params string[] columns)
        {
            return A.CargarInstanciasDistinct(where, columns).Cast<T>().ToList();
        }

        public virtual void Delete(T preRow)
        {
            A.Eliminar(preRow);
        }

        public virtual void Delete(string where)
        {
            A.EliminarMuchos(where);
        }
    }
}
