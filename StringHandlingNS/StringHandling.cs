using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace StringHandlingNS
{
	public class StringHandling
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsDigit(int _Ch)
		{
			// The unsigned cast makes any char below '0' wrap to a large value, so a single
			// comparison checks '0' to '9'.
			return (uint)(_Ch - 48) <= 9u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsDouble(string s)
		{
			if (s.Length == 0)
			{
				return false;
			}
			// A lone sign or dot is rejected here, because after stripping there would be nothing
			// left to check.
			if (s.Length == 1 && (uint)(s[0] - 48) > 9u)
			{
				return false;
			}
			if (s[0] == '-' || s[0] == '+')
			{
				s = s.Remove(0, 1);
			}
			// A sign followed by a lone dot has no digit either.
			if (s == ".")
			{
				return false;
			}
			int num = 0;
			while (num < s.Length)
			{
				if ((uint)(s[num] - 48) > 9u && s[num] != '.')
				{
					return false;
				}
				num++;
			}
			num = 0;
			int num2 = 0;
			while (num < s.Length)
			{
				if (s[num] == '.')
				{
					num2++;
					if (num2 > 1)
					{
						return false;
					}
				}
				num++;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsInteger(string s)
		{
			if (IsDouble(s) && s.IndexOf('.') == -1)
			{
				return true;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsPositive(string s)
		{
			if (IsDouble(s) && Convert.ToDouble(s) >= 0.0)
			{
				return true;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsPositiveInteger(string s)
		{
			if (IsDouble(s) && Convert.ToDouble(s) >= 0.0 && IsDouble(s) && s.IndexOf('.') == -1)
			{
				return true;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsBool(string s)
		{
			if (s != "True" && s != "False")
			{
				return false;
			}
			return true;
		}

		public static string FirstASCIIString()
		{
			// Builds chars 1 to 32, which are the control characters plus the space.
			char[] chars = new char[32];
			int num = 1;
			do
			{
				chars[num - 1] = (char)num;
				num++;
			}
			while (num < 33);
			return new string(chars);
		}

		public static string SetValueToString(string s, [MarshalAs(UnmanagedType.U2)] char Value, int Index)
		{
			// A '\0' value deletes the character at Index instead of replacing it. Index must be
			// less than the length of s.
			string s2 = (Value == '\0') ? "" : Value.ToString();
			s = s.Substring(0, Index) + s2 + s.Substring(Index + 1);
			return s;
		}

		public static string RemoveUnwanted(string s, string Unwanted)
		{
			string text = "";
			if (text != null)
			{
				text = FirstASCIIString() + Unwanted;
			}
			int num = s.IndexOfAny(text.ToCharArray());
			if (num >= 0)
			{
				do
				{
					s = s.Remove(num, 1);
					num = s.IndexOfAny(text.ToCharArray());
				}
				while (num >= 0);
			}
			return s;
		}

		public static int strrmstr(string _Str, string _StrSet)
		{
			int num = -2;
			if (_StrSet == "" || _Str == "")
			{
				return -1;
			}
			// Slot 0 holds -1 and the last used slot holds the string length, so each piece lies
			// strictly between two neighbouring bounds.
			int[] positions = new int[_StrSet.Length + 2];
			positions[0] = -1;
			int i = 0;
			int num2 = 0;
			if (0 < _StrSet.Length)
			{
				do
				{
					if (_StrSet[i] == ';')
					{
						positions[num2 + 1] = i;
						num2++;
					}
					i++;
				}
				while (i < _StrSet.Length);
			}
			positions[num2 + 1] = _StrSet.Length;
			int j = 0;
			if (0 <= num2)
			{
				do
				{
					int num3 = positions[j];
					// Overwriting positions[j] with a match index is fine, because each pass reads
					// only positions[j] and positions[j + 1] before writing. For "a;bc" the bounds
					// are [-1, 1, 4], giving the pieces "a" and "bc".
					string s = _StrSet.Substring(num3 + 1, positions[j + 1] - num3 - 1);
					if (s != "" && _Str.LastIndexOf(s) >= 0)
					{
						positions[j] = _Str.LastIndexOf(s);
					}
					else
					{
						positions[j] = -1;
					}
					j++;
				}
				while (j <= num2);
			}
			// Keeps the largest match index over all pieces. It starts at -2, so -1 is returned
			// when nothing matched.
			int num4 = 0;
			if (0 <= num2)
			{
				int num5;
				do
				{
					num5 = positions[num4];
					if (num5 > num)
					{
						num = num5;
					}
					num4++;
				}
				while (num4 <= num2);
			}
			if (num >= 0)
			{
				return num;
			}
			return -1;
		}
	}
}
