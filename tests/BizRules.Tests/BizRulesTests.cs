/*
 * xUnit tests that pin the exact VB script text the rules produce. They cover the converter's
 * output for a rule list, the AsVbScript output of each rule type, the parser's operator
 * translation and its round trip back to rule text, Id numbering, and which inputs throw.
 */
using System;
using System.Collections;
using System.Text;
using Xunit;

namespace TalroVel.MiForms.BizRules.Tests
{
	public class BizRulesTests
	{
		/// <summary>
		/// The fixed name "n" is what shows up in the "TYPE :: n :: expression" header lines of the
		/// expected output.
		/// </summary>
		private static BusinessRuleSpec Spec(string type, string expression)
		{
			BusinessRuleSpec spec = new BusinessRuleSpec();
			spec.Type = type;
			spec.Name = "n";
			spec.Expression = expression;
			return spec;
		}

		[Fact]
		public void RuleListBecomesScriptBlockAndABadRuleBecomesAComment()
		{
			BusinessRuleSpec assignment = Spec("ASSIGNMENT", "$a + 1");
			assignment.ResultField = "r";
			ArrayList specs = new ArrayList();
			specs.Add(Spec("ACTION", "Page = 3"));
			specs.Add(Spec("VALIDATION", "PAGE = 2"));
			specs.Add(assignment);

			// Output opens with the Dim of expressionResult. Each rule then gets a blank line and
			// a header comment before its script. The VALIDATION "PAGE = 2" fails and becomes
			// three comment lines carrying the exception message instead of script.
			string expected = "\tDim expressionResult As Boolean\n\n"
				+ "\n\t\t'ACTION :: n :: Page = 3\n\t\t_component.GotoPage(_form.LoadedForm,3)\n"
				+ "\n\t\t' Error converting business rule...\n\t\t' VALIDATION :: n :: PAGE = 2\n\t\t' exception message: Must be implemented\n"
				+ "\n\t\t'ASSIGNMENT :: n :: $a + 1\n\t\tMe._r.Value=(CDbl(Me._a.Value) + 1).ToString()\n";
			StringBuilder onValidation = new StringBuilder();
			new BizRuleToVbScriptConverter().AppendFormOnValidationScript(onValidation, specs);
			StringBuilder afterSetData = new StringBuilder();
			new BizRuleToVbScriptConverter().AppendControlAfterSetDataScript(afterSetData, specs);
			Assert.Equal(expected, onValidation.ToString());
			// Both converter entry points must give identical text for the same list.
			Assert.Equal(expected, afterSetData.ToString());
		}

		[Fact]
		public void ValidationEvaluatesThenCallsValidateWithItsFields()
		{
			// $Age is wrapped in CDbl, while the quoted "$City" becomes the field's raw Value, and
			// & becomes And.
			BusinessRuleSpec nonCritical = Spec("VALIDATION", "$Age >= 18 & \"$City\" = \"Paris\"");
			nonCritical.Description = "say \"hi\"";
			nonCritical.IsNonCritical = true;
			// Quotes in the description are doubled inside the VB string, and the description is
			// passed twice. Fields are listed in order of appearance, and the last argument is
			// False because IsNonCritical is set.
			Assert.Equal("\t\texpressionResult=CDbl(Me._Age.Value) >= 18 And Me._City.Value = \"Paris\"\n"
				+ "\t\tMe.Validate(\"" + nonCritical.Id + "\",expressionResult,\"say \"\"hi\"\"\",\"say \"\"hi\"\"\",\"Age,City\",False)",
				nonCritical.AsVbScript());

			BusinessRuleSpec critical = Spec("VALIDATION", "$first_name > 1 & $b < 2 | \"$home_town\" = \"x\"");
			// With no description, both description arguments are empty strings. Underscored field
			// names are kept whole, and a critical rule ends with True.
			Assert.EndsWith(",\"\",\"\",\"first_name,b,home_town\",True)", critical.AsVbScript());
		}

		[Fact]
		public void TextAssignmentCopiesSourceFieldWhenTrue()
		{
			BusinessRuleSpec spec = Spec("TEXTASSIGNMENT", "$Age > 65");
			spec.SourceField = "City";
			spec.ResultField = "SeniorCity";
			Assert.Equal("\t\texpressionResult=CDbl(Me._Age.Value) > 65\n\t\tIf expressionResult Then\n"
				+ "\t\t\tMe._SeniorCity.Value=Me._City.Value\n\t\tEnd If\n", spec.AsVbScript());
		}

