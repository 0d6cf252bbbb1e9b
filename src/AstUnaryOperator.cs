/*
 * Base for operators that take one operand; adds nothing to AstOperator.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstUnaryOperator : AstOperator
	{
		public AstUnaryOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
