// Stand-in for the Boo.Lang runtime: the RuntimeServices helpers that compiled UnityScript calls for untyped values.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// As Boo: the value itself when it already fits, a numeric conversion between numbers, a user-defined
		// implicit conversion if one exists, else the value unchanged (the caller's cast then fails).
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			TypeCode from = Type.GetTypeCode(value.GetType());
			TypeCode to = Type.GetTypeCode(toType);
			if (IsPromotable(from) && IsPromotable(to))
			{
				if (to >= TypeCode.Char && to <= TypeCode.UInt64 && from >= TypeCode.Single)
				{
					value = decimal.Truncate(Convert.ToDecimal(value, CultureInfo.InvariantCulture)); // a cast: 2.7 -> 2
				}
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			}
			MethodInfo op = FindImplicit(toType, value.GetType(), toType) ?? FindImplicit(value.GetType(), value.GetType(), toType);
			return op != null ? op.Invoke(null, new object[] { value }) : value;
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + Str(rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return Str(lhs) + rhs;
		}

		public static int UnboxInt32(object value)
		{
			if (value is int)
			{
				return (int)value;
			}
			return Promotable(value).ToInt32(null);
		}

		public static bool UnboxBoolean(object value)
		{
			if (value is bool)
			{
				return (bool)value;
			}
			return Promotable(value).ToBoolean(null);
		}

		// As Boo: numbers compare by value across types (1 == 1.0f), anything else by Equals either way round.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
			{
				return true;
			}
			if (lhs == null)
			{
				return rhs.Equals(null);
			}
			if (rhs == null)
			{
				return lhs.Equals(null);
			}
			TypeCode l = Type.GetTypeCode(lhs.GetType());
			TypeCode r = Type.GetTypeCode(rhs.GetType());
			if (IsNumeric(l) && IsNumeric(r))
			{
				if (l == TypeCode.Single || l == TypeCode.Double || r == TypeCode.Single || r == TypeCode.Double)
				{
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				}
				return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		private static string Str(object o)
		{
			IFormattable f = o as IFormattable;
			return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : (o == null ? null : o.ToString());
		}

		// Boo refuses to unbox anything but numbers and booleans (a string "5" is an InvalidCastException).
		private static IConvertible Promotable(object value)
		{
			IConvertible c = (IConvertible)value;
			if (!IsPromotable(c.GetTypeCode()))
			{
				throw new InvalidCastException("Cannot unbox " + value.GetType() + " as a number.");
			}
			return c;
		}

		private static bool IsNumeric(TypeCode code)
		{
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		private static bool IsPromotable(TypeCode code)
		{
			return code >= TypeCode.Boolean && code <= TypeCode.Decimal;
		}

		private static MethodInfo FindImplicit(Type owner, Type from, Type to)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if (m.Name != "op_Implicit" || !to.IsAssignableFrom(m.ReturnType))
				{
					continue;
				}
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from))
				{
					return m;
				}
			}
			return null;
		}
	}
}
