/*
 * Checks the number and boolean tests in StringHandling, its string edits, and strrmstr, which
 * finds the last match of any ;-separated piece.
 */
using StringHandlingNS;
using Xunit;

namespace Tests
{
	public class StringHandlingTests
	{
		[Fact]
		public void NumberChecks()
		{
			Assert.True(StringHandling.IsDouble("-1.5"));
			Assert.False(StringHandling.IsDouble("1.2.3"));
			Assert.False(StringHandling.IsDouble("-"));
			Assert.False(StringHandling.IsDouble("-."));
			Assert.False(StringHandling.IsDouble("1a"));
			Assert.False(StringHandling.IsInteger("3.0"));
			Assert.True(StringHandling.IsInteger("-3"));
			Assert.False(StringHandling.IsPositive("-1"));
			Assert.True(StringHandling.IsPositive("0.5"));
			Assert.True(StringHandling.IsPositiveInteger("5"));
			Assert.False(StringHandling.IsPositiveInteger("5.5"));
			Assert.True(StringHandling.IsDigit('9'));
			Assert.False(StringHandling.IsDigit('/'));
			// "False" is accepted, but lower-case "true" is rejected.
			Assert.True(StringHandling.IsBool("False"));
			Assert.False(StringHandling.IsBool("true"));
		}

		[Fact]
		public void StringEdits()
		{
			Assert.Equal(32, StringHandling.FirstASCIIString().Length);
			Assert.Equal(' ', StringHandling.FirstASCIIString()[31]);
			Assert.Equal("apc", StringHandling.SetValueToString("abc", 'p', 1));
			// Setting position 1 to '\0' removes that character instead of storing it.
			Assert.Equal("ac", StringHandling.SetValueToString("abc", '\0', 1));
			// With an empty second argument only whitespace is removed; passing "," removes commas
			// as well.
			Assert.Equal("1+2", StringHandling.RemoveUnwanted(" 1 +\t2\n", ""));
			Assert.Equal("12", StringHandling.RemoveUnwanted("1, 2", ","));
		}

		[Fact]
		public void StrrmstrFindsLastMatchOfAnyPiece()
		{
			// In 1+2-3 the last match is the - at index 3.
			Assert.Equal(3, StringHandling.strrmstr("1+2-3", "+;-"));
			// In 1==2!=3 the last match is != starting at index 4.
			Assert.Equal(4, StringHandling.strrmstr("1==2!=3", "==;!="));
			Assert.Equal(-1, StringHandling.strrmstr("12", "*;/;%"));
			// The empty piece after the trailing ; matches nothing, so the result is -1.
			Assert.Equal(-1, StringHandling.strrmstr("12", "+;"));
			Assert.Equal(-1, StringHandling.strrmstr("", "+"));
		}
	}
}
