/*
 * Base for binary operator nodes; adds nothing to AstOperator's token handling.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstBinaryOperator : AstOperator
	{
		public AstBinaryOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
