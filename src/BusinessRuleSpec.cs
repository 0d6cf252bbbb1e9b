/*
 * Holds one business rule's settings and turns itself into VB script through a new
 * BizRuleToVbScriptConverter on each AsVbScript call. Each new spec draws a sequential id from a
 * counter shared by all instances.
 */
using System.Collections;

namespace TalroVel.MiForms.BizRules
{
	public class BusinessRuleSpec
	{		
		private string m_strID;
		private static int _nCount; //the number of rule specs created...number is used in the rule id
		private string m_strBusinessRuleType;
		private bool m_bNonCritical = false;
		private string m_strName = "";
		private string m_strDescription = "";
		private string m_strExpression = "";
		private string m_strResultField = "";
		private string m_strSourceField = "";
		private ArrayList m_aryFeedback = new ArrayList();
		private ArrayList m_aryTypeStrings = new ArrayList();
		
		public BusinessRuleSpec()
		{
			// The first spec created gets "RULE0001"; "0000" sets a minimum of four digits, so the
			// 10000th gets "RULE10000". Setting Id afterwards replaces the value without touching
			// the counter.
			_nCount++;
			m_strID = "RULE" + _nCount.ToString("0000");
		}
		
		public bool IsNonCritical
		{
			get { return m_bNonCritical; }
			set { m_bNonCritical = value; }
		}
		
		public ArrayList Feedback
		{
			get
			{
				return m_aryFeedback;
			}
			set
			{
				m_aryFeedback = value;
			}
		}
		
		public string Description
		{
			get
			{
				return m_strDescription;
			}
			set
			{
				m_strDescription = value;
			}
		}
		
		public string Expression
		{
			get
			{
				return m_strExpression;
			}
			set
			{
				m_strExpression = value;
			}
		}
		
		public string SourceField
		{
			get { return m_strSourceField; }
			set { m_strSourceField = value; }
		}

		public string ToDebugString()
		{
			// Type is null until set and concatenates as empty text; Name starts as "", but
			// Name.ToString() throws if Name is set to null.
			return Type + " :: " + Name.ToString() + " :: " + Expression;
		}

		public string AsVbScript()
		{
			BizRuleToVbScriptConverter converter = new BizRuleToVbScriptConverter();
			return converter.generateScript(this);
		}

		public string ResultField
		{
			get { return m_strResultField; }
			set { m_strResultField = value; }
		}

		public string Type
		{
			get { return m_strBusinessRuleType; }
			set { m_strBusinessRuleType = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string Id
		{
			get { return m_strID; }
			set { m_strID = value; }
		}
	}
}
