/*
 * Checks CalculatorCore through the answer strings of SendToCalculator, through GetVariableValue
 * and through ReturnValue. The cases cover arithmetic, comparisons, variables, delete, if, while,
 * return, several statements on one line, history and error messages. Most tests use the shared
 * Calculator field, which has history capacity 100, variable capacity 100 and debug off. xUnit
 * creates a new test-class instance for each test, so state does not carry from one test to
 * another. Within a test the calls run in order, and later assertions depend on state left by
 * earlier ones, such as stored variables and ans.
 */
using CalculatorCoreNS;
using Xunit;

namespace Tests
{
	public class CalculatorCoreTests
	{
		private CalculatorCore Calculator = new CalculatorCore(100, 100, false);

		[Fact]
		public void ArithmeticKeepsPrecedenceBracketsAndLeadingMinus()
		{
			Assert.Equal("ans = 14", Calculator.SendToCalculator("2+3*4"));
			Assert.Equal("ans = 20", Calculator.SendToCalculator("(2+3)*4"));
			// 10-2-3 giving 5 and 8/2/2 giving 2 show that operators of equal precedence are
			// evaluated left to right.
			Assert.Equal("ans = 5", Calculator.SendToCalculator("10-2-3"));
			Assert.Equal("ans = 2", Calculator.SendToCalculator("8/2/2"));
			// Traced: (-2)*(1+1) is -4, -4/4 is -1, -1*2 is -2, and -5 + -2 gives -7.
			Assert.Equal("ans = -7", Calculator.SendToCalculator("-5+(-2)*(1+1)/4*2"));
			// 3000000000 is beyond the int range; 3000000000 = 7*428571428 + 4, so the remainder 4
			// needs arithmetic wider than 32 bits.
			Assert.Equal("ans = 4", Calculator.SendToCalculator("3000000000%7"));
			// ans holds the previous result, 4, so this line gives 5.
			Assert.Equal("ans = 5", Calculator.SendToCalculator("ans+1"));
		}

		[Fact]
		public void ComparisonsGiveOneOrZero()
		{
			// Comparisons yield 1 for true and 0 for false.
			Assert.Equal("ans = 1", Calculator.SendToCalculator("3>=3"));
			Assert.Equal("ans = 0", Calculator.SendToCalculator("3<=2"));
			Assert.Equal("ans = 0", Calculator.SendToCalculator("2>3"));
			Assert.Equal("ans = 1", Calculator.SendToCalculator("2<3"));
			// 1+1==2 gives 1, so the sum on the left is evaluated before ==.
			Assert.Equal("ans = 1", Calculator.SendToCalculator("1+1==2"));
			Assert.Equal("ans = 0", Calculator.SendToCalculator("1!=1"));
		}

		[Fact]
		public void VariablesAreStoredUsedAndOverwritten()
		{
			// An assignment answers with name = value instead of ans = value.
			Assert.Equal("x = 5", Calculator.SendToCalculator("x = 5"));
			Assert.Equal("ans = 15", Calculator.SendToCalculator("x*3"));
			// The right side reads the old x, 5, before x is updated to 7.
			Assert.Equal("x = 7", Calculator.SendToCalculator("x = x+2"));
			Assert.Equal("7", Calculator.GetVariableValue("x"));
		}

		[Fact]
		public void VariableMistakesAreReported()
		{
			// With variable capacity 1, the first name stored fills the only slot.
			CalculatorCore Small = new CalculatorCore(100, 1, false);
			// A name containing a digit, or the keyword while, is rejected.
			Assert.Equal("Variable name is not valid: x1", Small.SendToCalculator("x1 = 3"));
			Assert.Equal("Variable name is not valid: while", Small.SendToCalculator("while = 3"));
			Assert.Equal("Variable value is not valid", Small.SendToCalculator("x = ;"));
			Assert.Equal("Undefined variable y", Small.SendToCalculator("y+1"));
			Assert.Equal("x = 1", Small.SendToCalculator("x = 1"));
			// x already fills the single slot, so the new name z is refused.
			Assert.Equal("Cannot store any more variables", Small.SendToCalculator("z = 2"));
			// Overwriting x needs no new slot, so it is accepted.
			Assert.Equal("x = 4", Small.SendToCalculator("x = 4"));
		}

		[Fact]
		public void DeleteRemovesVariable()
		{
			Calculator.SendToCalculator("x = 5");
			Assert.Equal("Variable x deleted", Calculator.SendToCalculator("delete(x)"));
			Assert.Equal("Undefined variable x", Calculator.SendToCalculator("x"));
			// Deleting a name that is already gone reports it as undefined.
			Assert.Equal("Undefined variable x", Calculator.SendToCalculator("delete(x)"));
			Assert.Equal("Delete statement must have a ) sign", Calculator.SendToCalculator("delete(x"));
		}

		[Fact]
		public void IfRunsBlockOnlyWhenConditionIsAboveZero()
		{
			// The block runs because 2>1 is 1, and a completed if statement answers Done!.
			Assert.Equal("Done!", Calculator.SendToCalculator("if(2>1){a=1; b=2}"));
			Assert.Equal("2", Calculator.GetVariableValue("b"));
			// Condition 0 skips the block, so c is never created.
			Assert.Equal("Done!", Calculator.SendToCalculator("if(0){c=1}"));
			Assert.Equal("Undefined variable c", Calculator.SendToCalculator("c"));
		}

