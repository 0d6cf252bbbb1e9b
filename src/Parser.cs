/*
 * Recursive-descent parser that turns a rule expression into an AstNode tree, using a Scanner with
 * one token of lookahead and a stack of nodes. push methods read tokens and push nodes; reduce
 * methods pop the operands and operator they need and push the combined node, so pushes must be
 * made in the order their reduce pops them. Parenthesis tokens are pushed as null markers that the
 * group reduction discards. A Parser keeps its scanner and stack between calls, and parse(string)
 * starts a new scanner each time.
 */
using System;
using System.Collections;

namespace TalroVel.MiForms.BizRules
{
	public class Parser
	{
		private Scanner m_scanner;
		/// <summary>
		/// Reductions pop the right operand, then the operator, then the left, which is the reverse
		/// of push order.
		/// </summary>
		private Stack m_nodeStack = new Stack();
		private string m_context;
		
		public Parser()
		{
		}
		
		/// <summary>
		/// Always false, so identifiers are typed only by their token and the assignment branch in
		/// pushExpression is never taken.
		/// </summary>
		public bool IsAssignmentContext()
		{
			return false;
		}
		
		public AstNode parse(string aString)
		{
			return  parse(aString, "NONE");
		}
		
		public AstNode parse(string aString, string context)
		{
			m_context = context;
			source(aString);
			return  parse();
		}
		
		/// <summary>
		/// Checks that parsing and re-emitting source reproduces the input with whitespace removed:
		/// "$a + 1" gives "$a+1" both ways and returns true. Both strings are also printed to the
		/// console.
		/// </summary>
		public bool parseMirrored(string aString)
		{
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			AstNode node = parse(aString);
			string mirrorString = node.source();
			
			foreach (char c in aString)
			{
				if (!char.IsWhiteSpace(c))
					builder.Append(c);
			}
			Console.WriteLine("----------------");
			Console.WriteLine(builder);
			Console.WriteLine(mirrorString);
			
			return mirrorString.Equals(builder.ToString());
		}
		
		public void source(string aString)
		{
			m_scanner = new Scanner(aString);
		}
		
		
		/// <summary>
		/// Parenthesis markers come back as null; Pop and Peek throw InvalidOperationException on
		/// an empty stack.
		/// </summary>
		public AstNode popNode()
		{
			return m_nodeStack.Pop() as AstNode;
		}
		
		public AstNode peekNode()
		{
			return m_nodeStack.Peek() as AstNode;
		}
		
		public AstNode pushNode(AstNode aNode)
		{
			m_nodeStack.Push(aNode);
			return  aNode;
		}
		
		
		private Token nextToken()
		{
			return m_scanner.nextToken();
		}
		
		public Token peekToken()
		{
			return m_scanner.peekToken();
		}

		/// <summary>
		/// The tree is whatever remains on top of the stack. A token left unconsumed throws.
		/// </summary>
		public AstNode parse()
		{
			// Leftover tokens mean the expression stopped early: "$a $b" parses $a and then throws
			// with "Unexpected token: b".
			pushExpression();
			if (peekToken() != null)
				throw new Exception("Invalid source.  Unexpected token: " + peekToken().source());
			return popNode();
		}
		
		/// <summary>
		/// An entry point separate from parse(): it reads one primary, then runs
		/// pushBooleanExpression, and returns the top node.
		/// </summary>
		public AstNode parseBooleanExpression()
		{
			pushPrimary();
			pushBooleanExpression();
			return popNode();
		}
		
		public AstNode pushBooleanExpression()
		{
			//EOS
			if (peekToken() == null)
			{
				return peekNode();
			}
			
			//inductive
			if (peekToken().isBooleanOperator())
			{
				pushBooleanOperator();
				pushPrimary();
				return reduceToBooleanExpression();
			}
			
			//base
			pushPrimary();
			return  peekNode();
		}

		/// <summary>
		/// A boolean operator takes the whole rest of the expression as its right side:
		/// "$a&gt;1&amp;$b" parses as $a&gt;(1&amp;$b).
		/// </summary>
		private AstNode pushMultiplicationOrAdditionOrBooleanExpression()
		{
			if (peekToken().isBooleanOperator())
			{
				pushBooleanOperator();
				pushExpression();
				return reduceToBooleanExpression();
			}
			else
			{
				return  pushMultiplicationOrAdditionExpression();
			}
		}
		
		
		private AstNode pushBooleanOperator()
		{
			return pushNode(new AstBooleanOperator(nextToken()));
		}
		
		private AstNode pushAdditionOperator()
		{
			return pushNode(new AstAdditionOperator(nextToken()));
		}
		
		/// <summary>
		/// Pops in reverse push order: right, operator, left.
		/// </summary>
		private AstNode reduceToBooleanExpression()
		{
			AstExpression right = popNode() as AstExpression;
			AstOperator anOperator = popNode() as AstOperator;
			AstExpression left = popNode() as AstExpression;
			return pushNode(new AstBooleanExpression(left, anOperator,right));
		}

		/// <summary>
		/// Operators associate to the right, and the script applies its own precedence to the flat
		/// text. For example, "1-2-3" parses as 1-(2-3) and is written "1 - 2 - 3". "^" is written as
		/// a call, so it takes one primary and its result is the left operand of what follows: "2^3+1"
		/// parses as (2^3)+1.
		/// </summary>
		private AstNode pushMultiplicationOrAdditionExpression()
		{
			Token current = peekToken();
			if (current.source() == "^")
			{
				pushMultiplicationExpression();
				if (peekToken() != null && peekToken().isOperator())
					return pushMultiplicationOrAdditionOrBooleanExpression();
				return peekNode();
			}
			else if (current.isMultiplicationOperator())
			{
				pushMultiplicationOperator();
				pushExpression();
				return reduceToAdditionExpression();
			}
			else if (current.isAdditionOperator())
			{
				pushAdditionOperator();
				pushExpression();
				return reduceToAdditionExpression();
			}
			else 
			{
				throw new Exception("Invalid source.  Expected multiplication or addition expression.  Got: " + current.source());
			}
		}

