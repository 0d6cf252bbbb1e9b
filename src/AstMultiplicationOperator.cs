/*
 * Marks a *, /, % or ^ token; its output comes from AstOperator.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstMultiplicationOperator : AstBinaryOperator
	{
		public AstMultiplicationOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
