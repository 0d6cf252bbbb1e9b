/*
 * Operator node that writes its token text for source and maps it to a script operator: "%" to
 * Mod, "&" to And, "|" to Or, "@" to Xor, anything else unchanged. Every script operator gets a
 * space on each side, so "+" is written " + ".
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstOperator : AstNode
	{
		private Token m_token;
		
		public AstOperator(Token aToken)
		{
			m_token = aToken;
		}
		
		public override void emitVbScript(StringBuilder aBuilder)
		{
			// source() goes through emitSource, so it yields the same token text that the later
			// checks read directly.
			if (source() == "%")
			{
				aBuilder.Append(" Mod ");
				return ;
			}
			if (m_token.source() == "&")
			{
				aBuilder.Append(" And ");
				return ;
			}
			if (m_token.source() == "|")
			{
				aBuilder.Append(" Or ");
				return ;
			}
			if (m_token.source() == "@")
			{
				aBuilder.Append(" Xor ");
				return ;
			}
			aBuilder.Append(" " + m_token.source() + " ");
		}
		
		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append(m_token.source());
		}

	}
}
