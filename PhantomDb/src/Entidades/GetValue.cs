namespace PhantomDb.Entidades
{
	/// <summary>
	/// A column to read in a load.
	/// </summary>
	public class GetValue
	{
		public string Columna { get; private set; }

		public GetValue(string columna)
		{
			Columna = columna;
		}
	}
}
