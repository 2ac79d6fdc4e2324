using System;

namespace PhantomDb.Entidades
{
	/// <summary>
	/// The table of an entity class; Esquema names the schema it lives in, when there are several.
	/// Without it the table is the class name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TablaAttribute : Attribute
	{
		public string Nombre { get; private set; }
		public string Esquema { get; set; }

		public TablaAttribute(string nombre)
		{
			Nombre = nombre;
		}
	}
}
