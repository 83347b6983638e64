/*
 * Runs Program.Main with console input and output redirected to strings, then compares the printed
 * text. Run restores the original Console.In and Console.Out in finally, so a throwing Main cannot
 * leave them swapped. It converts CRLF to LF so the expected strings match on any platform.
 */
using System;
using System.IO;
using ProgramNS;
using Xunit;

namespace Tests
{
	public class ProgramTests
	{
		private static string Run(string Input, params string[] Arguments)
		{
			TextReader OldIn = Console.In;
			TextWriter OldOut = Console.Out;
			StringWriter Output = new StringWriter();
			Console.SetIn(new StringReader(Input));
			Console.SetOut(Output);
			try
			{
				Program.Main(Arguments);
			}
			finally
			{
				Console.SetIn(OldIn);
				Console.SetOut(OldOut);
			}
			return Output.ToString().Replace("\r\n", "\n");
		}

		[Fact]
		public void MainAnswersEachLineAndPrintsReturnValue()
		{
			string Output = Run("x = 2\nx*3\nx*3\nreturn(x+40)\ny = 1\nz = 7\n", "2", "3", "True");
			// The return line prints an empty answer line followed by 42, and the repeated x*3 is
			// marked as a history hit.
			Assert.Equal("x = 2\nans = 6\nans = 6 (using history querry)\n\n42\ny = 1\nCannot store any more variables\n", Output);
		}

		[Fact]
		public void MainRejectsBadArgumentsWithoutReading()
		{
			// Each bad argument prints exactly one error line, and the input x = 1 is never
			// answered.
			Assert.Equal("Unable to convert abc to integer\n", Run("x = 1\n", "abc"));
			Assert.Equal("Unable to convert -1 to integer\n", Run("x = 1\n", "1", "-1"));
			Assert.Equal("Unable to convert yes to boolean\n", Run("x = 1\n", "1", "1", "yes"));
		}
	}
}
