/*
 * Static helpers that test whether strings look like numbers or booleans, and that edit strings
 * one character at a time. IsInteger and the positive checks build on IsDouble's format test, and
 * RemoveUnwanted builds its removal set from FirstASCIIString.
 */
using System;

namespace StringHandlingNS
{
	public class StringHandling
	{
		public static bool IsDigit(int _Ch)
		{
			// Chars below '0' wrap to large unsigned values, so one comparison covers '0' through
			// '9'.
			return (uint)(_Ch - 48) <= 9u;
		}

		public static bool IsDouble(string s)
		{
			if (s.Length == 0)
			{
				return false;
			}
			if (s.Length == 1 && !IsDigit(s[0]))
			{
				return false;
			}
			// Only one leading sign is stripped, so "+-1" fails later on the '-'.
			if (s[0] == '-' || s[0] == '+')
			{
				s = s.Remove(0, 1);
			}
			// A sign followed by a lone dot has no digit either.
			if (s == ".")
			{
				return false;
			}
			int i = 0;
			while (i < s.Length)
			{
				if (!IsDigit(s[i]) && s[i] != '.')
				{
					return false;
				}
				i++;
			}
			i = 0;
			int dots = 0;
			while (i < s.Length)
			{
				if (s[i] == '.')
				{
					dots++;
					if (dots > 1)
					{
						return false;
					}
				}
				i++;
			}
			// Accepts forms such as "5." and ".5", but no exponent or commas.
			return true;
		}

		public static bool IsInteger(string s)
		{
			if (IsDouble(s) && s.IndexOf('.') == -1)
			{
				return true;
			}
			return false;
		}

		public static bool IsPositive(string s)
		{
			if (IsDouble(s) && Convert.ToDouble(s) >= 0.0)
			{
				return true;
			}
			return false;
		}

		public static bool IsPositiveInteger(string s)
		{
			// A value like "-0" passes, since it converts to zero.
			if (IsDouble(s) && Convert.ToDouble(s) >= 0.0 && s.IndexOf('.') == -1)
			{
				return true;
			}
			return false;
		}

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
			// Holds chars 1 through 32, which are the control codes after NUL plus space.
			char[] chars = new char[32];
			int i = 1;
			do
			{
				chars[i - 1] = (char)i;
				i++;
			}
			while (i < 33);
			return new string(chars);
		}

		public static string SetValueToString(string s, char Value, int Index)
		{
			string replacement = (Value == '\0') ? "" : Value.ToString();
			// Index must be below s.Length or Substring throws. For example, "abc" with 'x' at 1
			// gives "axc", while '\0' deletes the char instead, giving "ac".
			return s.Substring(0, Index) + replacement + s.Substring(Index + 1);
		}

		public static string RemoveUnwanted(string s, string Unwanted)
		{
			string removed = FirstASCIIString() + Unwanted;
			int index = s.IndexOfAny(removed.ToCharArray());
			if (index >= 0)
			{
				// Each removal rescans from the start, so every occurrence goes.
				do
				{
					s = s.Remove(index, 1);
					index = s.IndexOfAny(removed.ToCharArray());
				}
				while (index >= 0);
			}
			return s;
		}

		public static int strrmstr(string _Str, string _StrSet)
		{
			int largest = -2;
			if (_StrSet == "" || _Str == "")
			{
				return -1;
			}
			// Slot 0 and the slot after the last ';' mark virtual separators before and after the
			// set, and the two extra slots fit them even if every char is ';'.
			int[] positions = new int[_StrSet.Length + 2];
			positions[0] = -1;
			int i = 0;
			int separators = 0;
			if (0 < _StrSet.Length)
			{
				do
				{
					if (_StrSet[i] == ';')
					{
						positions[separators + 1] = i;
						separators++;
					}
					i++;
				}
				while (i < _StrSet.Length);
			}
			positions[separators + 1] = _StrSet.Length;
			int j = 0;
			if (0 <= separators)
			{
				do
				{
					int start = positions[j];
					string piece = _StrSet.Substring(start + 1, positions[j + 1] - start - 1);
					if (piece != "" && _Str.LastIndexOf(piece) >= 0)
					{
						// Overwriting slot j is harmless because slot j+1 still holds a boundary
						// when read next. For "abcab" and "ab;c", the slots become 3 and 2, so 3
						// is returned.
						positions[j] = _Str.LastIndexOf(piece);
					}
					else
					{
						positions[j] = -1;
					}
					j++;
				}
				while (j <= separators);
			}
			int k = 0;
			if (0 <= separators)
			{
				do
				{
					if (positions[k] > largest)
					{
						largest = positions[k];
					}
					k++;
				}
				while (k <= separators);
			}
			if (largest >= 0)
			{
				return largest;
			}
			return -1;
		}
	}
}
