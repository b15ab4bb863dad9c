// Stand-in for UnityScript.Lang.UnityRuntimeServices: how compiled UnityScript runs `for (x in something)`.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		private static readonly object[] Nothing = new object[0];

		// The loop's enumerator: an enumerator itself, or what an IEnumerable (an Array, a Transform's children) gives.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
			{
				return Nothing.GetEnumerator();
			}
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
			{
				return enumerator;
			}
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
			{
				return enumerable.GetEnumerator();
			}
			throw new InvalidOperationException("Cannot enumerate a " + obj.GetType() + ".");
		}

		// Write-back of the loop variable into a list of value types; the game only loops over objects
		// (Transforms), so there is nothing to write back.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
