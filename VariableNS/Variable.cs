namespace VariableNS
{
	public class Variable
	{
		public string Name;
		public string Value;

		public void UpdateValue(string NewValue)
		{
			Value = NewValue;
		}
		public string ExtractValueToString()
		{
			return Value;
		}
		// The empty Variable("","") stands for a name that was not found; a stored variable
		// always has a valid, non-empty name.
		public bool IsDumpVariable()
		{
			return Name == "";
		}

		//CONSTRUCTOR
		public Variable(string VariableName, string VariableValue)
		{
			Name = VariableName;
			Value = VariableValue;
		}
	}
}
