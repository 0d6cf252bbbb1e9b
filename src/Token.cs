/*
 * Describes one scanned piece of a rule expression: its text, its start position, and kind flags
 * set by the factory methods. The parser asks about a token's kind through the is... methods; most
 * read the flags, while the parenthesis, bang and assignment checks compare the text, since
 * newParen sets no flag. Operator class comes from the text: addition for '+' or '-',
 * multiplication for '*', '/', '%' or '^', and boolean from the flag the scanner sets.
 */
using System;

namespace TalroVel.MiForms.BizRules
{
	
	public class Token
	{
		private int m_position;
		private string m_content = "";
		
		public string source()
		{
			return m_content;
		}
		
		/// <summary>
		/// These are public fields, so code outside the factories can change a token's kind.
		/// </summary>
		public bool m_isOperator = false;
		public bool m_isBooleanOperator = false;
		public bool m_isString = false;
		public bool m_isNumber = false;
		public bool m_isIdentifier = false;
		public bool m_isStringIdentifier = false;


		public bool m_isKeyword = false;
		
		public bool isNumber()
		{
			return m_isNumber;
		}
		
		public static Token newOperator(string current, int position, bool isBoolean)
		{
			Token result = new Token(current, position);
			result.m_isOperator = true;
			result.m_isBooleanOperator = isBoolean;
			return result;
		}
		
		public static Token newKeyword(string current, int position)
		{
			Token result = new Token(current, position);
			result.m_isKeyword = true;
			return result;
		}
		
		public static Token newIdentifier(string current, int position)
		{
			Token result = new Token(current, position);
			result.m_isIdentifier = true;
			return result;
		}
		
		/// <summary>
		/// Both flags are set, so isIdentifier and isStringIdentifier are both true.
		/// </summary>
		public static Token newStringIdentifier(string current, int position)
		{
			Token result = new Token(current, position);
			result.m_isIdentifier = true;
			result.m_isStringIdentifier = true;
			return result;
		}
		
		public static Token newString(string current, int position)
		{
			Token result = new Token(current, position);
			result.m_isString = true;
			return result;
		}
		
		public static Token newParen(string current, int position)
		{
			return new Token(current, position);
		}
		
		/// <summary>
		/// Used for every number, including ones with a decimal point.
		/// </summary>
		public static Token newInteger(string current, int position)
		{
			Token result = new Token(current, position);
			result.m_isNumber = true;
			return result;
		}
		
		public Token(string content, int position)
		{
			m_content = content;
			m_position = position;
		}
		
		public bool isKeyword()
		{
			return m_isKeyword;
		}
		
		/// <summary>
		/// Any boolean-flagged token counts, so "!" and "=" are operators to pushExpression.
		/// </summary>
		public bool isOperator()
		{
			if (isAdditionOperator())
				return true;
			if (isMultiplicationOperator())
				return true;
			if (isBooleanOperator())
				return true;
			return false;
		}
		
		public bool isAdditionOperator()
		{
			char[] operators = "+-".ToCharArray();
			// Requires the operator flag, so a string literal "+" is not an operator; "<="
			// contains no '+' or '-' and is boolean only.
			return m_isOperator && m_content.IndexOfAny(operators) != -1;
		}
		
		public bool isMultiplicationOperator()
		{
			char[] operators = "*/%^".ToCharArray();
			return m_isOperator && m_content.IndexOfAny(operators) != -1;
		}
		
		/// <summary>
		/// Compares text only, so a string literal whose text is "=" also passes; isAssignment
		/// below makes the same test.
		/// </summary>
		public bool IsAssignmentOperator()
		{
			return (m_content == "=");
		}
		
		public bool isRightParen()
		{
			return (m_content == ")");
		}
		
		public bool isString()
		{
			return m_isString;
		}
		
		public bool isLiteral()
		{
			return false;
		}
		
		public bool isIdentifier()
		{
			return m_isIdentifier;
		}
		
		public bool isStringIdentifier()
		{
			return m_isStringIdentifier;
		}
		
		public bool isBooleanOperator()
		{
			return m_isBooleanOperator;
		}
		
		public bool isAssignment()
		{
			return (m_content == "=");
		}
		
		public bool isBang()
		{
			return (m_content == "!");
		}
		
		public bool isLeftParen()
		{
			return (m_content == "(");
		}
		
		/// <summary>
		/// Wraps the text in brackets, as "[+]", for error messages such as pushPrimary's.
		/// </summary>
		public override string ToString()
		{
			return ("[" + m_content + "]");
		}
	}
}
