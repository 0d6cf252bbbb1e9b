/*
 * Splits a rule expression into Tokens one at a time. The constructor reads the first token ahead,
 * so peekToken shows the next token and nextToken returns it while reading the one after; null
 * marks the end. fetchNextToken skips whitespace and picks a token kind from the first character,
 * and the upThrough helpers consume the rest of the token.
 */
using System;
using System.Text;

namespace TalroVel.MiForms.BizRules
{
	
	public class Scanner
	{
		private string m_source;
		private int m_index;
		/// <summary>
		/// Lookahead token; null once the input is used up or an unrecognized character is met.
		/// </summary>
		private Token m_currentToken;

		public Scanner(string aString)
		{
			m_source = aString;
			m_index = 0;
			m_currentToken = fetchNextToken();
		}

		public Token peekToken()
		{
			return m_currentToken;
		}

		public bool hasNextCharacter()
		{
			return m_index < m_source.Length;
		}
		
		public bool hasToken()
		{
			return m_currentToken != null;
		}
		
		public char peekCharacter()
		{
			// Indexes directly, so calling this at the end of the input throws
			// IndexOutOfRangeException.
			return m_source[m_index];
		}
		
		public char nextCharacter()
		{
			char nextChar = peekCharacter();
			// A NUL character is returned without advancing the index.
			if (nextChar == '\0')
				return '\0';
			m_index++;
			return nextChar;
		}
		
		public Token nextToken()
		{
			if (hasToken())
			{
				Token result = m_currentToken;
				m_currentToken = fetchNextToken();
				return result;
			}
			else
				return null;
		}
		
		private Token fetchNextToken()
		{
			bool isSkippingWhiteSpace = true;
			char currentChar = '\0';
			int tokenPosition = 0;
			while (isSkippingWhiteSpace)
			{
				if (hasNextCharacter())
				{
					currentChar = peekCharacter();
					isSkippingWhiteSpace = char.IsWhiteSpace(currentChar);
					if (isSkippingWhiteSpace)
						nextCharacter();
					// When the loop ends, this holds the index of the token's first character.
					tokenPosition = m_index;
				}
				else
				{
					return null;
				}
			}
			
			
			switch (currentChar)
			{
				// Only '<' and '>' can take a following '=', giving "<=" or ">="; "<>" scans as
				// two tokens.
				case '<' : case '>' : 
				{
					char nextChar = nextCharacter();
					string opString = nextChar.ToString();
					if (peekCharacter() == '=')
					{
						opString += nextCharacter();
					}
					return Token.newOperator(opString, tokenPosition, true);
				}
				
				// Single-character boolean operators, so "==" and "!=" each scan as two tokens.
				case '=' : case '!' : case '&' : case '|' : case '@' : 
				{
					char nextChar = nextCharacter();
					return Token.newOperator("" + nextChar, tokenPosition, true); //Boolean operator
				}
				
				case '+' : case '-' : case '/' : 
				{
					char nextChar = nextCharacter();
					return Token.newOperator("" + nextChar, tokenPosition, false); //Arithmetic operator
				}

				case '%' : case '*' : case '^' : 
				{
					char nextChar = nextCharacter();
					return Token.newOperator("" + nextChar, tokenPosition, false); //Arithmetic operator
				}

				// The '$' is dropped: "$total_1+" yields the identifier "total_1".
				case '$':
				{
					nextCharacter();
					return Token.newIdentifier(upThroughNonIdentifierChar(), tokenPosition);
				}
				
				// Text runs to the next '"': "\"$city\"" yields string identifier "city" and
				// "\"abc\"" yields string "abc"; a missing closing quote throws "Invalid token".
				case '"':
				{
					nextCharacter();
					if (peekCharacter() == '$')
					{
						nextCharacter();
						return Token.newStringIdentifier(upThrough('"'), tokenPosition);
					}
					else
					{
						return Token.newString(upThrough('"'), tokenPosition);
					}
				}
				
				case '(': case ')':
				{
					return Token.newParen(nextCharacter().ToString(), tokenPosition);
				}
				default :
				{
					if (char.IsDigit(currentChar))
					{
						// Digits and dots in any mix make one number token, as in "3.14".
						string number = upThroughNonDigit();
						return Token.newInteger(number, tokenPosition);
					}
					else if (Char.IsLetter(currentChar))
					{
						// Words start with a letter and keep letters, digits and '_', as in
						// "PAGE".
						return Token.newKeyword(upThroughNonIdentifierChar(), tokenPosition);
					}
					else
					{
						// Any other character, such as '#', returns null, which hasToken and
						// nextToken treat as the end of input, so the rest of the string is never
						// read.
						return null;
					}
				}
			}
		}
		
		private string upThroughNonIdentifierChar()
		{
			StringBuilder buffy = new StringBuilder();
			bool isReading = true;
			while (isReading)
			{
				if (hasNextCharacter())
				{
					char next = peekCharacter();
					if (Char.IsLetterOrDigit(next) | next == '_')
					{
						buffy.Append(nextCharacter());
					}
					else
					{
						isReading = false;
					}
				}
				else
				{
					isReading = false;
				}
			}
			return buffy.ToString();
		}
		
		/// <summary>
		/// Consumes the closing character but leaves it out of the result.
		/// </summary>
		private string upThrough(char aChar)
		{
			StringBuilder buffy = new StringBuilder();
			bool isReading = true;
			while (isReading)
			{
				if (hasNextCharacter())
				{
					char next = peekCharacter();
					if (next == aChar)
					{
						isReading = false;
						nextCharacter();
					}
					else
					{
						buffy.Append(nextCharacter());
					}
				}
				else
				{
					throw new Exception("Invalid token");
				}
			}
			return buffy.ToString();
		}
		
		private string upThroughNonDigit()
		{
			StringBuilder buffy = new StringBuilder();
			bool isReading = true;
			while (isReading)
			{
				if (hasNextCharacter())
				{
					char next = peekCharacter();
					if (Char.IsDigit(next))
					{
						buffy.Append(nextCharacter());
					}
					else if (next == '.')
					{
						buffy.Append(nextCharacter());
					}
					else
					{
						isReading = false;
					}
				}
				else
				{
					isReading = false;
				}
			}
			return buffy.ToString();
		}
	}
}
