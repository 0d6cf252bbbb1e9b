/*
 * Declares an empty class that holds no state and defines no behavior.
 */
namespace TalroVel.MiForms.BizRules
{
	
	public class EvaluationEnvironment
	{
		public EvaluationEnvironment()
		{
		}
	}
}