		[Fact]
		public void WhileRepeatsBlockWhileConditionIsAboveZero()
		{
			// The loop adds 0+1+2+3+4 into s, giving 10. A line with several statements answers
			// Done!.
			Assert.Equal("Done!", Calculator.SendToCalculator("i=0; s=0; while(i<5){s=s+i; i=i+1}"));
			Assert.Equal("10", Calculator.GetVariableValue("s"));
			Assert.Equal("Done!", Calculator.SendToCalculator("while(0){t=1}"));
			Assert.Equal("Undefined variable t", Calculator.SendToCalculator("t"));
		}

		/// <summary>
		/// Each malformed if or while line gets its own message. The following lookup of a shows
		/// that the block's a=1 never ran.
		/// </summary>
		[Theory]
		[InlineData("if(1)a=1", "Missing statements begin symbol {")]
		[InlineData("if(1{a=1}", "Missing condition end symbol )")]
		[InlineData("if(1){a=1", "Missing statements end symbol }")]
		[InlineData("if(1){a=1}b", "Invalid parameters after statements end symbol }")]
		[InlineData("if(1)b{a=1}", "Invalid parameters after condition end symbol )")]
		[InlineData("if( ){a=1}", "If statement empty condition")]
		[InlineData("while(1)a=1", "Missing statements begin symbol {")]
		[InlineData("while(1{a=1}", "Missing condition end symbol )")]
		[InlineData("while(1){a=1", "Missing statements end symbol }")]
		[InlineData("while(1){a=1}b", "Invalid parameters after statements end symbol }")]
		[InlineData("while(1)b{a=1}", "Invalid parameters after condition end symbol )")]
		[InlineData("while( ){a=1}", "While statement empty condition")]
		public void IfAndWhileSyntaxMistakesAreReported(string Line, string Expected)
		{
			Assert.Equal(Expected, Calculator.SendToCalculator(Line));
			Assert.Equal("Undefined variable a", Calculator.SendToCalculator("a"));
		}

		[Fact]
		public void ReturnSetsReturnValueAndSkipsTheRest()
		{
			// return stops the rest of the line, so q is never assigned, while the answer is still
			// Done!.
			Assert.Equal("Done!", Calculator.SendToCalculator("x = 2; return(x+40); q = 1"));
			Assert.Equal("42", Calculator.ReturnValue);
			Assert.Equal("Undefined variable q", Calculator.SendToCalculator("q"));
			// The next call clears ReturnValue back to empty.
			Assert.Equal("", Calculator.ReturnValue);
			// return inside the while body ends everything on the first pass, with i at 0.
			// ReturnValue is therefore 10, and i=i+1 never runs.
			Assert.Equal("Done!", Calculator.SendToCalculator("i=0; while(i<3){return(i+10); i=i+1}"));
			Assert.Equal("10", Calculator.ReturnValue);
			// A missing ) after return is reported with the unbalanced-parentheses message.
			Assert.Equal("Invalid parentheses mass (Did you forget ')' or '(' ?)", Calculator.SendToCalculator("return(5"));
		}

		[Fact]
		public void SeveralStatementsRunInOrder()
		{
			// Traced: a=1, then b=2, then a=2*3=6. Each statement sees the values set by the
			// statements before it.
			Assert.Equal("Done!", Calculator.SendToCalculator("a = 1; b = a+1; a = b*3"));
			Assert.Equal("6", Calculator.GetVariableValue("a"));
		}

		[Fact]
		public void HistoryAnswersRepeatedCalculationsAndDropsOldest()
		{
			// History capacity 1 with debug on: a repeated calculation is answered from history
			// and marked as such.
			CalculatorCore Debug = new CalculatorCore(1, 100, true);
			Assert.Equal("ans = 14", Debug.SendToCalculator("2+3*4"));
			Assert.Equal("ans = 14 (using history querry)", Debug.SendToCalculator("2+3*4"));
			// 1+1 takes the single history slot and pushes 2+3*4 out, so the next 2+3*4 is
			// computed again and carries no marker.
			Assert.Equal("ans = 2", Debug.SendToCalculator("1+1"));
			Assert.Equal("ans = 14", Debug.SendToCalculator("2+3*4"));
			// With debug off, a repeated calculation's answer carries no history marker.
			Assert.Equal("ans = 14", Calculator.SendToCalculator("2+3*4"));
			Assert.Equal("ans = 14", Calculator.SendToCalculator("2+3*4"));
		}

		[Fact]
		public void ErrorIsAnsweredAndNextCallStartsClean()
		{
			Calculator.SendToCalculator("x = 5");
			// A failing line answers with its error message. The x stored before survives, and the
			// next line runs normally.
			Assert.Equal("Divide by zero 10/0", Calculator.SendToCalculator("10/0"));
			Assert.Equal("ans = 6", Calculator.SendToCalculator("x+1"));
		}

		/// <summary>
		/// Each malformed or invalid expression is answered with its specific error message rather
		/// than a result.
		/// </summary>
		[Theory]
		[InlineData("((1)", "Invalid parentheses mass (Did you forget ')' or '(' ?)")]
		[InlineData("()", "Invalid expression inside parenthesis (Did you leave it empty?)")]
		[InlineData("7%0", "Divide by zero 7%0")]
		[InlineData("7.5%2", "Operator % must be found between two integers")]
		[InlineData("1+", "Operator + must have right input")]
		[InlineData("2*", "Operator * is dual sided")]
		[InlineData("+", "Operator + must have at least one variable near it")]
		[InlineData("2&3", "Error on calculation 2&3")]
		public void CalculationMistakesAreReported(string Line, string Expected)
		{
			Assert.Equal(Expected, Calculator.SendToCalculator(Line));
		}
	}
}
