/*
 * Holds a left operand, an operator and a right operand, and writes them either as script text or
 * as rule source. In script output, "^" becomes a Math.Pow call, and every other operator goes
 * between the operands with the spacing AstOperator adds.
 */
using System;
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	
	public class AstBinaryExpression : AstExpression
	{
		private AstExpression _left;
        private AstOperator _operator;
        private AstExpression _right;
        
        public AstBinaryExpression(AstExpression left, AstOperator anOperator, AstExpression right)
		{
			this._left = left;
			this._operator = anOperator;
			this._right = right;
		}
		
		public override void emitVbScript(StringBuilder aBuilder)
		{
			// "2^3" is written "Math.Pow(2,3)" rather than infix; operands emit recursively, so
			// nested powers become nested calls.
			if (_operator.source() == "^")
			{
				aBuilder.Append("Math.Pow(");
				_left.emitVbScript(aBuilder);
				aBuilder.Append(",");
				_right.emitVbScript(aBuilder);
				aBuilder.Append(")");
				return ;
			}
			
			_left.emitVbScript(aBuilder);
			_operator.emitVbScript(aBuilder);
			_right.emitVbScript(aBuilder);
		}

		/// <summary>
		/// Source form adds no spaces, so "$a+1" comes back as "$a+1".
		/// </summary>
		public override void emitSource(StringBuilder aBuilder)
		{
			_left.emitSource(aBuilder);
			_operator.emitSource(aBuilder);
			_right.emitSource(aBuilder);
		}

	}
}
