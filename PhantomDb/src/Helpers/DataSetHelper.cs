using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace PhantomDb.Helpers {
    public static class DataSetHelper {
        /// <summary>
        /// True only when the first table exists with zero rows; a null dataset or one with no
        /// tables counts as not empty.
        /// </summary>
        public static bool IsEmpty( DataSet ds ) {
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 0;
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado</returns>
        public static object GetFirstValue( DataSet ds ) {
            // Throws when there is no table, no row or no column; callers should check IsEmpty
            // first.
            return ds.Tables[0].Rows[0].ItemArray[0];
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado</returns>
        public static object GetValue( DataSet ds ) {
            // Same cell as GetFirstValue; the typed helpers below all read through this one.
            return ds.Tables[0].Rows[0].ItemArray[0];
        }
        
        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado interpretado como string</returns>
        public static string GetValueAsString( DataSet ds ) {
            // A null cell becomes the string of a NUL char rather than an empty string; a DBNull
            // cell gives its own ToString.
            return (GetValue( ds ) ?? '\0').ToString();
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado interpretado como entero de 32 bits</returns>
        public static int GetValueAsInt32( DataSet ds ) {
            object val = GetValue( ds );
            // Parses the text form, so a decimal value such as 3.5 or a DBNull cell throws
            // FormatException.
            return val == null ? 0 : int.Parse( val.ToString() );
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado interpretado como float</returns>
        public static float GetValueAsFloat( DataSet ds ) {
            object val = GetValue( ds );
            // A comma is turned into a dot before an invariant parse, so "3,5" and "3.5" both give
            // 3.5; a value with thousands separators would not parse as meant.
            return val == null ? 0 : float.Parse( val.ToString().Replace( ',', '.' ), CultureInfo.InvariantCulture.NumberFormat );
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado interpretado como double</returns>
        public static double GetValueAsDouble( DataSet ds ) {
            object val = GetValue( ds );
            // Same comma-to-dot rule as the float version, e.g. "1,25" gives 1.25.
            return val == null ? 0 : double.Parse( val.ToString().Replace( ',', '.' ), CultureInfo.InvariantCulture.NumberFormat );
        }

        /// <summary>
        /// Devuelve el ItemArray 0 de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>El valor de la celda [0,0] del resultado interpretado como booleano</returns>
        public static bool GetValueAsBoolean( DataSet ds ) {
            // Any text other than "0" or "false" (any case) counts as true, including an empty or
            // null cell.
            string val = GetValueAsString( ds ).ToLower();
            return !( val.Equals( "0" ) || val.Equals( "false" ) );
        }

        /// <summary>
        /// Devuelve la primera columna del dataset en un array
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>Una columna del resultado</returns>
        public static object[] GetFirstColumn( DataSet ds ) {
            return GetColumn( ds, 0 );
        }

        /// <summary>
        /// Devuelve la columna especificada del dataset en un array
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <param name="columna">Índice de la columa en el resultado</param>
        /// <returns>Columna requerida del resultado</returns>
        public static object[] GetColumn( DataSet ds, int columna ) {
            // One entry per row of the first table; an index past the last column throws.
            List<object> ret = new List<object>();
            foreach ( DataRow row in ds.Tables[0].Rows ) {
                ret.Add( row.ItemArray[columna] );
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Devuelve el ItemArray de la primera fila del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>Primera fila del resultado</returns>
        public static object[] GetFirstRow( DataSet ds ) {
            // Returns the row's ItemArray, a fresh copy, so changes to it do not touch the
            // DataRow.
            return ds.Tables[0].Rows[0].ItemArray;
        }

        /// <summary>
        /// Devuelve ItemArray con las filas del dataset
        /// </summary>
        /// <param name="ds">Dataset a interpretar</param>
        /// <returns>Todo el resultado en un List<object[]></returns>
        public static List<object[]> GetValues( DataSet ds ) {
            // An empty first table gives an empty list; other tables in the dataset are ignored.
            List<object[]> ret = new List<object[]>();
            foreach ( DataRow row in ds.Tables[0].Rows ) {
                ret.Add( row.ItemArray );
            }
            return ret;
        }

    }
}
