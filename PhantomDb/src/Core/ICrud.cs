/*
 * Defines data access for rows of type T: raw SQL and function calls, saves, existence checks,
 * single and list reads, and deletes. Most operations come in two forms, one keyed by a sample row
 * and one by a where string, and some also take column names to limit what is read or written.
 */
using System.Collections.Generic;
using System.Data;

using PhantomDb.Entidades;
using PhantomDb.Armadores;
using PhantomDb.Core;

namespace PhantomDb.Core
{
    public interface ICrud<T>
    {
        DataSet ExecuteQuery(string sql);
        DataSet ExecuteFunction(string name, params object[] args);


        T Save(T row);
        T Save(T row, T oldRow);
        T Insert(T row);
        void Update(T row);
        void Update(T row, T oldRow);
        void Update(T row, params EditValue[] values);
        void Update(T row, params string[] columns);



        bool Exists(T prerow);
        bool Exists(string where);


        T Get(T preRow);
        T Get(T preRow, params string[] columns);
        T Get(string where);
        T Get(string where, params string[] columns);
        T GetFromFilter(T filter);


        List<T> List();
        List<T> List(string where);
        List<T> List(string where, params string[] columns);
        List<T> ListDistinct(string where, params string[] columns);


        void Delete(T preRow);
        void Delete(string where);
    }
}
