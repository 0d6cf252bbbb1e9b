/*
 * Number-valued field reference: "$price" in source becomes "CDbl(Me._price.Value)" in script,
 * which converts the field value to a double.
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstNumericVariable : AstExpression
	{
		private Token m_token;
		
		public AstNumericVariable(Token aToken)
		{
			m_token = aToken;
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append("$");
			aBuilder.Append(m_token.source());
		}

		public override void emitVbScript(StringBuilder aBuilder)
		{
			aBuilder.Append("CDbl(Me._" + m_token.source() + ".Value)");
		}

	}
}