		[Fact]
		public void AssignmentStoresExpressionAsText()
		{
			BusinessRuleSpec spec = Spec("ASSIGNMENT", "$Price * $Quantity");
			spec.ResultField = "Total";
			Assert.Equal("\t\tMe._Total.Value=(CDbl(Me._Price.Value) * CDbl(Me._Quantity.Value)).ToString()", spec.AsVbScript());
		}

		[Fact]
		public void ActionGoesToTheNamedPage()
		{
			Assert.Equal("\t\t_component.GotoPage(_form.LoadedForm,3)", Spec("ACTION", "Page = 3").AsVbScript());
			Assert.Equal("\t\t_component.GotoPage(_form.LoadedForm,2)", Spec("ACTION", "PAGE = 2").AsVbScript());
			// An ACTION that is not a Page assignment yields no script.
			Assert.Equal("", Spec("ACTION", "$a > 1").AsVbScript());
		}

		[Fact]
		public void TypeIsMatchedInAnyCase()
		{
			BusinessRuleSpec spec = Spec("assignment", "1");
			spec.ResultField = "r";
			// The lowercase "assignment" still matches, so the type is compared without regard to
			// case.
			Assert.Equal("\t\tMe._r.Value=(1).ToString()", spec.AsVbScript());
			Assert.Equal("", Spec("Extension", "$a").AsVbScript());
			// An unknown type yields an error comment, while Extension yields nothing.
			Assert.Equal("'Error: Unable to generate script", Spec("LOOKUP", "$a").AsVbScript());
		}

		[Theory]
		[InlineData("$n", "CDbl(Me._n.Value)")]
		[InlineData("\"$s\" = \"x\"", "Me._s.Value = \"x\"")]
		[InlineData("$a % 2", "CDbl(Me._a.Value) Mod 2")]
		[InlineData("$a & $b | $c", "CDbl(Me._a.Value) And CDbl(Me._b.Value) Or CDbl(Me._c.Value)")]
		[InlineData("$x | $y @ $z", "CDbl(Me._x.Value) Or CDbl(Me._y.Value) Xor CDbl(Me._z.Value)")]
		[InlineData("!($a > 1)", "Not ((CDbl(Me._a.Value) > 1))")]
		[InlineData("2 ^ 3", "Math.Pow(2,3)")]
		[InlineData("2 ^ 3 + 1", "Math.Pow(2,3) + 1")]
		[InlineData("($a + 1) * 2", "(CDbl(Me._a.Value) + 1) * 2")]
		public void ExpressionBecomesScript(string expression, string script)
		{
			StringBuilder builder = new StringBuilder();
			new Parser().parse(expression).emitVbScript(builder);
			Assert.Equal(script, builder.ToString());
		}

		[Fact]
		public void ExpressionBecomesRuleTextAgain()
		{
			// source() drops all spaces but keeps the quotes around "$s" and "t".
			Assert.Equal("$a+\"$s\"&!(2^\"t\")", new Parser().parse("$a + \"$s\" & !(2 ^ \"t\")").source());
			Assert.Equal("$x|$y@$z", new Parser().parse("$x | $y @ $z").source());
			Assert.True(new Parser().parseMirrored("$a >= 1.5 & PAGE = 2"));
			// parseMirrored returns false rather than throwing on ";".
			Assert.False(new Parser().parseMirrored("$a;$b"));
		}

		[Fact]
		public void RulesAreNumberedInCreationOrder()
		{
			BusinessRuleSpec first = Spec("ACTION", "Page = 1");
			BusinessRuleSpec second = new BusinessRuleSpec();
			Assert.Matches("^RULE[0-9]{4}$", first.Id);
			// Each new spec takes the next four-digit number, so RULE0041 is followed by RULE0042.
			Assert.Equal("RULE" + (int.Parse(first.Id.Substring(4)) + 1).ToString("0000"), second.Id);
			Assert.Equal("ACTION :: n :: Page = 1", first.ToDebugString());
		}

		[Fact]
		public void BadRulesThrow()
		{
			// An unterminated quote throws a plain Exception with the message "Invalid token".
			Assert.Equal("Invalid token", Assert.Throws<Exception>(() => new Parser().parse("\"Paris")).Message);
			Assert.Throws<Exception>(() => new Parser().parse("$a \"1-2\" 3"));
			// An empty expression, a trailing operator and a null type each surface as a
			// NullReferenceException from AsVbScript.
			Assert.Throws<NullReferenceException>(() => Spec("VALIDATION", "").AsVbScript());
			Assert.Throws<NullReferenceException>(() => Spec("ACTION", "Page = 3 +").AsVbScript());
			Assert.Throws<NullReferenceException>(() => Spec(null, "$a").AsVbScript());
		}
	}
}
