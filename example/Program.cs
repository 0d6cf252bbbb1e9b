/*
 * Builds five rule specs of the VALIDATION, TEXTASSIGNMENT, ASSIGNMENT and ACTION types in one
 * list, has the converter append the form's on-validation script for the whole list into a
 * StringBuilder, and prints that script.
 */
using System;
using System.Collections;
using System.Text;
using TalroVel.MiForms.BizRules;

// The form's part: it holds its rules as BusinessRuleSpecs and asks for the script that runs them.
ArrayList specs = new ArrayList();
specs.Add(new BusinessRuleSpec { Type = "VALIDATION", Name = "Adult", Description = "Must be 18 or over", Expression = "$Age >= 18 & \"$City\" = \"Paris\"" });
// As the tests show, this copies City into SeniorCity only when the expression is true.
specs.Add(new BusinessRuleSpec { Type = "TEXTASSIGNMENT", Name = "CopyCity", Expression = "$Age > 65", SourceField = "City", ResultField = "SeniorCity" });
specs.Add(new BusinessRuleSpec { Type = "ASSIGNMENT", Name = "Total", Expression = "$Price * $Quantity", ResultField = "Total" });
// An ACTION of the form Page = n becomes a GotoPage call to page n.
specs.Add(new BusinessRuleSpec { Type = "ACTION", Name = "NextPage", Expression = "Page = 3" });
specs.Add(new BusinessRuleSpec { Type = "VALIDATION", Name = "Empty", Description = "No expression", Expression = "" });

StringBuilder script = new StringBuilder();
new BizRuleToVbScriptConverter().AppendFormOnValidationScript(script, specs);
Console.WriteLine(script);
