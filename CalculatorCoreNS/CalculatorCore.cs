/*
 * Evaluates text commands for a calculator that keeps named variables and remembers earlier
 * results. SendToCalculator resets the per-call state. SendToCalculatorBase then splits the input
 * at top-level semicolons and sends each statement to the assignment, if, while, delete or return
 * handler. Every expression goes through Calculate, which puts variable values in brackets, looks
 * the text up in a bounded history and otherwise hands it to CalculateExpression; that method
 * splits at an operator outside brackets, recurses on both sides and applies CalculateOperator.
 * All methods share CalculatorError and return early once it holds an error, so the first error
 * stops all further work and its description becomes the output.
 */
using System;
using CalculationNS;
using ErrorNS;
using VariableNS;
using StringHandlingNS;

namespace CalculatorCoreNS
{
	public class CalculatorCore
	{
		/// <summary>
		/// Entries 0 to HistorySize-1 are in use, oldest first; AddCalcToHistory drops index 0 when
		/// the array is full.
		/// </summary>
		private Calculation[] CalculatorHistory;
		private int MaxHistorySize;
		private int HistorySize;
		/// <summary>
		/// Set when Calculate answers from history during the current SendToCalculator call; that
		/// method clears it at the start of each call.
		/// </summary>
		private bool HistoryFlag;
		public bool HistoryDebugFlag;
		/// <summary>
		/// Only the first VariableArraySize entries are valid, and their order is not kept because
		/// a removal moves the last entry into the gap.
		/// </summary>
		public Variable[] VariableArray;
		public int VariableArraySize;
		private int MaxVariableSize;
		/// <summary>
		/// Shared error state: nearly every method returns at once when IsNone is false, and
		/// Calculate may replace this object with the one stored in a history entry.
		/// </summary>
		public Error CalculatorError;
		public string ReturnValue;
		/// <summary>
		/// Set by a return statement; once true, SendToCalculatorBase runs no further statements
		/// and while loops stop.
		/// </summary>
		private bool ReturnSign;

		/// <summary>
		/// An unknown name gives the Value of the empty Variable that RetrieveVariableFromArray
		/// falls back on, and no error is reported.
		/// </summary>
		public string GetVariableValue(string VariableName)
		{
			return RetrieveVariableFromArray(VariableName).Value;
		}
		/// <summary>
		/// An existing name is replaced in place and keeps its slot; a new name is appended while
		/// there is room, and a full array sets error 002/004.
		/// </summary>
		private void AddVariableToMemory(Variable Var)
		{
			for(int i=0; i < VariableArraySize; i++)
				if(Var.Name == VariableArray[i].Name)//if the varibale exists already the value is overwritten
				{
					VariableArray[i] = Var;
					return;
				}
			if(VariableArraySize == MaxVariableSize)
			{
				CalculatorError.Update("002/004", "");
			}
			else if(VariableArraySize < MaxVariableSize)
			{
				VariableArray[VariableArraySize] = Var;
				VariableArraySize += 1;
			}
			else
			{
				CalculatorError.Update("002/005", "");
			}
		}
		/// <summary>
		/// The last valid entry is moved into the freed slot, so removing a from [a,b,c] leaves
		/// [c,b]. The error update below runs only after the loop finds no match, despite its
		/// indentation, and reports 002/001 with the name.
		/// </summary>
		private void RemoveVariableFromMemory(string VariableName)
		{
			for(int i=0; i < VariableArraySize; i++)
				if(VariableName == VariableArray[i].Name)
				{
					VariableArray[i] = VariableArray[VariableArraySize-1];
					VariableArraySize -= 1;
					return;
				}
				CalculatorError.Update("002/001", VariableName);
		}

