/*
 * Holds one calculation's source text, its result string and its Error, all set together by the
 * constructor.
 */
using ErrorNS;

namespace CalculationNS
{
	public class Calculation
	{
		public string CalcSource;
		public string CalcResult;
		public Error CalcError;

		//CONSTRUCTOR
		public Calculation(string Source, string Result, Error Err)
		{
			CalcSource = Source;
			CalcResult = Result;
			CalcError = Err;
		}
	}
}
