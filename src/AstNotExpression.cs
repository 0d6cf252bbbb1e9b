/*
 * Negation node: its source form is the operator followed by the operand, as "!$a", while its
 * script form wraps the operand's script in "Not (...)".
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstNotExpression : AstExpression
	{
		private AstOperator _operator;
        private AstExpression _expression;

        public AstNotExpression(AstOperator anOperator, AstExpression anExpression)
		{
			_operator = anOperator;
			_expression = anExpression;
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			_operator.emitSource(aBuilder);
			_expression.emitSource(aBuilder);
		}

		public override void emitVbScript(StringBuilder aBuilder)
		{
			// The parentheses keep Not applied to the whole operand script.
			aBuilder.Append("Not (");
			_expression.emitVbScript(aBuilder);
			aBuilder.Append(")");
		}

	}
}