		/// <summary>
		/// Linear search that returns the first match, or a fresh Variable("","") when there is
		/// none; ReplaceVariables checks that result with IsDumpVariable.
		/// </summary>
		private Variable RetrieveVariableFromArray(string Name)
		{
			int i;
			Variable Var = new Variable("","");

			for(i=0; i < VariableArraySize; i++)
				if(VariableArray[i].Name == Name)
				{
					return VariableArray[i];
				}
			return Var;
		}
		/// <summary>
		/// When the history is full it shifts every entry down one place, dropping the oldest, and
		/// then writes at the end. With a maximum of 3 holding [A,B,C], adding D gives [B,C,D] and
		/// HistorySize stays 3. Calculate only calls this when MaxHistorySize is above zero.
		/// </summary>
		private void AddCalcToHistory(Calculation Calc)
		{
			int i;

			if(HistorySize == MaxHistorySize)//if history is full delete bottom Calculation(the oldest)
			{
				for(i=0; i < HistorySize-1; i++)
				{
					CalculatorHistory[i] = CalculatorHistory[i+1];
				}
				HistorySize -= 1;
			}
			CalculatorHistory[HistorySize] = Calc;
			if(HistorySize < MaxHistorySize) HistorySize += 1;
		}
		/// <summary>
		/// Exact string match on the stored source. On a miss it returns a Calculation with an
		/// empty CalcSource, which Calculate treats as "not found" and then fills in as the new
		/// entry.
		/// </summary>
		private Calculation QuerryHistory(string Source)
		{
			int i;
			Error E = new Error("000/000","");
			Calculation Calc = new Calculation("","",E);

			for(i=0; i < HistorySize; i++)
				if(CalculatorHistory[i].CalcSource == Source)
				{
					return CalculatorHistory[i];
				}
			return Calc;
		}
		private bool IsVariable(string s)
		{
			if(StringHandling.IsDouble(s)) return true;
			else return false;
		}
		/// <summary>
		/// Accepts only the ASCII letters A-Z (65-90) and a-z (97-122), then rejects the keywords.
		/// </summary>
		private bool IsValidVariableName(string s)
		{
			int i=0;
			
			while(i < s.Length)
			{
				if(!((s[i] >= 65 && s[i] <= 90) || (s[i] >= 97 && s[i] <= 122)))//if it has a Number or a Symbol in its name its invalid
				{
					return false;
				}
				i++;
			}
			//it is forbidden to name variables if,while or delete because it is reserved for special commands
			if(s== "if" || s=="while" || s == "delete") return false;
			return true;
		}
		/// <summary>
		/// Both operands are number strings from CalculateExpression. An empty left side is allowed
		/// only for + and -, where it becomes 0, so "-5" is computed as 0-5. Errors: both sides
		/// empty gives 001/005, + or - with an empty right side gives 001/007, any other operator
		/// with an empty side gives 001/008, and division or modulo by zero gives 001/003. Every
		/// error returns an empty string.
		/// </summary>
		private string CalculateOperator(string LeftPart, string RightPart, string Operator)
		{
			string Result="";

			//LOGIK Things
			if(!CalculatorError.IsNone()) return Result;
			if((LeftPart=="") && (RightPart==""))
			{
				CalculatorError.Update("001/005", Operator);
				return Result;
			}

			//SHORT ERROR CHECK
			if(StringHandling.strrmstr(Operator,"+;-") >= 0 && RightPart=="")
			{
				CalculatorError.Update("001/007", Operator);
				return Result;
			}
			//DO THE MATH
			if(StringHandling.strrmstr(Operator,"+;-") >= 0 || !(LeftPart == "" || RightPart == ""))
			{
				if(LeftPart=="")LeftPart="0";

				if(Operator == "+")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString(Convert.ToDouble(RightPart) + d);
				}
				else if(Operator == "-")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString(d - Convert.ToDouble(RightPart));
				}
				else if(Operator == "*")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString(Convert.ToDouble(RightPart) * d);
				}
				else if(Operator == "/")
				{
					if(Convert.ToDouble(RightPart) == 0)
					{
						CalculatorError.Update("001/003", LeftPart + "/" + RightPart);
					}
					else Result = Convert.ToString(Convert.ToDouble(LeftPart) / Convert.ToDouble(RightPart));

				}
				else if(Operator == "%")//modulo
				{
					// Modulo is only done when neither operand contains a '.'. It is taken on the
					// doubles, so operands of any size work, and adding 0 turns a -0 result into 0.
					if((LeftPart.IndexOf('.') < 0) && (RightPart.IndexOf('.') < 0))
					{
						if(Convert.ToDouble(RightPart) == 0) CalculatorError.Update("001/003", LeftPart + "%" + RightPart);
						else Result = Convert.ToString(Convert.ToDouble(LeftPart) % Convert.ToDouble(RightPart) + 0);
					}
					else CalculatorError.Update("001/006", "");
				}
				else if(Operator == ">")
				{
					double d = Convert.ToDouble(LeftPart);
					// Comparisons give "1" for true and "0" for false; if and while treat any
					// value above zero as true.
					Result = Convert.ToString((d>Convert.ToDouble(RightPart))? 1:0);
				}
				else if(Operator == "<")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString((d<Convert.ToDouble(RightPart))? 1:0);
				}
				else if(Operator == "==")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString((d==Convert.ToDouble(RightPart))? 1:0);
				}
				else if(Operator == ">=")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString((d>=Convert.ToDouble(RightPart))? 1:0);
				}
				else if(Operator == "<=")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString((d<=Convert.ToDouble(RightPart))? 1:0);
				}
				else if(Operator == "!=")
				{
					double d = Convert.ToDouble(LeftPart);
					Result = Convert.ToString((d!=Convert.ToDouble(RightPart))? 1:0);
				}
				else CalculatorError.Update("001/002", Operator);
			}
			else CalculatorError.Update("001/008", Operator);

			return Result;
		}
		/// <summary>
		/// Each maximal run of ASCII letters is read as a variable name and replaced by its value
		/// in brackets. An unknown name sets 002/001 and returns an empty string.
		/// </summary>
		private string ReplaceVariables(string s)
		{
			if(!CalculatorError.IsNone()) return s;
			int i=0;
			
			String VarName;
			while(i < s.Length)
			{
				
				if((s[i] >= 65 && s[i] <= 90) || (s[i] >= 97 && s[i] <= 122))
				{
					int Start = i;
					i++;
					// The inner loop checks the length after each step so that a name at the end
					// of the string does not index past it.
					if(i < s.Length)
						while((s[i] >= 65 && s[i] <= 90) || (s[i] >= 97 && s[i] <= 122))
						{
							i++;
							if(i >= s.Length) break;
						}
					int End = i-1;
					VarName = s.Substring(Start,End-Start+1);
					
					if(RetrieveVariableFromArray(VarName).IsDumpVariable())
					{
						CalculatorError.Update("002/001",VarName);
						return "";
					}
					
					string VariableValue = RetrieveVariableFromArray(VarName).ExtractValueToString();
					// A value in exponent form, such as 1E+22, is written out in full, so that its
					// exponent letter is not scanned again as a variable name.
					if(VariableValue.Contains("E"))
						VariableValue = Convert.ToDouble(VariableValue).ToString("F340");
					string VarVal = "(" + VariableValue + ")";
					// Each name is replaced by its value in brackets and the scan starts again
					// from index 0, because the string length has changed. For example, with x =
					// 2, "x*3" becomes "(2)*3".
					s = s.Substring(0,Start) + VarVal + s.Substring(End+1);
					// The increment below makes the next index 1. Index 0 then holds either the
					// '(' just inserted or a character that has already been checked.
					i=0;
				}
				i++;
			}
			return s;
		}
		/// <summary>
		/// Works in stages: return a plain number, check that the brackets balance, evaluate the
		/// first top-level bracket group, and otherwise split at the operator with the lowest
		/// precedence outside brackets and recurse on both sides.
		/// </summary>
		private string CalculateExpression(string s)
		{
			if(!CalculatorError.IsNone()) return "";//if a previous part of the program triggered an error nothing is calculated

			int ClosedParantheses;
			int OpenedParanthesesNum;
			int i;
			string s2;
			if(StringHandling.IsDouble(s))
			{
				// A plain number comes back in the form double.ToString gives, so "007" becomes
				// "7".
				return Convert.ToDouble(s).ToString();
			}
			else if(s == "") return s;
			//FIND PARANTHESES
			i = 0;
			ClosedParantheses=0;
			if(0 < s.Length)
				do
				{
					if(s[i] == '(') ClosedParantheses += 1;
					else if(s[i] == ')') ClosedParantheses -= 1;
					i++;
				} while(i < s.Length); 
			// An unequal count of '(' and ')' sets 001/004.
			if(ClosedParantheses != 0)
			{
				CalculatorError.Update("001/004", "");
				return s;
			}


			OpenedParanthesesNum = s.IndexOf('(');
			ClosedParantheses = 0;
			// Finds the ')' that matches the first '('. Nested '(' push the counter below zero,
			// and each ')' brings it back up; a ')' met at zero stores its index. For "(1+(2))*3",
			// the '(' at 3 gives -1, the ')' at 5 gives 0 and the ')' at 6 is stored.
			i = OpenedParanthesesNum+1;
			if(i < s.Length)
				do
				{
					if(s[i] == '(' && ClosedParantheses <= 0) ClosedParantheses -= 1;
					else if(s[i] == ')' && ClosedParantheses == 0) ClosedParantheses = i;
					else if(s[i] == ')' && ClosedParantheses <= 0) ClosedParantheses += 1;
					i++;
				} while(i < s.Length);
			if(OpenedParanthesesNum >= 0 && ClosedParantheses > 0 && ClosedParantheses > OpenedParanthesesNum)//Found ()
			{
				string ParanthesesToken = s.Substring(OpenedParanthesesNum+1,ClosedParantheses-OpenedParanthesesNum-1);
				if(ParanthesesToken == "")
				{
					CalculatorError.Update("001/010", "");
					return s;
				}
				if(!StringHandling.IsDouble(ParanthesesToken))
				{
					// The outer brackets stay in place, so "(1+2)*3" becomes "(3)*3". The
					// recursion then splits at '*', and the left side "(3)" is stripped to "3" by
					// the branch below.
					s = s.Substring(0,OpenedParanthesesNum+1) + Calculate(ParanthesesToken) + s.Substring(ClosedParantheses);
					return CalculateExpression(s);
				}
				else if(OpenedParanthesesNum==0 && ClosedParantheses==s.Length-1)
				{
					s = s.Remove(0,1);
					return s.Remove(s.Length-1,1);
				}
			}

		////ONLY OPERATORS (+,-,*,/) IN STRING

			s2 = s;
			i = 0;
			ClosedParantheses=0;
			// Characters inside brackets are overwritten with 'p' in s, while s2 keeps the
			// original text. This hides inner operators, so "(2)*(-3)" is searched as "(p)*(pp)"
			// and the '-' is not chosen.
			if(0 < s.Length)
				do
				{
					if(s[i] == '(') ClosedParantheses += 1;
					else if( s[i] == ')') ClosedParantheses -= 1;
					else 
						if(ClosedParantheses != 0) s = StringHandling.SetValueToString(s, 'p', i);
					i++;
				} while(i < s.Length);

			string left, right, op;
			
			// Operator groups are tried from lowest to highest precedence, so the higher ones end
			// up deeper in the recursion. "2*3+4" splits at '+' into "2*3" and "4", giving 10.
			if(StringHandling.strrmstr(s,"==;!=") >= 0)
			{
					OpenedParanthesesNum = StringHandling.strrmstr(s,"==;!=") ;
				// ClosedParantheses is reused here as the index of the operator's last character.
				// Two-character operators add 1 so that the right side begins after both
				// characters.
				ClosedParantheses = OpenedParanthesesNum + 1;
				op = s.Substring(OpenedParanthesesNum,2);
			}			
			else if(StringHandling.strrmstr(s,">=;<=") >= 0)
			{
					OpenedParanthesesNum = StringHandling.strrmstr(s,">=;<=") ;
				ClosedParantheses = OpenedParanthesesNum + 1;
				op = s.Substring(OpenedParanthesesNum,2);
			}
			else if(StringHandling.strrmstr(s,">;<") >= 0)
			{
					OpenedParanthesesNum = StringHandling.strrmstr(s,">;<") ;
				ClosedParantheses = OpenedParanthesesNum;
				op = s.Substring(OpenedParanthesesNum,1);
			}
			else if(StringHandling.strrmstr(s,"+;-" ) >= 0)
			{
				OpenedParanthesesNum = StringHandling.strrmstr(s,"+;-" ) ;
				ClosedParantheses = OpenedParanthesesNum;
				op = s.Substring(OpenedParanthesesNum,1);
			}
			else if(StringHandling.strrmstr(s,"*;/;%") >= 0)
			{
				OpenedParanthesesNum =StringHandling.strrmstr(s,"*;/;%");
				ClosedParantheses = OpenedParanthesesNum;
				op = s.Substring(OpenedParanthesesNum,1);
			}
			else
			{
				// With no operator outside brackets, 001/001 is reported with the unmasked text.
				CalculatorError.Update("001/001",s2);
				return s2;
			}

			
			left = s2.Substring(0, OpenedParanthesesNum);
			right = s2.Substring(ClosedParantheses+1);

			left = CalculateExpression(left);
			right = CalculateExpression(right);
			if(!CalculatorError.IsNone()) return s2;

			return CalculateOperator(left, right, op);
		}
		/// <summary>
		/// The history key is the text after variables have been substituted and RemoveUnwanted has
		/// run, so the same formula with different variable values gives different keys. Only
		/// results whose evaluation left no error are stored. Bracket contents evaluated through
		/// CalculateExpression also pass through here and are stored.
		/// </summary>
		private string Calculate(string s)
		{
			Calculation Calc;

			if(!CalculatorError.IsNone()) return s;
			s = ReplaceVariables(s);
			if(!CalculatorError.IsNone()) return s;
			s = StringHandling.RemoveUnwanted(s, "");

			String UntouchedSource = s;
			Calc = QuerryHistory(s);
			if(Calc.CalcSource != "")//History matches
			{
				s = Calc.CalcResult;
				// On a history hit the stored error object becomes the current one, and
				// HistoryFlag records the hit for the debug suffix.
				CalculatorError = Calc.CalcError;
				HistoryFlag = true;
				return s;
			}

			s = CalculateExpression(s);
			if(!CalculatorError.IsNone()) return s;
			
			if(MaxHistorySize > 0)
			{
				Calc.CalcSource = UntouchedSource;
				Calc.CalcResult = s;
				Calc.CalcError = CalculatorError;
				AddCalcToHistory(Calc);
			}
			return s;
		}
		/// <summary>
		/// The assignment '=' is the first one found at an index from 1 to Length-2 whose
		/// neighbours are none of '&gt;', '&lt;', '=' or '!', so "x==3" and "x&lt;=3" count as
		/// expressions. Input with no such '=' is stored as "ans"; "x=2*3" stores x and returns "x
		/// = 6". The right side is evaluated before the name is checked.
		/// </summary>
		private string ProceedReplacement(string s)
		{
			Variable Var;
			bool HasReplacementOperator=false;
			int i, ReplacementOperatorNum=0;
			const string ReplacementOperator = "><=!";

			Var = new Variable("","");

			if(!CalculatorError.IsNone()) return s;

			for(i=1; i < s.Length-1; i++)//index=0; "+=*3", index=s.Length-1;"x=18s+"
			{
				if(s[i]=='=' && ReplacementOperator.IndexOf(s[i-1])==-1 && ReplacementOperator.IndexOf(s[i+1])==-1 && HasReplacementOperator==false)
				{
					HasReplacementOperator=true;
					ReplacementOperatorNum = i;
				}
			}

			if(!HasReplacementOperator)//( x; (29*129+1)*18) 
			{
				Var.UpdateValue(Calculate(s));
				Var.Name = "ans";
			}
			else 
			{
				Var.Name = s.Substring(0,ReplacementOperatorNum);
				Var.Name = Var.Name.Trim(StringHandling.FirstASCIIString().ToCharArray());
				Var.UpdateValue(Calculate(s.Substring(ReplacementOperatorNum+1)));
			}

			if(!CalculatorError.IsNone()) return s;
			if(Var.ExtractValueToString() == "")
			{
				CalculatorError.Update("002/006","");
				return s;
			}
			if(!IsValidVariableName(Var.Name)) 
			{
				CalculatorError.Update("002/002", Var.Name);
				return s;
			}
			
			AddVariableToMemory(Var);
			if(!CalculatorError.IsNone()) return s;

			return Var.Name + " = " + Var.ExtractValueToString();
		}
		/// <summary>
		/// Expects the form "if(condition){body}". The block runs from the first '{' to the last
		/// '}', which must be the final character. The condition sits between the first '(' and the
		/// last ')' before the '{', and only text that RemoveUnwanted turns empty may stand between
		/// ')' and '{'. The body runs only when the condition is above zero, and "Done!" is
		/// returned either way.
		/// </summary>
		private string ProceedIfStatement(string s)
		{
			if(!CalculatorError.IsNone()) return s;

			string LeftPart, RightPart, ArgumentGap;
			int BeginningOfBlockBracket, EndOfArgumentBracket, EndOfBlockBracket;

			s = s.Trim(StringHandling.FirstASCIIString().ToCharArray());
			BeginningOfBlockBracket = s.IndexOf('{');
			if(BeginningOfBlockBracket == -1)
			{
				CalculatorError.Update("003/001","");
				return s;
			}

			EndOfArgumentBracket = s.Substring(0,BeginningOfBlockBracket).LastIndexOf(')');
			if(EndOfArgumentBracket == -1)
			{
				CalculatorError.Update("003/002","");
				return s;
			}

			int BeginningOfArgumentBracket = s.Substring(0,EndOfArgumentBracket).IndexOf('(');
			if(BeginningOfArgumentBracket == EndOfArgumentBracket)
			{
				CalculatorError.Update("003/003","");
				return s;
			}

			LeftPart = s.Substring(BeginningOfArgumentBracket+1, EndOfArgumentBracket - BeginningOfArgumentBracket - 1);
			if(StringHandling.RemoveUnwanted(LeftPart, "") == "")
			{
				CalculatorError.Update("003/008","");
				return s;
			}
			// LastIndexOf here is relative to the '{'. For "if(x){y=1}" the '{' is at 5 and the
			// '}' is at relative index 4, so the next line gives the absolute index 9, which
			// equals Length-1.
			EndOfBlockBracket = s.Substring(BeginningOfBlockBracket).LastIndexOf('}');

			if(EndOfBlockBracket == -1)
			{
				CalculatorError.Update("003/004","");
				return s;
			}
			EndOfBlockBracket = BeginningOfBlockBracket + EndOfBlockBracket;

			if(EndOfBlockBracket != s.Length-1)
			{
				CalculatorError.Update("003/005","");
				return s;
			}

			RightPart = s.Substring(BeginningOfBlockBracket+1,EndOfBlockBracket-BeginningOfBlockBracket-1);
			ArgumentGap = s.Substring(EndOfArgumentBracket+1, BeginningOfBlockBracket-EndOfArgumentBracket-1);
			ArgumentGap = StringHandling.RemoveUnwanted(ArgumentGap, "");
			if(ArgumentGap != "")
			{
				CalculatorError.Update("003/007","");
				return s;
			}
			
			s = "Done!";

			LeftPart = Calculate(LeftPart);
			if(!CalculatorError.IsNone()) return s;
			if(Convert.ToDouble(LeftPart) > 0)
			{
				// The body's output is discarded; any error it raises is carried back through
				// CalculatorError.
				SendToCalculatorBase(RightPart);
			}

			return s;
		}
		/// <summary>
		/// Parses the same form as ProceedIfStatement, with "while" error codes starting 004.
		/// </summary>
		private string ProceedWhileStatement(string s)
		{
			if(!CalculatorError.IsNone()) return s;

			string RightPart, LeftPart, ArgumentGap, Condition;
			int BeginningOfBlockBracket, EndOfArgumentBracket, BeginningOfArgumentBracket, EndOfBlockBracket;

			s = s.Trim(StringHandling.FirstASCIIString().ToCharArray());
			BeginningOfBlockBracket = s.IndexOf('{');
			if(BeginningOfBlockBracket == -1)
			{
				CalculatorError.Update("004/001","");
				return s;
			}

			EndOfArgumentBracket = s.Substring(0,BeginningOfBlockBracket).LastIndexOf(')');
			if(EndOfArgumentBracket ==-1)
			{
				CalculatorError.Update("004/002","");
				return s;
			}

			BeginningOfArgumentBracket = s.Substring(0,EndOfArgumentBracket).IndexOf('(');
			if(BeginningOfArgumentBracket == -1)
			{
				CalculatorError.Update("004/003","");
				return s;
			}

			LeftPart = s.Substring(BeginningOfArgumentBracket+1, EndOfArgumentBracket - BeginningOfArgumentBracket - 1);
			if(StringHandling.RemoveUnwanted(LeftPart, "") == "")
			{
				CalculatorError.Update("004/008","");
				return s;
			}
			EndOfBlockBracket = s.Substring(BeginningOfBlockBracket).LastIndexOf('}');

			if(EndOfBlockBracket == -1)
			{
				CalculatorError.Update("004/004","");
				return s;
			}
			EndOfBlockBracket = BeginningOfBlockBracket + EndOfBlockBracket;

			if(EndOfBlockBracket != s.Length-1)
			{
				CalculatorError.Update("004/005","");
				return s;
			}

			RightPart = s.Substring(BeginningOfBlockBracket+1,EndOfBlockBracket-BeginningOfBlockBracket-1);
			ArgumentGap = s.Substring(EndOfArgumentBracket+1, BeginningOfBlockBracket-EndOfArgumentBracket-1);
			ArgumentGap = StringHandling.RemoveUnwanted(ArgumentGap, "");
			if(ArgumentGap != "")
			{
				CalculatorError.Update("004/007","");
				return s;
			}
			
			s = "Done!";

			Condition = Calculate(LeftPart);
			if(!CalculatorError.IsNone()) return s;
			// The condition is checked again after every run of the body. The loop stops on the
			// first error, after a return or when the condition is no longer above zero. A
			// condition that never changes loops forever.
			if(Convert.ToDouble(Condition) > 0)
			{
				while(CalculatorError.IsNone() && !ReturnSign)
				{
					if(Convert.ToDouble(Condition) > 0) SendToCalculatorBase(RightPart);
					Condition = Calculate(LeftPart);
					if(!CalculatorError.IsNone() || Convert.ToDouble(Condition) <= 0) return s;
				}
			}

			return s;
		}
		/// <summary>
		/// The variable name is the trimmed text between the first '(' and the first ')', so
		/// "delete(x)" removes x and returns "Variable x deleted".
		/// </summary>
		private string ProceedDeleteCommand(string s)
		{
			if(!CalculatorError.IsNone()) return s;

			int OpenedParantheses = s.IndexOf('(');
			int ClosedParantheses = s.IndexOf(')');
			string VariableName;

			if(OpenedParantheses == -1)
			{
				CalculatorError.Update("006/001","");
				return s;
			}
			if(ClosedParantheses == -1)
			{
				CalculatorError.Update("006/002","");
				return s;
			}
			if(ClosedParantheses <= OpenedParantheses)
			{
				CalculatorError.Update("006/003","");
				return s;
			}

			VariableName = s.Substring(OpenedParantheses+1,ClosedParantheses-OpenedParantheses-1);
			VariableName = VariableName.Trim(StringHandling.FirstASCIIString().ToCharArray());

			RemoveVariableFromMemory(VariableName);
			if(!CalculatorError.IsNone()) return s;

			return "Variable "+VariableName + " deleted";
		}
		private string ProceedReturnCommand(string s)
		{
			if(!CalculatorError.IsNone()) return s;

			// A missing ')' is the unbalanced bracket that Calculate would report.
			if(s.LastIndexOf(')') == -1)
			{
				CalculatorError.Update("001/004", "");
				return s;
			}
			// Keeps the text from the first '(' through the last ')' inclusive.
			s = s.Substring(s.IndexOf('('), s.LastIndexOf(')') - s.IndexOf('(') + 1);
			// The text is evaluated as one bracketed expression. The empty string returned becomes
			// this statement's output, and ReturnSign stops the statements and loops that follow.
			ReturnValue = Calculate(s);
			ReturnSign = true;
			return "";
		}
		/// <summary>
		/// A keyword counts only at the very start and only when '(' follows it directly after
		/// RemoveUnwanted; "ifx=3" is therefore an assignment to a variable named "ifx".
		/// </summary>
		private string ChooseInputType(string s)
		{
			s = StringHandling.RemoveUnwanted(s, "");
			if(s.IndexOf("if") == 0 && s.Length > 2 && s[2] == '(') return "IfStatement";
			else if(s.IndexOf("while") == 0 && s.Length > 5 && s[5] == '(') return "WhileStatement";
			else if(s.IndexOf("delete") == 0 && s.Length > 6 && s[6] == '(') return "DeleteCommand";
			else if(s.IndexOf("return") == 0 && s.Length > 6 && s[6] == '(') return "ReturnCommand";
			else return "Replacement";
		}
		/// <summary>
		/// Counts the semicolons found outside both {} and (). The final character always counts,
		/// and a ';' is appended if it is missing, so "a=1;b=a+1" holds two statements. A single
		/// statement loses its ';' and is dispatched; with more than one, the text before the first
		/// counted semicolon runs first, and the rest is handled by a recursive call.
		/// </summary>
		private string SendToCalculatorBase(string s)
		{
			int i =0;
			int Sign=0;
			int Bracket = 0, Parantheses = 0;
			int FirstSemiColon = 0;
			string s2;
			string InputCategory;
			if(!CalculatorError.IsNone()) return s;
			s = s.Trim(StringHandling.FirstASCIIString().ToCharArray());
			if(s=="") return s;
			
			if(s[s.Length-1] != ';') s=s.Insert(s.Length,";");

			if(0 < s.Length)
				do
				{
					
					if(s[i]=='{') Bracket += 1;//{
						
					else 
						if(s[i]=='(') Parantheses += 1;
						else 
							if(s[i] == ';')
							{
								if((Bracket==0 && Parantheses==0) || i==s.Length-1)
								{
									Sign+=1;
									if(Sign==1) FirstSemiColon = i;
								
								}
							}
							else 
								if(s[i]=='}') Bracket -= 1;
								else 
									if(s[i]==')') Parantheses -= 1;
					i++;
				} while(i < s.Length);
			if(Sign == 1)
			{
				// Once a return has run, later statements are skipped and come back unchanged.
				if(ReturnSign)
					return s;

				s = s.Remove(s.Length-1);

				InputCategory = ChooseInputType(s);

				// An empty statement, such as the text left by ";", does nothing.
				if( s == "" );//NOTHING

				else if(InputCategory == "Replacement") 
				s=ProceedReplacement(s);

				else if(InputCategory == "IfStatement")
				s=ProceedIfStatement(s);

				else if(InputCategory == "WhileStatement")
				s=ProceedWhileStatement(s);

				else if(InputCategory == "DeleteCommand")
				s=ProceedDeleteCommand(s);

				else if(InputCategory == "ReturnCommand")
				s=ProceedReturnCommand(s);

				else CalculatorError.Update("005/002","");

			}//end of if(Sign==1)
			else if(Sign>1)
			{
				s2 = s.Substring(0,FirstSemiColon);

				SendToCalculatorBase(s2);

				s = s.Substring(FirstSemiColon+1);
				s=SendToCalculatorBase(s);
			}
			else if(!ReturnSign)
			{
				CalculatorError.Update("005/001","");
			}

			if(!CalculatorError.IsNone()) return s;
			// Output from several statements is reduced to "Done!"; only a single statement shows
			// its own result.
			if(Sign >1) s = "Done!";
			return s;
		}
		
		//CALCULATOR INPUT
		public string SendToCalculator(string s)
		{
			// Error, return value and flags are reset for each call, while variables and history
			// are kept between calls. When an error occurred, its description replaces the result.
			CalculatorError.ResetError();
			ReturnValue = "";
			HistoryFlag = false;
			ReturnSign=false;
			s = SendToCalculatorBase(s);
			if(!CalculatorError.IsNone()) s = CalculatorError.ErrorDescription();
			if(HistoryFlag && HistoryDebugFlag) s = s + " (using history querry)";

			return s;
		}

		//CONSTRUCTOR
		public CalculatorCore(int MaxHistory, int MaxVariables, bool historyDebugFlag)
		{
			// Both arrays get fixed sizes here. With MaxHistory set to 0, Calculate never stores
			// or finds history entries.
			HistoryDebugFlag = historyDebugFlag;
			HistoryFlag = false;
			MaxHistorySize = MaxHistory;
			HistorySize = 0;
			MaxVariableSize = MaxVariables;
			VariableArraySize = 0;
			ReturnSign = false;
			CalculatorHistory = new Calculation[MaxHistory];
			VariableArray =new Variable[MaxVariables];
			CalculatorError = new Error("000/000","");
		}
	}
}
