/*
 * Wraps an inner expression in parentheses in both source and script output, so the grouping the
 * parser saw survives in the flat text.
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstGroupExpression : AstExpression
	{
		private AstExpression m_expression;
		
		public AstGroupExpression(AstExpression anExpression)
		{
			m_expression = anExpression;
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append("(");
			m_expression.emitSource(aBuilder);
			aBuilder.Append(")");
		}
		
		public override void emitVbScript(StringBuilder aBuilder)
		{
			aBuilder.Append("(");
			m_expression.emitVbScript(aBuilder);
			aBuilder.Append(")");
		}

	}
}
