/*
 * Imports patient-education topics from an XML file into the database. IntergrateXML checks and
 * reads the file, then ApplyXml parses it into ImportPatEdXML. For each topic, ApplyXml finds the
 * stored record with the same title and type and adds, updates or deletes it, linking its codes to
 * procedure records. Stored topics, procedure codes and categories are loaded into caches on first
 * use and reused. Added topics join the topic cache and deleted ones leave it, so later topics in
 * the same file see those changes.
 */
using System;
using System.Collections.Generic;
using Rallato.XMLEngine;
using Rallato.Persist;
using Rallato.Common.PatEd;
using Rallato.PORep;
using Rallato.PORep.PatientEd;
using Rallato.Persist.Core;

namespace Rallato.Pexi
{
	/// <summary>
	/// These values become the process exit code: positive means success, zero partial success,
	/// negative an error.
	/// </summary>
	public enum EIntergratorValue
	{
		Success = 1,
		PartialSucess = 0,
		UndefinedError = -1,
		UtillityMissing = -2,
		XMLFileMissing = -3,
		XMLFileReadError = -4,
		XMLParsingError = -5
	}
	
	public class Integrator
	{
		public EIntergratorValue IntergrateXML(string xmlFile)
		{
			EIntergratorValue eRetVal = EIntergratorValue.UndefinedError;

			if (System.IO.File.Exists(xmlFile))
			{
				string s = null;
				try
				{
					s = System.IO.File.ReadAllText(xmlFile);
				}
				catch
				{
					eRetVal = EIntergratorValue.XMLFileReadError;
				}
				// If the read failed, s is null and XMLFileReadError is returned; text of 50
				// characters or fewer is not parsed and leaves UndefinedError.
				if (s != null && s.Length > 50)
				{
					eRetVal = ApplyXml(s);
				}
			}
			else
				eRetVal = EIntergratorValue.XMLFileMissing;
			
			return eRetVal;
		}

		private EIntergratorValue ApplyXml(string s)
		{
			ImportPatEdXML thePatEdTopics = null;
			try
			{
				thePatEdTopics = (ImportPatEdXML)new  XLMGenerator().ToClass(typeof (ImportPatEdXML), s);
			}
			catch
			{
				return EIntergratorValue.XMLParsingError;
			}

			int updateCt = 0, failureCt = 0;
			foreach (ImportPatEdTopic aTopic in thePatEdTopics.TheTopics)
			{
				PETopicRecord peTopic = FindRecordByDescription(aTopic.Description, aTopic.TopicType);
				// An update for a topic with no stored match becomes an add, so peTopic is not
				// null in the update case.
				if (aTopic.Action.ToLower() == "update" && peTopic == null)
					aTopic.Action = "add";
				switch (aTopic.Action.ToLower())
				{
					case "update":
						SetupPETopicRecord(aTopic, peTopic);
						if (peTopic.Update())
						{
							AddLinks(aTopic.LinkedCodes, peTopic);
							updateCt++;
						}
						else
							failureCt++;
						break;
					case "add":
						// Adding a topic whose title and type already exist counts as a failure
						// and does not overwrite it.
						if (peTopic == null)
						{
							peTopic = new PETopicRecord();
							SetupPETopicRecord(aTopic, peTopic);
							if (peTopic.Insert())
							{
								_allTopics.Add(peTopic);
								AddLinks(aTopic.LinkedCodes, peTopic);
								updateCt++;
							}
							else
								failureCt++;
						}
						else
							failureCt++;
						break;
					case "delete":
						if (peTopic != null)
						{
							// The topic and its link records are deleted in one transaction that
							// is committed after both. On an exception the message is printed, the
							// work is rolled back, and neither counter changes.
							using (Connection conn = Manager.GetNewConnection())
							{
								conn.Open(true);
								try
								{
									if (peTopic.Delete(conn))
									{
										_allTopics.Remove(peTopic);
										foreach (PELinkRecord link in PELinkRecord.LoadAllByTopic(peTopic.TopicId))
											link.Delete(conn);
										updateCt++;
									}
									else
										failureCt++;

									conn.Commit();
								}
								catch (Exception ex)
								{
									Console.WriteLine("[E]Unable to process deletion of patient education topic. " + ex.Message);
									conn.Rollback();
								}

								conn.Close();
							}
						}
						else
							continue;
						break;
					default:
						continue;
				}
			}

			// Zero failures counts as Success. With no topics, when every topic fails, or when
			// some fail and none is added or updated, UndefinedError is returned.
			if (failureCt == thePatEdTopics.TheTopics.Count || (updateCt == 0 && failureCt > 0))
				return EIntergratorValue.UndefinedError;
			else if (updateCt > 0 && failureCt > 0)
				return EIntergratorValue.PartialSucess;
			else
				return EIntergratorValue.Success;
		}

