/*
 * Text-valued field reference from the quoted form "\"$name\"": source restores that form, while
 * script reads "Me._name.Value" with no numeric conversion.
 */
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	public class AstStringVariable : AstString
	{

		public AstStringVariable(Token aToken)
			:base(aToken)
		{
		}
		
		public override void emitSource(StringBuilder aBuilder)
		{
			aBuilder.Append("\"$" + m_token.source() + "\"");
		}

		public override void emitVbScript(StringBuilder aBuilder)
		{
			aBuilder.Append("Me._" + m_token.source() + ".Value");
		}

	}

}
