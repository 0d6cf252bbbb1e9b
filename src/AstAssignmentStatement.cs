/*
 * Assignment-statement node whose constructor keeps neither argument, so it holds no state.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class AstAssignmentStatement : AstNode
	{
		public AstAssignmentStatement(AstNode aNode, AstExpression anExpression)
		{
		}
	}
}
