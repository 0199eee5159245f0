// Stand-in for Boo.Lang.Runtime.RuntimeServices, the UnityScript runtime's helper, with the two
// members that the converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's string + value: the value's text joined on.</summary>
		public static string op_Addition(string left, object right) => left + Convert.ToString(right, System.Globalization.CultureInfo.InvariantCulture);

		/// <summary>UnityScript's ==: numbers by value across their types, else Equals.</summary>
		public static bool EqualityOperator(object left, object right)
		{
			if (left is IConvertible && right is IConvertible && !(left is string) && !(right is string) && IsNumber(left) && IsNumber(right))
				return Convert.ToDouble(left) == Convert.ToDouble(right);
			return Equals(left, right);
		}

		static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
	}
}