		private void SetupPETopicRecord(ImportPatEdTopic importTopic, PETopicRecord dbRec)
		{
			dbRec.Title = importTopic.Description;
			dbRec.TopicType = importTopic.TopicType;
			dbRec.CategoryId = FindCreateCategory(importTopic.CategoryName);
			dbRec.MultimediaFileName = importTopic.VideoFile;
			dbRec.PrintGraphicFileName = importTopic.ImageFile;
			dbRec.PrintTextFileName = importTopic.TextFile;
		}

		/// <summary>
		/// For each imported code, inserts a link to every matching procedure record not yet linked
		/// to the topic, so re-importing adds no duplicate links.
		/// </summary>
		private void AddLinks(List<string> procIds, PETopicRecord topicRec)
		{
			if (_allProcedures == null)
				_allProcedures = ProcedureCodeRecord.Load();
			foreach (string proc in procIds)
			{
				// Codes are compared without their first character and ignoring case, so "X1110"
				// matches a stored "D1110" because both give "1110".
				string findMe = proc.Substring(1);
				foreach (ProcedureCodeRecord rec in _allProcedures)
				{
					string compareMe = rec.ADACode.Substring(1);
					if (String.Compare(findMe, compareMe, true) == 0)
					{
						if (!PELinkRecord.DoesLinkRecordExist(topicRec.TopicId, rec.CodeId))
						{
							PELinkRecord peLink = new PELinkRecord();
							peLink.ProcId = rec.CodeId;
							peLink.TopicId = topicRec.TopicId;
							peLink.Insert();
						}
					}
				}
			}
		}


		/// <summary>
		/// Returns the id of the category whose description matches exactly and case-sensitively,
		/// inserting a new category otherwise. If the new record still has id 0, it falls back to
		/// the first cached category, or 0 when there are none.
		/// </summary>
		private byte FindCreateCategory(string searchForMe)
		{
			if (_allCategories == null)
				_allCategories = EntityCollection<DefPatEdCatRecord>.LoadAll();
			foreach (DefPatEdCatRecord aCat in _allCategories)
			{
				if (String.Compare(aCat.Description, searchForMe) == 0)
					return aCat.DefId;
			}
			DefPatEdCatRecord catRecord = new DefPatEdCatRecord();
			catRecord.Description = searchForMe;
			if (catRecord.Insert())
				_allCategories.Add(catRecord);
			if (catRecord.DefId != 0)
				return catRecord.DefId;
			else
				if (_allCategories.Count > 0)
					return _allCategories[0].DefId;
				else
					return 0;
		}
		
		private PETopicRecord FindRecordByDescription(string description, EPatientEducationTopicTypes topicType)
		{
			if (_allTopics == null)
				_allTopics = EntityCollection<PETopicRecord>.LoadAll();
			foreach (PETopicRecord aRecord in _allTopics)
			{
				// Titles are compared ignoring case and types must be equal; the first match in
				// the cache wins.
				if (aRecord.TopicType == topicType && String.Compare(aRecord.Title, description, true) == 0)
					return aRecord;
			}
			return null;
		}



		private EntityCollection<PETopicRecord> _allTopics;
		private EntityCollection<ProcedureCodeRecord> _allProcedures;
		private EntityCollection<DefPatEdCatRecord> _allCategories;
	}
}
