/*
 * Three values, Ninguno, Origen and Destino, numbered from zero to two.
 */
namespace PhantomDb.Entidades
{
	public enum EnumDebil
	{
		Ninguno = 0,
		Origen = 1,
		Destino = 2
	}
}
