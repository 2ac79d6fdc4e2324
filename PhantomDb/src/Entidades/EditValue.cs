namespace PhantomDb.Entidades
{
	/// <summary>
	/// A column to write in an update.
	/// </summary>
	public class EditValue
	{
		public string Columna { get; private set; }

		public EditValue(string columna)
		{
			Columna = columna;
		}
	}
}
