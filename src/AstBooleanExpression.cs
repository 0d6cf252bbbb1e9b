/*
 * Declares a binary expression node that adds nothing, passing both operands and operator straight
 * to its base.
 */
namespace TalroVel.MiForms.BizRules
{
	public class AstBooleanExpression :
		AstBinaryExpression
	{
		public AstBooleanExpression(AstExpression left, AstOperator anOperator, AstExpression right) :
			base(left, anOperator, right)
		{
		}
	}
}
