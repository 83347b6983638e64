/*
 * Reads up to three command-line arguments and checks them. It then builds a CalculatorCore and
 * answers each standard-input line until end of input. For each line it prints the answer string,
 * and also ReturnValue when that is not empty. A bad argument prints its error description and
 * ends the program before any input is read.
 */
using System;
using CalculatorCoreNS;
using ErrorNS;
using StringHandlingNS;

namespace ProgramNS
{
	public class Program
	{
		public static void Main(string[] args)
		{
			// MaxHistory, MaxVariables and HistoryDebug, in the constructor's order; a missing
			// argument keeps its default.
			string[] Values = { "100", "100", "False" };
			for(int i=0; i < args.Length && i < Values.Length; i++) Values[i] = args[i];

			Error ArgumentError = new Error("000/000","");
			// The checks stop at the first bad value, so only one error is reported. Both numeric
			// limits share code 008/001.
			if(!StringHandling.IsPositiveInteger(Values[0])) ArgumentError.Update("008/001", Values[0]);
			else if(!StringHandling.IsPositiveInteger(Values[1])) ArgumentError.Update("008/001", Values[1]);
			else if(!StringHandling.IsBool(Values[2])) ArgumentError.Update("008/002", Values[2]);
			if(!ArgumentError.IsNone())
			{
				Console.WriteLine(ArgumentError.ErrorDescription());
				return;
			}

			CalculatorCore Calculator = new CalculatorCore(Convert.ToInt32(Values[0]), Convert.ToInt32(Values[1]), Convert.ToBoolean(Values[2]));
			string Line;
			while((Line = Console.ReadLine()) != null)
			{
				Console.WriteLine(Calculator.SendToCalculator(Line));
				if(Calculator.ReturnValue != "") Console.WriteLine(Calculator.ReturnValue);
			}
		}
	}
}
