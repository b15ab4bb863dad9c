// Stand-in for UnityScript.Lang.UnityBuiltins: UnityScript's global parseInt/parseFloat.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// As UnityScript: int.Parse with the invariant culture ("12abc" or "" is a FormatException, not JS's NaN).
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		// A number is truncated toward zero.
		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
