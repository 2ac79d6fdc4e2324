/*
 * Holds one process-wide environment and forwards schema lookups to it; only code in this assembly
 * can replace it.
 */
using PhantomDb.Core;
using System;

namespace PhantomDb.Config.App
{
	public static class PhantomConfig
	{
		
		private static Core.Environment environment;
		
		public static Core.Environment E {
			get {
				return environment;
			}
			internal set {
				
				environment = value;
				
			}
		}
		
		public static Schema Get (string val)
		{
			// Throws NullReferenceException until Save has assigned an environment.
			return E.Get (val);
		}
		
		public static void Parallel ()
		{
			environment = E;
		}
		
	}
}
