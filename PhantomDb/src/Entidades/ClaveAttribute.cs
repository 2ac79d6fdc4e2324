using System;

namespace PhantomDb.Entidades
{
	/// <summary>
	/// Marks a property as part of the table's key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ClaveAttribute : Attribute
	{
	}
}
