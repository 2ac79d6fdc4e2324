/*
 * Builds and runs parameterized SQL for one entity class through a DataBaseHandler, and copies
 * result rows back into instances by reflection. Each public method builds its text from the
 * shared helpers Igualdades, Claves, Lista and Where. Those helpers collect the values in one args
 * list that Parametro numbers @p0, @p1, ... in the order the text is built, and the text and
 * values then go to the handler together. AsociarYLeer keeps a snapshot of an instance's values.
 * CargarInstancia(GetValue[]) uses that snapshot as the key, and ModificarCambiosInstancia reads
 * it from the old Armador, so AsociarYLeer must be called on those Armadores first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PhantomDb.Core;
using PhantomDb.Entidades;
using PhantomDb.Helpers;

namespace PhantomDb.Armadores {
    /// <summary>
    /// Maps an entity class to its table: [Tabla] on the class (else the class name), [Clave] on
    /// its key properties, a column for each public read-write property, named as the property.
    /// Every value goes to the SQL as a parameter; a where text of the caller's is used as given.
    /// </summary>
    public class Armador {
        private Type tipo;
        private DataBaseHandler handler;
        private Dialect dialect;
        private string tabla;
        private PropertyInfo[] columnas;
        /// <summary>
        /// Snapshot of property values by name, set only by AsociarYLeer and null until then.
        /// </summary>
        private Dictionary<string, object> valores;

        public string Esquema { get; private set; }
        public object InstanciaAsociada { get; private set; }

        public Armador( Type tipo, DataBaseHandler handler, Dialect dialect ) {
            this.tipo = tipo;
            this.handler = handler;
            this.dialect = dialect;
            TablaAttribute t = tipo.GetCustomAttribute<TablaAttribute>();
            // The table name goes through the dialect's table format, so "books" stays books with
            // the generic "{0}"; Esquema is only kept and is not put into the name.
            this.tabla = string.Format( dialect.FormatTable, t == null ? tipo.Name : t.Nombre );
            this.Esquema = t == null ? null : t.Esquema;
            // Every public instance property with both a getter and a setter becomes a column, key
            // ones included, in the order GetProperties gives; that order fixes the column order
            // of INSERT and full SELECT.
            this.columnas = tipo.GetProperties( BindingFlags.Public | BindingFlags.Instance ).Where( p => p.CanRead && p.CanWrite ).ToArray();
        }

        public DataSet ExecuteQuery( string sql ) {
            return this.handler.ExecuteQuery( sql );
        }

        public DataSet ExecuteFunction( string name, object[] args ) {
            // Each argument gets a numbered placeholder: phantom_add with args 2 and 3 runs SELECT
            // phantom_add(@p0, @p1), while the name itself goes into the text as given.
            string parametros = string.Join( ", ", args.Select( ( a, i ) => "@p" + i ) );
            return this.handler.ExecuteQuery( "SELECT " + name + "(" + parametros + ")", args );
        }

        public object Insertar( object row ) {
            var args = new List<object>();
            // Parametro appends each value to args while the columns are walked, so the nth
            // placeholder matches the nth column listed below, e.g. books gives (Id, Title, Year)
            // VALUES (@p0, @p1, @p2).
            string valores = string.Join( ", ", this.columnas.Select( p => Parametro( args, p.GetValue( row ) ) ) );
            this.handler.ExecuteQuery( "INSERT INTO " + this.tabla + " (" + this.Lista( this.columnas.Select( p => p.Name ) ) + ") VALUES (" + valores + ")", args.ToArray() );
            // Returns the instance it was given; nothing from the database is read back into it.
            return row;
        }

        /// <summary>
        /// Writes every column but the key, finding the row by its key.
        /// </summary>
        public void ModificarInstancia( object row ) {
            this.Modificar( this.columnas.Where( p => !EsClave( p ) ), p => p.GetValue( row ), p => p.GetValue( row ) );
        }

        public void ModificarInstancia( object row, EditValue[] values ) {
            // Each EditValue must name a property, since Propiedad throws otherwise; both the new
            // values and the key come from row, so the row is found by its current key.
            this.Modificar( values.Select( v => this.Propiedad( v.Columna ) ), p => p.GetValue( row ), p => p.GetValue( row ) );
        }

        /// <summary>
        /// Keeps the instance and the values it holds now.
        /// </summary>
        public void AsociarYLeer( object row ) {
            this.InstanciaAsociada = row;
            this.valores = this.columnas.ToDictionary( p => p.Name, p => p.GetValue( row ) );
        }

        /// <summary>
        /// Writes the columns whose values differ from those the old Armador read, finding the row by
        /// the old key.
        /// </summary>
        public void ModificarCambiosInstancia( object row, Armador anterior ) {
            // Compares with object.Equals against the snapshot of the old Armador, which therefore
            // must have been through AsociarYLeer; key columns that changed are included as well.
            var cambios = this.columnas.Where( p => !object.Equals( p.GetValue( row ), anterior.valores[p.Name] ) );
            // The key comes from the old values: old Id 1, new Id 7 and a new Name give SET Id =
            // @p0, Name = @p1 WHERE Id = @p2 with args 7, the new name and 1, and unchanged
            // columns such as Age are not written.
            this.Modificar( cambios, p => p.GetValue( row ), p => anterior.valores[p.Name] );
        }

        public bool ExistsRow( object row ) {
            var args = new List<object>();
            return this.Existe( this.Claves( p => p.GetValue( row ), args ), args );
        }

        public bool Existe( string where ) {
            return this.Existe( where, new List<object>() );
        }

        public object ObtenerInstancia( object preRow ) {
            var args = new List<object>();
            // Key values are read from preRow and every column is selected; with no matching row
            // the [0] throws ArgumentOutOfRangeException.
            return this.Leer( this.Todas(), this.Claves( p => p.GetValue( preRow ), args ), args, null )[0];
        }

        /// <summary>
        /// Reads the given columns of the associated instance's row into it.
        /// </summary>
        public object CargarInstancia( GetValue[] columns ) {
            var args = new List<object>();
            // Key values come from the snapshot, not the instance, so a key changed on the
            // instance after AsociarYLeer still finds the original row.
            string claves = this.Claves( p => this.valores[p.Name], args );
            // Passing InstanciaAsociada makes Leer set the read columns on that object instead of
            // a new one; its other properties keep their values.
            return this.Leer( this.Lista( columns.Select( c => c.Columna ) ), claves, args, this.InstanciaAsociada )[0];
        }

        public object CargarInstancia( string where ) {
            // The where text goes into the SQL as given, and no matching row makes [0] throw.
            return this.CargarInstancias( where )[0];
        }

        public object CargarInstancia( string where, GetValue[] columns ) {
            return this.CargarInstancias( where, columns.Select( c => c.Columna ).ToArray() )[0];
        }

        /// <summary>
        /// The first row equal to the filter in each column it sets (not null, nor the type's
        /// default); null when none is.
        /// </summary>
        public object ObtenerInstanciaDeFiltro( object filter ) {
            var args = new List<object>();
            var dados = this.columnas.Where( p => {
                object valor = p.GetValue( filter );
                // Activator.CreateInstance of a Nullable type gives null, so on an int? a 0 still
                // counts as set, while on an int or an enum 0 does not; Person { Age = 30 }
                // therefore filters on Age alone.
                return valor != null && !( p.PropertyType.IsValueType && valor.Equals( Activator.CreateInstance( p.PropertyType ) ) );
            } );
            // With no property set the condition is empty, no WHERE is written and the table's
            // first row comes back; FirstOrDefault gives null when no row matches.
            return this.Leer( this.Todas(), this.Igualdades( dados, p => p.GetValue( filter ), args, " AND " ), args, null ).FirstOrDefault();
        }

        public List<object> CargarInstancias() {
            return this.CargarInstancias( null );
        }

        public List<object> CargarInstancias( string where ) {
            return this.Leer( this.Todas(), where, new List<object>(), null );
        }

        public List<object> CargarInstancias( string where, string[] columns ) {
            return this.Leer( this.Lista( columns ), where, new List<object>(), null );
        }

        public List<object> CargarInstanciasDistinct( string where, string[] columns ) {
            // DISTINCT goes in front of the column list, e.g. SELECT DISTINCT Mood FROM ..., and
            // each distinct row becomes a new instance with only those columns set.
            return this.Leer( "DISTINCT " + this.Lista( columns ), where, new List<object>(), null );
        }

        public void Eliminar( object row ) {
            var args = new List<object>();
            // Claves throws before any DELETE when the type has no [Clave], so deleting by
            // instance never runs without a key condition.
            this.EliminarMuchos( this.Claves( p => p.GetValue( row ), args ), args );
        }

        public void EliminarMuchos( string where ) {
            // A null or blank where leaves out the WHERE, so every row of the table is deleted.
            this.EliminarMuchos( where, new List<object>() );
        }

        private void EliminarMuchos( string where, List<object> args ) {
            this.handler.ExecuteQuery( "DELETE FROM " + this.tabla + Where( where ), args.ToArray() );
        }

        private bool Existe( string where, List<object> args ) {
            // True when the count in the result is above zero.
            return DataSetHelper.GetValueAsInt32( this.handler.ExecuteQuery( "SELECT COUNT(*) FROM " + this.tabla + Where( where ), args.ToArray() ) ) > 0;
        }

        private void Modificar( IEnumerable<PropertyInfo> cambios, Func<PropertyInfo, object> valor, Func<PropertyInfo, object> clave ) {
            var args = new List<object>();
            string sets = this.Igualdades( cambios, valor, args, ", " );
            // No column to write, e.g. nothing changed, so no statement is sent.
            if ( sets.Length == 0 )
                return;
            // Claves runs after the SET text and appends to the same args, so the key placeholders
            // continue the numbering, e.g. SET Name = @p0 WHERE Id = @p1.
            this.handler.ExecuteQuery( "UPDATE " + this.tabla + " SET " + sets + Where( this.Claves( clave, args ) ), args.ToArray() );
        }

        /// <summary>
        /// Runs the SELECT and sets each column it gives on the instance, or on a new one per row.
        /// </summary>
        private List<object> Leer( string columnas, string where, List<object> args, object instancia ) {
            DataSet ds = this.handler.ExecuteQuery( "SELECT " + columnas + " FROM " + this.tabla + Where( where ), args.ToArray() );
            var lista = new List<object>();
            foreach ( DataRow fila in ds.Tables[0].Rows ) {
                // Given an instance, every row writes into that one object; otherwise each row
                // gets a new one, which needs a parameterless constructor.
                object item = instancia ?? Activator.CreateInstance( this.tipo );
                foreach ( DataColumn columna in ds.Tables[0].Columns ) {
                    // Each result column must match a property name exactly; a column such as
                    // COUNT(*) makes First throw InvalidOperationException.
                    PropertyInfo p = this.Propiedad( columna.ColumnName );
                    p.SetValue( item, Convertir( fila[columna], p.PropertyType ) );
                }
                lista.Add( item );
            }
            return lista;
        }

        private static object Convertir( object valor, Type tipo ) {
            if ( valor is DBNull )
                return null;
            Type t = Nullable.GetUnderlyingType( tipo ) ?? tipo;
            // DBNull becomes null; for a Nullable type the underlying type is used, an enum is
            // built from the stored number (2 gives Mood.Angry in the tests), and anything else
            // goes through Convert.ChangeType with the invariant culture.
            return t.IsEnum ? Enum.ToObject( t, valor ) : Convert.ChangeType( valor, t, CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// The key condition; an entity with no [Clave] has none, and would reach every row.
        /// </summary>
        private string Claves( Func<PropertyInfo, object> valor, List<object> args ) {
            if ( !this.columnas.Any( EsClave ) )
                throw new InvalidOperationException( this.tipo.Name + " has no [Clave] property." );
            // Several [Clave] properties are joined with AND, each with its own placeholder.
            return this.Igualdades( this.columnas.Where( EsClave ), valor, args, " AND " );
        }

        private string Igualdades( IEnumerable<PropertyInfo> props, Func<PropertyInfo, object> valor, List<object> args, string separador ) {
            // Each piece is column = placeholder, e.g. Name = @p0, Age = @p1 joined by the
            // separator; an empty props gives an empty string.
            return string.Join( separador, props.Select( p => this.Columna( p.Name ) + " = " + Parametro( args, valor( p ) ) ) );
        }

        private static string Parametro( List<object> args, object valor ) {
            args.Add( valor );
            // The placeholder number is the value's index in args, which keeps the text and the
            // array sent to the handler aligned only while one list serves the whole statement.
            return "@p" + ( args.Count - 1 );
        }

        private static bool EsClave( PropertyInfo p ) {
            return p.IsDefined( typeof( ClaveAttribute ) );
        }

        private static string Where( string where ) {
            // Null, empty or whitespace gives no WHERE clause at all.
            return string.IsNullOrWhiteSpace( where ) ? "" : " WHERE " + where;
        }

        private PropertyInfo Propiedad( string columna ) {
            return this.columnas.First( p => p.Name == columna );
        }

        private string Columna( string nombre ) {
            // The dialect's attribute format wraps the name, with backticks in the MySQL one as
            // the tests show, and leaves it unchanged in the generic one.
            return string.Format( this.dialect.FormatAttribute, nombre );
        }

        private string Lista( IEnumerable<string> nombres ) {
            return string.Join( ", ", nombres.Select( this.Columna ) );
        }

        private string Todas() {
            return this.Lista( this.columnas.Select( p => p.Name ) );
        }
    }
}
