/*
 * Represents one error as a code string, read as two three-digit numbers for a major category and
 * a minor subcode, plus an argument, and turns it into a message for the user. The code "000/000"
 * is the no-error value: ResetError writes it and IsNone tests for it. The constructor, Update and
 * Assign overwrite both fields with no checks, so a badly formed code only shows up when
 * ErrorDescription parses it. Callers should test IsNone before asking for a description, because
 * code zero falls through to the undefined-error text.
 */
namespace ErrorNS
{
    public class Error
    {
        /// <summary>
        /// Must be at least seven characters, with digits at positions 0-2 and 4-6. Position 3 is
        /// never read by parsing, but IsNone compares the whole string exactly.
        /// </summary>
        private string ErrorCode;
        /// <summary>
        /// Spliced into only some messages, such as the operator, variable, file and conversion
        /// ones. Other messages ignore it.
        /// </summary>
        private string ErrorArguement;
        /// <summary>
        /// Reads the code fresh on every call and changes no state. It picks a category by the
        /// major number, then a message by the minor number. Any subcode that is not listed gets
        /// that category's fallback text.
        /// </summary>
        public string ErrorDescription()
        {
            string Out;
            // Substring throws if the code is shorter than seven characters. Convert.ToInt32
            // throws on non-numeric text. For example, "001/003" gives major 1 and minor 3, which
            // yields "Divide by zero " followed by the argument.
            int MajorError = System.Convert.ToInt32(this.ErrorCode.Substring(0, 3));
            // Reads characters 4-6, so "002/010" gives minor 10. Leading zeros are harmless
            // because the text is parsed as a number.
            int MinorError = System.Convert.ToInt32(this.ErrorCode.Substring(4, 3));
            // Category 1 covers evaluating expressions: operators, parentheses and division.
            if (MajorError == 1)
            {
                if (MinorError == 1)
                {
                    Out = "Error on calculation " + this.ErrorArguement;
                }
                else if (MinorError == 2)
                {
                    Out = "Unknown operator " + this.ErrorArguement;
                }
                else if (MinorError == 3)
                {
                    Out = "Divide by zero " + this.ErrorArguement;
                }
                else if (MinorError == 4)
                {
                    // This message and subcodes 6 and 10 are fixed texts and do not use the
                    // argument.
                    Out = "Invalid parentheses mass (Did you forget ')' or '(' ?)";
                }
                else if (MinorError == 5)
                {
                    Out = "Operator " + this.ErrorArguement + " must have at least one variable near it";
                }
                else if (MinorError == 6)
                {
                    Out = "Operator % must be found between two integers";
                }
                else if (MinorError == 7)
                {
                    Out = "Operator " + this.ErrorArguement + " must have right input";
                }
                else if (MinorError == 8)
                {
                    Out = "Operator " + this.ErrorArguement + " is dual sided";
                }
                else if (MinorError == 9)
                {
                    Out = "Operator " + this.ErrorArguement + " must have either left or right imput";
                }
                else if (MinorError == 10)
                {
                    Out = "Invalid expression inside parenthesis (Did you leave it empty?)";
                }
                else
                {
                    // Covers subcode 0 and anything above 10.
                    Out = "Error on calculation (This message indicates a bug)";
                }

            }
            else if (MajorError == 2)
            {
                // Category 2 covers variables. Subcode 3 is not listed, so it gets the fallback
                // message below.
                if (MinorError == 1)
                {
                    Out = "Undefined variable " + this.ErrorArguement;
                }
                else if (MinorError == 2)
                {
                    Out = "Variable name is not valid: " + this.ErrorArguement;
                }
                else if (MinorError == 4)
                {
                    Out = "Cannot store any more variables";
                }
                else if (MinorError == 5)
                {
                    Out = "Current variable block size exceeds the maximum size (This message indicates a bug)";
                }
                else if (MinorError == 6)
                {
                    Out = "Variable value is not valid";
                }
                else if (MinorError == 7)
                {
                    Out = "Cannot use a CaLix keyword as a variable name (This message indicates a bug)";
                }
                else
                {
                    Out = "Variable handling error (This message indicates a bug)";
                }

            }
            else if (MajorError == 3)
            {
                // Category 3 (if) and category 4 (while) share subcodes 1-8, with 6 unlisted in
                // both; only subcode 8 and the fallback give a different message per category.
                if (MinorError == 1)
                {
                    Out = "Missing statements begin symbol {";
                }
                else if (MinorError == 2)
                {
                    Out = "Missing condition end symbol )";
                }
                else if (MinorError == 3)
                {
                    Out = "Missing condition begin symbol ( (This message indicates a bug)";
                }
                else if (MinorError == 4)
                {
                    Out = "Missing statements end symbol }";
                }
                else if (MinorError == 5)
                {
                    Out = "Invalid parameters after statements end symbol }";
                }
                else if (MinorError == 7)
                {
                    Out = "Invalid parameters after condition end symbol )";
                }
                else if (MinorError == 8)
                {
                    Out = "If statement empty condition";
                }
                else
                {
                    // Catches subcode 6, which is skipped in the list above, along with any other
                    // unlisted value.
                    Out = "If Statement error (This message indicates a bug)";
                }

            }
            else if (MajorError == 4)
            {
                if (MinorError == 1)
                {
                    Out = "Missing statements begin symbol {";
                }
                else if (MinorError == 2)
                {
                    Out = "Missing condition end symbol )";
                }
                else if (MinorError == 3)
                {
                    Out = "Missing condition begin symbol ( (This message indicates a bug)";
                }
                else if (MinorError == 4)
                {
                    Out = "Missing statements end symbol }";
                }
                else if (MinorError == 5)
                {
                    Out = "Invalid parameters after statements end symbol }";
                }
                else if (MinorError == 7)
                {
                    Out = "Invalid parameters after condition end symbol )";
                }
                else if (MinorError == 8)
                {
                    Out = "While statement empty condition";
                }
                else
                {
                    Out = "While Statement error (This message indicates a bug)";
                }

            }
            else if (MajorError == 5)
            {
                // Category 5 has only two specific subcodes. Every other value gives the generic
                // text.
                if (MinorError == 1)
                {
                    Out = "No statements found (This message indicates a bug)";
                }
                else if (MinorError == 2)
                {
                    Out = "Cannot evaluate input type (This message indicates a bug)";
                }
                else
                {
                    Out = "Generic error (This message indicates a bug)";
                }

            }
            else if (MajorError == 6)
            {
                // Category 6 covers the delete statement and its parentheses.
                if (MinorError == 1)
                {
                    Out = "Delete statement must have a ( sign (This message indicates a bug)";
                }
                else if (MinorError == 2)
                {
                    Out = "Delete statement must have a ) sign";
                }
                else if (MinorError == 3)
                {
                    Out = "Delete statement parentheses mismatch (This message indicates a bug)";
                }
                else
                {
                    // Unlike most fallbacks, this one does not carry the bug marker.
                    Out = "Delete statement error";
                }

            }
            else if (MajorError == 7)
            {
                // Category 7 covers file access and reading configuration. The argument names the
                // file or the property.
                if (MinorError == 1)
                {
                    Out = "Unable to access file " + this.ErrorArguement;
                }
                else if (MinorError == 2)
                {
                    Out = "Configuration file " + this.ErrorArguement + " is not in valid format";
                }
                else if (MinorError == 3)
                {
                    Out = "Unable to read property " + this.ErrorArguement + " from configuration file";
                }
                else
                {
                    Out = "File IO error";
                }

            }
            else if (MajorError == 8)
            {
                // Category 8 covers failed type conversions, with the argument being the value
                // that could not be converted.
                if (MinorError == 1)
                {
                    Out = "Unable to convert " + this.ErrorArguement + " to integer";
                }
                else if (MinorError == 2)
                {
                    Out = "Unable to convert " + this.ErrorArguement + " to boolean";
                }
                else
                {
                    Out = "Generic type Error";
                }

            }
            else
            {
                // Reached for major 0 as well, so the no-error code "000/000" is described as an
                // undefined error.
                Out = "Undefined error (This message indicates a bug)";
            }
            return Out;
        }
        /// <summary>
        /// This is an exact string comparison. "000-000" parses to zero in ErrorDescription, yet it
        /// still counts as an error here.
        /// </summary>
        public bool IsNone()
        {
            return this.ErrorCode == "000/000";
        }
        /// <summary>
        /// Returns the object to the no-error state. It sets the argument to empty rather than
        /// null, so string concatenation in a later description stays well defined.
        /// </summary>
        public void ResetError()
        {
            this.ErrorCode = "000/000";
            this.ErrorArguement = "";
        }
        /// <summary>
        /// Overwrites both fields with no format check. A malformed code only fails later, when
        /// ErrorDescription parses it.
        /// </summary>
        public void Update(string ErrorCodeString, string ErrorArguementString)
        {
            this.ErrorCode = ErrorCodeString;
            this.ErrorArguement = ErrorArguementString;
        }
        /// <summary>
        /// Copies both fields into this instance and returns it so calls can be chained. Err must
        /// not be null. Passing this instance itself leaves it unchanged.
        /// </summary>
        public Error Assign(Error Err)
        {
            this.ErrorCode = Err.ErrorCode;
            this.ErrorArguement = Err.ErrorArguement;
            return this;
        }
        /// <summary>
        /// Pass "000/000" to start with no error. No other default exists, so both arguments must
        /// always be given.
        /// </summary>
        public Error(string ErrorCodeString, string ErrorArguementString)
        {
            this.ErrorCode = ErrorCodeString;
            this.ErrorArguement = ErrorArguementString;
        }
    }
}
