/*
 * Marks a token as an addition operator; all behavior comes from AstOperator.
 */
namespace TalroVel.MiForms.BizRules
{

	public class AstAdditionOperator : AstBinaryOperator
	{
		public AstAdditionOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
