/*
 * Common base for expression nodes; adds nothing beyond AstNode's defaults.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstExpression : AstNode
	{
		public AstExpression()
		{
		}
	}
}
