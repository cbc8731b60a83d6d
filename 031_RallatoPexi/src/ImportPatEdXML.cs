/*
 * Root of the import XML: a creation date, a version number and the topic list.
 * Integrator.ApplyXml builds it from the file text and walks TheTopics.
 */
using System;
using System.Collections.Generic;
using Rallato.XMLEngine;
using Rallato.Common.PatEd;

namespace Rallato.Pexi
{
	[XMLDocument("TheTopic")]
	public class ImportPatEdXML
	{
		[XMLSingleNode("CreateDate")]
		public DateTime Date
		{
			get { return _date; }
			set { _date = value; }
		}
		
		[XMLSingleNode("Version")]
		public int Version
		{
			get { return _version; }
			set { _version = value; }
		}

		[XMLList("AllTopics")]
		public List<ImportPatEdTopic> TheTopics
		{
			get { return _theTopics; }
			set { _theTopics = value; }
		}

		/// <summary>
		/// An empty list means a document without topics runs no iterations.
		/// </summary>
		private List<ImportPatEdTopic> _theTopics = new List<ImportPatEdTopic>();
		private int _version = 10;
		private DateTime _date = DateTime.Today;
	}
}
