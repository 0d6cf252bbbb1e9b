/*
 * Marks the "!" token that starts a negation.
 */
namespace TalroVel.MiForms.BizRules
{

	public class AstNotOperator : AstUnaryOperator
	{
		public AstNotOperator(Token aToken)
			:base(aToken)
		{
		}
	}
}
