/*
 * Root of the syntax tree: subclasses override emitSource and emitVbScript, and source() returns
 * whatever emitSource writes.
 */
using System;
using System.Text;

namespace TalroVel.MiForms.BizRules
{

	public class AstNode
	{
		public AstNode()
		{
		}

		/// <summary>
		/// Writes nothing by default, so nodes that do not override it vanish from source().
		/// </summary>
		public virtual void emitSource(StringBuilder aBuilder)
		{
		}

		/// <summary>
		/// Any node without its own override throws here, AstPageKeyword among them.
		/// </summary>
		public virtual void emitVbScript(StringBuilder aBuilder)
		{
			throw new Exception("Must be implemented");
		}

		public virtual string source()
		{
			StringBuilder builder = new StringBuilder();
			emitSource(builder);
			return builder.ToString();
		}
	}

}
