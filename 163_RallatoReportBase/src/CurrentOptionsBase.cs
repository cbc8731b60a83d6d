/*
 * Holds a report options title and a flag that records whether the title was ever assigned.
 * DeepClone copies both into a new base instance.
 */
using System;

namespace Rallato.ReportBase
{
	[Serializable]
	public class CurrentOptionsBase
	{
		private string m_Title;
		private bool m_TitleChanged;

		public CurrentOptionsBase()
		{
			m_TitleChanged = false;
		}

		public CurrentOptionsBase(bool titleChanged)
		{
			m_TitleChanged = titleChanged;
		}

		public override string ToString()
		{
			return Title;
		}

		public virtual CurrentOptionsBase DeepClone()
		{
			CurrentOptionsBase b = new CurrentOptionsBase(m_TitleChanged);
			b.m_Title = m_Title;
			return b;
		}

		public string Title
		{
			get{return m_Title;}
			set
			{
				// Any assignment marks the title changed, even the same value or null.
				m_TitleChanged = true; 
				m_Title = value;
			}
		}

		public bool TitleChanged
		{
			get{return m_TitleChanged;}
		}

	}
}
