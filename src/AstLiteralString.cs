/*
 * Quoted string nodes: AstString writes its token text between double quotes for both outputs, and
 * AstLiteralString adds nothing.
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstString : AstExpression
	{
        protected Token m_token;

		public AstString(Token aToken)
		{
			m_token = aToken;
		}

		public override void emitSource(StringBuilder aBuilder)
		{
			// The scanner ends a string at its first '"', so the text holds no quote that would
			// need escaping.
			aBuilder.Append("\"" + m_token.source() + "\"");
		}

		public override void emitVbScript(StringBuilder aBuilder)
		{
			emitSource(aBuilder);
		}
	}

	public class AstLiteralString : AstString
	{

		public AstLiteralString(Token aToken)
			:base (aToken)
		{
		}
	}
}
