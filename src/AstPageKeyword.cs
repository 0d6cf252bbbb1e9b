/*
 * Node for the PAGE keyword; source writes "PAGE", and script output falls to AstNode, which
 * throws.
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstPageKeyword : AstExpression
	{
		private Token m_token;
		
		public AstPageKeyword(Token aToken)
		{
			m_token = aToken;
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append("PAGE");
		}
	}
}
