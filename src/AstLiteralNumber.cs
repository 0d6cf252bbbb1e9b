/*
 * Numeric literal node that writes its token text unchanged to both source and script, such as
 * "3.14".
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstLiteralNumber : AstExpression
	{
		private Token m_token;

		public AstLiteralNumber(Token aToken)
		{
			m_token = aToken;
		}

		public override void emitVbScript(StringBuilder aBuilder)
		{
			aBuilder.Append(m_token.source());
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append(m_token.source());
		}

	}
}
