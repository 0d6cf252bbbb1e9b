/*
 * Marks a comparison or logical operator token; its output comes from AstOperator.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstBooleanOperator : AstBinaryOperator
	{
		public AstBooleanOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
