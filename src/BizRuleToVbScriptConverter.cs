/*
 * Turns business rule specs into lines of VB script. The two Append methods write the shared
 * "expressionResult" declaration, then each spec's script preceded by a comment holding its debug
 * string. A failed conversion becomes comment lines with the exception message, so one bad rule
 * does not stop the rest. generateScript picks a writer by rule type, and each writer parses the
 * rule expression with a fresh Parser and emits the tree's script. Validation and text-assignment
 * output assigns to expressionResult, so it relies on the declaration being written first.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace TalroVel.MiForms.BizRules
{
	public class BizRuleToVbScriptConverter
	{
		public BizRuleToVbScriptConverter()
		{
		}

        /// <summary>
        /// The foreach casts each list item to BusinessRuleSpec outside the try. The output is
        /// identical to AppendFormOnValidationScript.
        /// </summary>
        public void AppendControlAfterSetDataScript(StringBuilder scriptBuilder, ArrayList someSpecs)
        {
            scriptBuilder.Append("\tDim expressionResult As Boolean");
            scriptBuilder.Append("\n\n");

            foreach (BusinessRuleSpec spec in someSpecs)
            {
                // Any exception from scanning, parsing or emitting lands in the catch, where the
                // spec's debug string and the message are written as VB comments (leading
                // apostrophe) instead of code.
                try
                {
                    string script = spec.AsVbScript();

                    scriptBuilder.Append("\n");
                    scriptBuilder.Append("\t\t'" + spec.ToDebugString());
                    scriptBuilder.Append("\n");
                    scriptBuilder.Append(script);
                    scriptBuilder.Append("\n");
                }
                catch (Exception exc)
                {
                    scriptBuilder.Append("\n");
                    scriptBuilder.Append("\t\t' Error converting business rule...\n");
                    scriptBuilder.Append("\t\t' " + spec.ToDebugString() + "\n");
                    scriptBuilder.Append("\t\t' exception message: " + exc.Message + "\n");
                }
            }
        }

        /// <summary>
        /// Writes exactly the same text as AppendControlAfterSetDataScript for the same specs.
        /// </summary>
        public void AppendFormOnValidationScript(StringBuilder scriptBuilder, ArrayList someSpecs)
        {
            scriptBuilder.Append("\tDim expressionResult As Boolean");
            scriptBuilder.Append("\n\n");

            foreach (BusinessRuleSpec spec in someSpecs)
            {
                try
                {
                    string script = spec.AsVbScript();

                    scriptBuilder.Append("\n");
                    scriptBuilder.Append("\t\t'" + spec.ToDebugString());
                    scriptBuilder.Append("\n");
                    scriptBuilder.Append(script);
                    scriptBuilder.Append("\n");
                }
                catch (Exception exc)
                {
                    scriptBuilder.Append("\n");
                    scriptBuilder.Append("\t\t' Error converting business rule...\n");
                    scriptBuilder.Append("\t\t' " + spec.ToDebugString() + "\n");
                    scriptBuilder.Append("\t\t' exception message: " + exc.Message + "\n");
                }
            }
        }

		    
		//The processing of a business rule is driven by the type
		public string generateScript(BusinessRuleSpec aSpec)
		{
			// ToUpper makes the match ignore case, so "validation" and "Validation" both select
			// the validation writer; a null Type throws NullReferenceException before any output.
			string type = aSpec.Type.ToUpper();
			
			StringBuilder builder = new StringBuilder();
			if (type.Equals("VALIDATION")) 
			{
				writeValidationScript(aSpec, builder);
			}
			else if (type.Equals("TEXTASSIGNMENT")) 
			{
				writeTextAssignmentScript(aSpec, builder);
			}
			else if (type.Equals("ASSIGNMENT")) 
			{
				writeAssignmentScript(aSpec, builder);
			}
			else if (type.Equals("EXTENSION")) 
			{
				// EXTENSION rules produce an empty string.
				;
			}
			else if (type.Equals("ACTION")) 
			{
				writeActionScript(aSpec, builder);
			}
			else 
			{
				// Unknown types yield one VB comment line rather than an exception.
				builder.Append("'Error: Unable to generate script");
			}
			return builder.ToString();
		}
			
		/// <summary>
		/// Writes an expressionResult test and, when it holds, copies the source field's Value into
		/// the result field; for ResultField "B" and SourceField "A", the inner line is
		/// "Me._B.Value=Me._A.Value".
		/// </summary>
		protected void writeTextAssignmentScript(BusinessRuleSpec aSpec, StringBuilder scriptBuilder)
		{
			Parser parser = new Parser();
			AstNode node = parser.parse(aSpec.Expression, aSpec.Type);
			scriptBuilder.Append("\t\texpressionResult=");
			node.emitVbScript(scriptBuilder);
			scriptBuilder.Append("\n");
            scriptBuilder.Append("\t\tIf expressionResult Then\n");
            scriptBuilder.Append("\t\t\t");
			scriptBuilder.Append("Me._" + aSpec.ResultField + ".Value");
			scriptBuilder.Append("=" );
			scriptBuilder.Append("Me._" + aSpec.SourceField + ".Value\n");
            scriptBuilder.Append("\t\tEnd If\n");
            
		}
		
		/// <summary>
		/// Writes one line with no trailing newline, which the Append methods add; ResultField
		/// "Total" with expression "$a+1" gives "Me._Total.Value=(CDbl(Me._a.Value) +
		/// 1).ToString()".
		/// </summary>
		protected void writeAssignmentScript(BusinessRuleSpec aSpec, StringBuilder scriptBuilder)
		{
			Parser parser = new Parser();
			AstNode node = parser.parse(aSpec.Expression, aSpec.Type);
			scriptBuilder.Append("\t\t" );
			scriptBuilder.Append("Me._" + aSpec.ResultField + ".Value");
			scriptBuilder.Append("=(" );
			node.emitVbScript(scriptBuilder);
			scriptBuilder.Append(").ToString()" );
		}
		
		protected void writeActionScript(BusinessRuleSpec aSpec, StringBuilder scriptBuilder)
		{
			// Only the first "Page = N" match is used, in any case, so the parser's "PAGE" keyword
			// matches too. If the expression has no such match, nothing at all is emitted.
			Match m = Regex.Match(aSpec.Expression, @"Page\s*=\s*(\d+)", RegexOptions.IgnoreCase);
			
			if (!m.Success)
			{
				return ;
			}
			// Only the captured digits are kept: "page=12" yields "12".
			string pageNumber = m.Groups[1].Value;
			
			Parser parser = new Parser();
			// The tree is discarded, but a parse exception still propagates, so the Append methods
			// record an unparsable action as an error comment.
			parser.parse(aSpec.Expression, aSpec.Type);
			// With "Page = 3", this writes "_component.GotoPage(_form.LoadedForm,3)" with no
			// newline.
			scriptBuilder.Append("\t\t_component.GotoPage(_form.LoadedForm," + pageNumber + ")");
		}
		
		/// <summary>
		/// Writes "expressionResult=&lt;script&gt;", then a Me.Validate call passing the rule id,
		/// the result, the escaped description twice, the names of the fields the expression reads,
		/// and the negated IsNonCritical flag.
		/// </summary>
		protected void writeValidationScript(BusinessRuleSpec aSpec, StringBuilder scriptBuilder)
		{
			Parser parser = new Parser();
			AstNode node = parser.parse(aSpec.Expression, aSpec.Type);
			
			scriptBuilder.Append("\t\texpressionResult=" );
			node.emitVbScript(scriptBuilder);
			scriptBuilder.Append("\n");
			
			
			//Scan the expression to collect the names of the fields it depends on
			
			string current = "";
			ArrayList dependents = new ArrayList();
			bool isScanningIdentifier = false;
			
			// A '$' starts a name, and the first character that is not a letter, digit or '_' ends
			// it, as in the scanner. For example, "$a+$b>$a" collects "a,b".
			foreach (char currentChar in aSpec.Expression)
			{
				if (currentChar == '$')
				{
					isScanningIdentifier = true;
					continue;
				}
				
				if (isScanningIdentifier)
				{
					if (char.IsLetterOrDigit(currentChar) || currentChar == '_')
					{
						current = current + currentChar;
					}
					else
					{
						isScanningIdentifier = false;
						// Each name is kept once, in order of first appearance.
						if (!dependents.Contains(current))
						{
							dependents.Add(current);
						}
						current = "";
					}
				}
			}
			
			// A name that runs to the end of the expression has no closing character, so it is
			// added here.
			if (isScanningIdentifier && !dependents.Contains(current))
			{
				dependents.Add(current);
			}
			
			/*Now we will have the list of dependents.
			Calling the validate method, we need to send a
			comma delimited list of valid field names corresponding
			to the parameter topValidDependentFields
			*/
			
			string topValidDependentFields = "";
			// For names a and b this builds "a,b,", and the trim below leaves "a,b"; with no names
			// the string stays empty and is not trimmed.
			foreach (string dependent in dependents)
			{
				topValidDependentFields = topValidDependentFields + dependent + ",";
			}
			
			if (topValidDependentFields.Length > 0)
			{
				topValidDependentFields = topValidDependentFields.Substring(0, topValidDependentFields.Length - 1);
			}
			
			// For id RULE0001, description Too "big", names a and b, and a critical rule, the call
			// is Me.Validate("RULE0001",expressionResult,"Too ""big""","Too ""big""","a,b",True).
			scriptBuilder.Append("\t\tMe.Validate(\"");
			scriptBuilder.Append(aSpec.Id);
			scriptBuilder.Append("\"" );
			scriptBuilder.Append(",");
			scriptBuilder.Append("expressionResult" );
			scriptBuilder.Append(",");
			scriptBuilder.Append("\"");
			scriptBuilder.Append(escapeVbString(aSpec.Description));
			scriptBuilder.Append("\"" );
			scriptBuilder.Append(",");
			scriptBuilder.Append("\"");
			scriptBuilder.Append(escapeVbString(aSpec.Description));
			scriptBuilder.Append("\"" );
			scriptBuilder.Append(",");
			scriptBuilder.Append("\"");
			scriptBuilder.Append(topValidDependentFields);
			scriptBuilder.Append("\"" );
			scriptBuilder.Append(",");
			// Append(bool) writes "True" or "False", so a rule with IsNonCritical false passes
			// True.
			scriptBuilder.Append(!aSpec.IsNonCritical);
			scriptBuilder.Append(")");
			
		}

		/// <summary>
		/// Doubles each double quote, which is VB's escape inside string literals; a null
		/// description returns null, and appending null writes nothing.
		/// </summary>
		private static string escapeVbString(string aValue)
		{
			if (aValue == null)
				return null;
			return aValue.Replace("\"", "\"\"");
		}
	}
}
