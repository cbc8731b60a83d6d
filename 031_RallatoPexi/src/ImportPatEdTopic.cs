/*
 * Holds one topic read from the import XML: its title, action word, category name, media, image
 * and text file names, topic type, GUID and linked procedure codes. Integrator.ApplyXml matches it
 * to a stored topic by title and type, uses the action to add, update or delete that topic, then
 * links the codes to procedure records.
 */
using System;
using System.Collections.Generic;
using Rallato.XMLEngine;
using Rallato.Common.PatEd;

namespace Rallato.Pexi
{
	[XMLDocument("Topic")]
	public class ImportPatEdTopic
	{
		[XMLSingleNode("TopicTitle")]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[XMLSingleNode("Action")]
		public string Action
		{
			get { return _action; }
			set { _action = value; }
		}

		[XMLSingleNode("Category")]
		public string CategoryName
		{
			get { return _newCategoryName; }
			set { _newCategoryName = value; }
		}

		[XMLSingleNode("MediaFile")]
		public string VideoFile
		{
			get { return _videoFile; }
			set { _videoFile = value; }
		}

		[XMLSingleNode("PrintedImage")]
		public string ImageFile
		{
			get { return _imageFile; }
			set { _imageFile = value; }
		}

		[XMLSingleNode("PrintedText")]
		public string TextFile
		{
			get { return _textFile; }
			set { _textFile = value; }
		}

		/// <summary>
		/// Together with the title, the type decides which stored topic matches.
		/// </summary>
		[XMLSingleNode("GuruFlag")]
		public EPatientEducationTopicTypes TopicType
		{
			get { return _eTopicType; }
			set { _eTopicType = value; }
		}

		[XMLSingleNode("GUID")]
		public string GUID
		{
			get { return _GUID; }
			set { _GUID = value; }
		}

		[XMLList("LinkedCodes")]
		public List<string> LinkedCodes
		{
			get { return _procedureCodes; }
			set { _procedureCodes = value; }
		}

		/// <summary>
		/// Starts empty rather than null because ApplyXml calls ToLower on it.
		/// </summary>
		private string _action = string.Empty;
		private string _newCategoryName;
		private string _description;
		private string _videoFile;
		private string _imageFile;
		private string _textFile;
		private EPatientEducationTopicTypes _eTopicType;
		private string _GUID;
		/// <summary>
		/// Starts as an empty list, so AddLinks loops zero times when no codes are given.
		/// </summary>
		private List<string> _procedureCodes = new List<string>();
	}
}