		/// <summary>
		/// Takes a single primary as the right operand, so raising to a sum needs parentheses, as
		/// in "2^(1+1)".
		/// </summary>
		private AstNode pushMultiplicationExpression()
		{
			pushMultiplicationOperator();
			pushPrimary();
			return  reduceToMultiplicationExpression();
		}
		
		private AstNode pushMultiplicationOperator()
		{
			return pushNode(new AstMultiplicationOperator(nextToken()));
		}

		private AstNode reduceToMultiplicationExpression()
		{
			AstExpression right = popNode() as AstExpression;
			AstOperator anOperator = popNode() as AstOperator;
			AstExpression left = popNode() as AstExpression;
			return pushNode(new AstBinaryExpression(left, anOperator,right));
		}
				
		private AstNode reduceToAdditionExpression()
		{
			AstExpression right = popNode() as AstExpression;
			AstOperator anOperator = popNode() as AstOperator;
			AstExpression left = popNode() as AstExpression;
			return pushNode(new AstBinaryExpression(left, anOperator,right));
		}
		
		private AstNode reduceToUnaryNotExpression()
		{
			AstExpression expression = popNode() as AstExpression;
			AstOperator anOperator = popNode() as AstOperator;
			return pushNode(new AstNotExpression(anOperator, expression));
		}
		
		private AstNode pushUnaryExpression()
		{
			return pushNode(null);
		}
		
		private AstNode pushRightParen()
		{
			// If ')' is missing at the end of input, nextToken returns null and the call on it
			// throws NullReferenceException; any other token throws "Whoops".
			if (!nextToken().isRightParen())
				throw new Exception("Whoops");
			return pushNode(null);
		}
		
		private AstNode pushString()
		{
			return pushNode(new AstLiteralString(nextToken()));
		}
		
		private AstNode pushAssignmentExpression()
		{
			if (!nextToken().IsAssignmentOperator())
				throw new Exception("Whoops");
			
			pushExpression();
			return reduceToAssignmentStatement();
		}
		
		private AstNode reduceToAssignmentStatement()
		{
			AstExpression expression = popNode() as AstExpression;
			return pushNode(new AstAssignmentStatement(popNode(), expression));
		}
		
		private AstNode pushLeftParen()
		{
			if (!nextToken().isLeftParen())
				throw new Exception("Whoops");
			return pushNode(null);
		}

		/// <summary>
		/// Parses one primary and, if an operator follows, everything to its right; any other
		/// token, such as the ')' that closes a group, is left for the caller.
		/// </summary>
		private AstNode pushExpression()
		{
			pushPrimary();
			
			Token upcoming = peekToken();
			if (upcoming != null)
			{
				if (IsAssignmentContext())
				{
					return pushAssignmentExpression();
				}
				else if (upcoming.isOperator())
				{
					return pushMultiplicationOrAdditionOrBooleanExpression();
				}
			}

			return peekNode();
		}
		
		public AstNode pushPrimary()
		{
			// Expects a token to remain: input ending after an operator, such as "$a+", arrives
			// with null, and token.isIdentifier() throws NullReferenceException.
			Token token = peekToken();
			// String identifiers from "\"$x\"" also report isIdentifier, so they take this branch.
			if (token.isIdentifier())
				return pushIdentifier();
			else if (token.isString())
				return pushString();
			else if (token.isNumber())
				return pushNumber();
			else if (token.isLeftParen())
			{
				// Null markers for both parentheses sit around the inner expression until
				// reduceGroupedExpression removes them.
				pushLeftParen();
				pushExpression();
				pushRightParen();
				return reduceGroupedExpression();
			}
			else if (token.isBang())
			{
				// Negation takes one primary, so "!$a&$b" negates $a only.
				pushUnaryNot();
				pushPrimary();
				return reduceToUnaryNotExpression();
			}
			else if (token.isKeyword())
			{
				// Only the exact uppercase word PAGE becomes a keyword node; any other word,
				// including "Page", becomes a numeric field reference such as
				// "CDbl(Me._Page.Value)".
				if (token.source().Equals("PAGE"))
				{
					return pushNode(new AstPageKeyword(nextToken()));
				}
				return pushIdentifier();
			}
			
			else 
				throw new Exception("Expected primary value::" + token.ToString());
		}

		private AstNode pushUnaryNot()
		{
			return pushNode(new AstNotOperator(nextToken()));
		}

		private AstNode pushIdentifier()
		{
			if (IsAssignmentContext() && peekNode() == null)
			{
				return pushNode(new AstStringVariable(nextToken()));
			}
			
			// The quoted "\"$name\"" form makes a text variable, and a bare "$name" a numeric one.
			if (peekToken().isStringIdentifier())
			{
				return pushNode(new AstStringVariable(nextToken()));
			}
			
			return pushNode(new AstNumericVariable(nextToken()));
		}

		private AstNode pushNumber()
		{
			return pushNode(new AstLiteralNumber(nextToken()));
		}
		
		private AstNode pushLiteralString()
		{
			return pushNode(new AstLiteralString(nextToken()));
		}

		private AstNode reduceGroupedExpression()
		{
			// Pops the ')' marker, then the inner expression, then the '(' marker.
			popNode();
			AstExpression expression = popNode() as AstExpression;
			popNode();
			return pushNode(new AstGroupExpression(expression));
		}

		private AstNode reduceToPrimary()
		{
			return null;
		}
	}
}
