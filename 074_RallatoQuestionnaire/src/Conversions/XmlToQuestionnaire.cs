/*
 * Rebuilds a questionnaire from the XML written by QuestionnaireToXml, and optionally a response
 * set too, in one forward pass of an XmlReader. Parse first collects form and respondent
 * properties, the response date and any signatures into locals. When the questions element starts,
 * it builds or loads the questionnaire and hands each typed question element to an AddQuestionData
 * overload through a subtree reader. Each signature is inserted as a record once its image has
 * been read, and its new id is kept for its signer type. The properties element must come before
 * the questions element, because the form id, name and respondent type are used at that point.
 * Most bad values are logged to the console or swallowed, so callers can get a partly filled or
 * null result instead of an exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.Responses;
using Rallato.PORep.Signature;
using System.IO.Compression;
using Rallato.Common;
using Rallato.Common.Questionaire;

namespace Rallato.Questionnaire.Conversions
{
	/// <summary>
	/// Holds no fields; all parse state lives in locals of Parse, and every member is static.
	/// </summary>
	public class XmlToQuestionnaire
	{
		/// <summary>
		/// Loads an existing form by the id in the XML when it carries a nonzero one; returns null
		/// for null or empty input, or when the root element has another name.
		/// </summary>
		public static Questionnaire GetQuestionnaire(string xmlString)
		{
			return GetQuestionnaire(xmlString, false);
		}

		public static Questionnaire GetQuestionnaire(string xmlString, bool createNewQuestionnaireFromXML)
		{
			// The ResponseSet local exists only to satisfy the ref parameter; passing true tells
			// Parse not to build a response set.
			Questionnaire questionnaire = null;
			ResponseSet responseSet = null; 
			Parse(xmlString, true, ref questionnaire, ref responseSet, createNewQuestionnaireFromXML);
			return questionnaire;
		}

		public static ResponseSet GetResponseSet(string xmlString)
		{
			return GetResponseSet(xmlString, false);
		}

		public static ResponseSet GetResponseSet(string xmlString, bool createNewQuestionnaireFromXml)
		{
			// Parse must still build the questionnaire, because the response set is created from
			// it once the whole document has been read; null comes back if Parse stops before that
			// point or fails.
			Questionnaire questionnaire = null;
			ResponseSet responseSet = null;
			Parse(xmlString, false, ref questionnaire, ref responseSet, createNewQuestionnaireFromXml);
			return responseSet;
		}

		/// <summary>
		/// Maps the type attribute of a signature element to a signer. The comparison is
		/// case-sensitive, so "Provider" does not match. Any other value, including null, falls
		/// back to patient, so an unlabeled signature is stored as the patient's.
		/// </summary>
		public static eSignatureType GetEsignatureType(string signatureType)
		{
			if (string.Compare(signatureType, "patient", false, CultureInfo.CurrentCulture) == 0)
			{
				return eSignatureType.patient;
			}

			if (string.Compare(signatureType, "provider", false, CultureInfo.CurrentCulture) == 0)
			{
				return eSignatureType.provider;
			}

			if (string.Compare(signatureType, "witness", false, CultureInfo.CurrentCulture) == 0)
			{
				return eSignatureType.witness;
			}

			return eSignatureType.patient;
		}

		/// <summary>
		/// Fills ref outputs so both public entry points can share one pass. The questionnaire is
		/// assigned when the questions element starts, and responseSet only at the very end, and
		/// only when returnQuestionniareOnly is false.
		/// </summary>
		private static void Parse(string xmlString, bool returnQuestionniareOnly, 
            ref Questionnaire questionnaire, ref ResponseSet responseSet, 
            bool createNewQuestionnaireFromXml)
		{
			// Questionnaire Variables
			int formId = 0;
			// Property values wait here until the questions element or the end of the document
			// needs them; when the XML omits one, its default (0, empty string, DateTime.MinValue)
			// reaches the response set.
			int responseSetId = 0;
			string name = "";
			int patientId = 0;
			string patientGuid = "";
			string providerId = "";
			DateTime responseDateTime = DateTime.MinValue;
			// The last of patient id, provider id or patient guid read decides this; for example,
			// a provider id read after a patient id gives Provider_Staff.
			EQFormRespondentTypes formRespType = EQFormRespondentTypes.Patient;
			// sigType and signatureRelation are not reset between signatures, so a value from one
			// signature carries into the next one that lacks it.
			SignatureRecord sig = null;
			string sigType = null;
            string signatureRelation = null;
			// These stay 0 unless a signature of that type is inserted; only positive ids are
			// copied to the response set.
			int patientSignatureId = 0;
			int providerSignatureId = 0;
			int witnessSignatureId = 0;
			// inSignature marks a record whose image has been read and is waiting to be inserted.
			// inQuestion is true between the start and end of the questions element, and makes any
			// other element be read as a question.
			bool inSignature = false;
			bool inQuestion = false;

			// Null or empty input leaves both outputs null.
			if (xmlString == null || xmlString.Length == 0)
			{
				return;
			}

			try
			{
				// The reader works over the string through a StringReader and is disposed in the
				// finally below, even when parsing returns early.
				XmlReader xmlReader = XmlReader.Create(new System.IO.StringReader(xmlString));
				try
				{

					// MoveToContent skips the XML declaration, comments and whitespace, so the
					// check below sees the root element's name.
					xmlReader.MoveToContent();

					// A root with any other name ends parsing with both outputs untouched.
					if (!QuestionnaireToXml.QUESTIONNAIRE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						return;
					}


					// In the main loop each pass looks at one node and ends with a Read, except in
					// branches that already advanced the reader with a ReadElement call and then
					// continue.
					bool read = xmlReader.Read();
					while (read)
					{
						// Find Elements
						if (xmlReader.NodeType == XmlNodeType.Element)
						{
							if (QuestionnaireToXml.QUESTIONNAIRE_PROPERTIES_ELEMENT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								// ReadSubtree confines the property loop to this element; closing
								// it leaves the main reader on the element's end tag, so the outer
								// Read moves past it.
								XmlReader subReader = xmlReader.ReadSubtree();

								bool subRead = subReader.Read();
								while (subRead)
								{
									try
									{
										if (subReader.NodeType == XmlNodeType.Element)
										{
											if (QuestionnaireToXml.QUESTIONNAIRE_FORM_UNIQUE_ID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												// ReadElementContentAs* consumes the whole element
												// and leaves the reader on the next node, so
												// continue skips the Read at the bottom, which would
												// otherwise skip a sibling property.
												formId = subReader.ReadElementContentAsInt();
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_FORM_GUID_ID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												// The FormId provides the form, so the FormGuid is only skipped
												subReader.ReadElementContentAsString();
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_RESPSET_UNIQUE_ID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												responseSetId = subReader.ReadElementContentAsInt();
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_FORM_NAME_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												name = subReader.ReadElementContentAsString();
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_PATIENT_ID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												patientId = subReader.ReadElementContentAsInt();
												formRespType = EQFormRespondentTypes.Patient;
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_PROVIDER_ID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												providerId = subReader.ReadElementContentAsString();
												formRespType = EQFormRespondentTypes.Provider_Staff;
												continue;
											}
											else if (QuestionnaireToXml.QUESTIONNAIRE_PATIENT_GUID_TEXT.Equals(subReader.Name, StringComparison.CurrentCultureIgnoreCase))
											{
												patientGuid = subReader.ReadElementContentAsString();
												formRespType = EQFormRespondentTypes.Patient;
												continue;
											}
										}

										subRead = subReader.Read();
									}
									catch (Exception)
									{
										// A property whose content can't be converted, such as a
										// non-numeric form id, is dropped; the reader moves one
										// node on and the loop carries on with the default.
										subRead = subReader.Read();
									}
								}

								subReader.Close();
							}

							else if (QuestionnaireToXml.QUESTIONS_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								// From here until the questions end tag, any element not matched
								// by name above is treated as a question definition.
								inQuestion = true;

								// An existing form is loaded only when the caller doesn't ask for
								// a new questionnaire and the properties element has already
								// supplied a nonzero form id.
								if (!createNewQuestionnaireFromXml &&  formId != 0)
								{
									Connection conn = null;

									try
									{
										// The connection is used only for the load and is closed
										// in finally even if the load throws; that error then
										// reaches the outer catch and is logged.
										conn = (new Manager()).CreateConnection();
										conn.Open();
										questionnaire = new Questionnaire(formId, conn);
										// When the load returns a questionnaire whose FormId is 0,
										// the respondent type from the XML is applied to it.
										if (questionnaire.FormId == 0)
										{
											questionnaire.RespondentType = formRespType;
										}
									}
									finally
									{
										if (conn != null)
										{
											conn.Close();
										}
									}
								}
								else
								{
									// Otherwise an empty questionnaire is built, and its questions
									// are created from the type attributes read below.
									questionnaire = new Questionnaire();
									questionnaire.RespondentType = formRespType;
									questionnaire.Name = name;
								}
							}
							else if (QuestionnaireToXml.QUESTIONNAIRE_RESPONSEDATE_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								try
								{
									// RoundtripKind keeps the Kind written in the text. A value
									// that can't be parsed is replaced by the current local time
									// and logged.
									responseDateTime = DateTime.Parse(
									xmlReader.ReadElementContentAsString(), CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind);
								}
								catch (Exception e)
								{
									responseDateTime = DateTime.Now;
									Console.WriteLine("Questionnaire: Error parsing ResponseDate. " + e.Message);
								}
								// Continue without Read, because reading the element content
								// already moved the reader on.
								continue;
							}
							else if (QuestionnaireToXml.SIGNATURES_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								string signerName = null;
								// One record is created per signatures element and reused for
								// every signature inside it, so fields set by an earlier signature
								// stay on it unless a later one sets them again.
								sig = new SignatureRecord();

								Console.WriteLine("Questionnaire: START parsing SIGNATURES_ELEMENT_TEXT. ");

								// These are in the signature element, but we parse them differently
								
								bool sigRead = !xmlReader.IsEmptyElement && xmlReader.Read();
								// This loop uses the main reader, not a subtree, and continues
								// until the end of the signatures element.
								while (sigRead)
								{
									if (xmlReader.NodeType == XmlNodeType.Element)
									{
										if (QuestionnaireToXml.SIGNATURE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
										{
											// Only the first attribute is checked, so the type is
											// picked up only when it is written first; otherwise
											// sigType keeps its earlier value or null.
											if (xmlReader.MoveToNextAttribute())
											{
												if (QuestionnaireToXml.TYPE_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
												{
													sigType = xmlReader.Value;
												}
											}
										}
										else
										{
											try
											{
												string elementName = xmlReader.Name;
												// ReadElementString reads a text-only element and
												// moves past it. Values that are empty after
												// trimming are ignored, so they don't overwrite
												// fields.
												string elementValue = xmlReader.ReadElementString().Trim();

												if (elementValue.Length > 0)
												{
													if (QuestionnaireToXml.NAME_ELEMENT_TEXT.Equals(elementName, StringComparison.CurrentCultureIgnoreCase) )
													{
														signerName = elementValue;
														sig.SignerName = signerName;
													}
													else if (QuestionnaireToXml.DATE_ELEMENT_TEXT.Equals(elementName, StringComparison.CurrentCultureIgnoreCase) )
													{
														// Convert.ToDateTime parses with the current
														// culture; a date it rejects goes to the catch and
														// leaves SignedDate as it was.
														DateTime signedString = System.Convert.ToDateTime(elementValue);
														sig.SignedDate = signedString;
													}
													else if (QuestionnaireToXml.IMAGE_ELEMENT_TEXT.Equals(elementName, StringComparison.CurrentCultureIgnoreCase) )
													{
														string imageString = elementValue;
														sig.DataType = ESignatureDataType.Bitmap;

														// The image is Base64 text, and it is loaded as a
														// Bitmap only to learn its pixel size. Undecodable
														// text or bytes that aren't an image throw into the
														// catch below, and the signature is then not marked
														// for insertion.
														byte[] imageValue = Convert.FromBase64String(imageString);
														Bitmap signImage = new Bitmap(new MemoryStream(imageValue));

														if (imageValue != null && imageValue.Length > 0)
														{
															sig.Data = imageValue;
															sig.Width = signImage.Width;
															sig.Height = signImage.Height;

															// This marks the record for insertion at the next
															// node the loop inspects that isn't another child
															// element.
															inSignature = true;
														}
													}
													else if (QuestionnaireToXml.RELATION_ELEMENT_TEXT.Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
													{
														// Kept for the rest of the parse and copied to the
														// response set only together with a patient
														// signature.
														signatureRelation = elementValue;
													}
												}
											}
											catch (Exception e)
											{
												Console.WriteLine("Unable to parse SIGNATURES_ELEMENT_TEXT: " + e.Message);
											}
											// Continue, because ReadElementString already advanced
											// the reader; the insert check below runs only on
											// nodes not consumed this way.
											continue;
										}
									}

									if (inSignature)
									{
										// Insertion happens at the first node after the image that
										// isn't another child element, such as whitespace or the
										// signature's end tag; the new id is then read back from
										// the record.
										sig.Insert();

										// With a repeated signer type, the later signature's id
										// replaces the earlier one.
										switch (GetEsignatureType(sigType))
										{
											case eSignatureType.patient:
												patientSignatureId = sig.SignatureId ;
												break;
											case eSignatureType.provider:
												providerSignatureId = sig.SignatureId;
												break;
											case eSignatureType.witness:
												witnessSignatureId = sig.SignatureId;
												break;
										}

										inSignature = false;
									}

									// The loop stops on the signatures end tag without reading
									// past it, so the outer Read moves beyond that tag. A false
									// Read at the end of input also stops it.
									sigRead = !(xmlReader.NodeType == XmlNodeType.EndElement
										&& QuestionnaireToXml.SIGNATURES_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
										&& xmlReader.Read();
								}

								Console.WriteLine("Questionnaire: DONE parsing SIGNATURES_ELEMENT_TEXT");
							}

							else if (inQuestion)
							{

								string questionTypeValue = null;
								string questionId = null;
								bool required = false;
								bool isYesNo = false;

								// Every attribute of the question element is scanned. required
								// falls back to false when its text isn't a Boolean, and the
								// yes/no flag stays false on a bad value because TryParse writes
								// false.
								while (xmlReader.MoveToNextAttribute())
								{
									if (QuestionnaireToXml.TYPE_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
									{
										questionTypeValue = xmlReader.Value;
									}
									else if (QuestionnaireToXml.QUESTION_ID_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
									{
										questionId = xmlReader.Value;
									}
									else if (QuestionnaireToXml.QUESTION_REQUIRED_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
									{
										try
										{
											required = Boolean.Parse(xmlReader.Value);
										}
										catch (Exception)
										{
											required = false;
										}
									}
									else if (QuestionnaireToXml.ATTRIB_HEALTHHIST_YESNO.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
									{
										Boolean.TryParse(xmlReader.Value, out isYesNo);
									}
								}

								// Moves from the attributes back to the element, so ReadSubtree
								// covers the whole question.
								xmlReader.MoveToElement();

								// Without a type attribute no question is built, and the main
								// reader steps into the element's children, which are then checked
								// as question candidates in turn.
								if (questionTypeValue != null)
								{
									XmlReader questionSubReader = null;
									try
									{
										questionSubReader = xmlReader.ReadSubtree();

										Question question = null;
										if (!createNewQuestionnaireFromXml)
										{
											int qId = 0;
											// When filling a loaded form, the question is found by
											// its id attribute; a missing or non-numeric id
											// becomes 0.
											int.TryParse(questionId, out qId);
											question = questionnaire.GetQuestion(qId);
										}
										else
										{
											// Create the question based on the questionTypeValue.
											question = Question.CreateQuestion((EQResponseType)(byte)Int16.Parse(questionTypeValue));

											// Add the question to the questionnaire
											questionnaire.Questions.Add(question);


                                            // Only these two types take the yes/no attribute; the
                                            // as-cast relies on CreateQuestion returning a
                                            // QuestionHealthHistory for them.
                                            if ( 
                                                   (question.Type == EQResponseType.MedicalAlerts)
                                                || (question.Type == EQResponseType.HealthHistoryYesNo))
                                            {
                                                (question as QuestionHealthHistory).YesNo = isYesNo;
                                            }
										}

										question.IsRequired = required;

										// The subtree reader has not been read yet; each overload
										// starts with its own Read calls.
										AddQuestionData(questionSubReader, question);
									}
									catch (Exception)
									{
									}
									finally
									{
										// Any exception while building or filling a question is
										// swallowed, and that question is skipped. Closing the
										// subtree reader leaves the main reader on the question's
										// end tag, so parsing resumes after it.
										if (questionSubReader != null)
										{
											questionSubReader.Close();
										}
									}

								}
							}
						}
						else if (xmlReader.NodeType == XmlNodeType.EndElement)
						{
							if (QuestionnaireToXml.QUESTIONS_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								// Leaving the questions element ends question mode, so later
								// elements that aren't matched by name are ignored instead of
								// being read as questions.
								inQuestion = false;
							}
						}

						read = xmlReader.Read();
					}

					if (!returnQuestionniareOnly)
					{
						// Built only after the whole document has been read, so properties and
						// signatures are complete wherever they appear under the root; it is
						// created from the questionnaire assigned above.
						responseSet = ResponseSet.CreateBlankResponseSet(questionnaire);

						responseSet.UniqueId = responseSetId;
						responseSet.PatientId = patientId;
						responseSet.PatientGuid = patientGuid;
						responseSet.ProviderId = providerId;
						responseSet.ResponseDate = responseDateTime;
						// The name from the XML replaces the name of a form loaded from the
						// database.
						questionnaire.Name = name;

						// The relation is stored only when a patient signature was inserted.
						if (patientSignatureId > 0)
						{
							// Set the response set and/or signature record to point
							// to the new signature record
							responseSet.PatientSignatureId = patientSignatureId;
                            responseSet.SignatureRelationToPatient = signatureRelation;
                        }
						if (providerSignatureId > 0)
						{
							// Set the response set and/or signature record to point
							// to the new signature record
							responseSet.ProviderSignatureId = providerSignatureId;
						}
						if (witnessSignatureId > 0)
						{
							// Set the response set and/or signature record to point
							// to the new signature record
							responseSet.WitnessSignatureId = witnessSignatureId;
						}
					}
				}
				finally
				{
					if (xmlReader != null)
					{
						((IDisposable)xmlReader).Dispose();
					}
				}
			}
			catch (Exception xe)
			{
				// Any other failure, including malformed XML, is only logged; the outputs keep
				// whatever was assigned before the error.
				Console.WriteLine("Error reading XML: " + xe.Message);
			}
		}

		#region Private Methods for Parsing
		/// <summary>
		/// Dispatches on the question's response type to the overload for its class; each cast
		/// relies on the question object being of that class. Types not listed leave the question
		/// without data.
		/// </summary>
		private static void AddQuestionData(XmlReader xmlReader, Question question)
		{
			switch (question.Type)
			{
				default:
					// Nothing;
					break;

				case EQResponseType.BodyText:
				case EQResponseType.HeaderText:
				case EQResponseType.SubHeaderText:
				case EQResponseType.CondensedText:
				case EQResponseType.BlankLine:
				case EQResponseType.Separator:
				case EQResponseType.PageBreak:
					AddQuestionData(xmlReader, (QuestionNoResponse)question);
					break;
				case EQResponseType.Amount:
					AddQuestionData(xmlReader, (QuestionAmount)question);
					break;
				case EQResponseType.Number:
					AddQuestionData(xmlReader, (QuestionNumber)question);
					break;
				case EQResponseType.NoteText:
					AddQuestionData(xmlReader, (QuestionNote)question);
					break;
				case EQResponseType.Referral:
					AddQuestionData(xmlReader, (QuestionReferral)question);
					break;
				case EQResponseType.ShortText:
					AddQuestionData(xmlReader, (QuestionSimple)question);
					break;
				case EQResponseType.Confirmation:
					AddQuestionData(xmlReader, (QuestionConfirm)question);
					break;
				case EQResponseType.YesNo:
					AddQuestionData(xmlReader, (QuestionYesNo)question);
					break;
				case EQResponseType.DateText:
					AddQuestionData(xmlReader, (QuestionDate)question);
					break;
				case EQResponseType.CheckboxList:
				case EQResponseType.OneChoiceList:
					AddQuestionData(xmlReader, (QuestionChoice)question);
					break;
				case EQResponseType.MedicalAlerts:
				case EQResponseType.HealthHistoryYesNo:
					AddQuestionData(xmlReader, (QuestionHealthHistory)question);
					break;
				case EQResponseType.Medications:
					AddQuestionData(xmlReader, (QuestionMedications)question);
					break;
				case EQResponseType.PatientName:
				case EQResponseType.PatientAll:
				case EQResponseType.PatientPhone:
				case EQResponseType.PatientAddress:
					AddQuestionData(xmlReader, (QuestionPatient)question);
					break;
				case EQResponseType.RespPartyAll:
				case EQResponseType.RespPartyName:
					AddQuestionData(xmlReader, (QuestionResponsibleParty)question);
					break;
				case EQResponseType.Employer:
					AddQuestionData(xmlReader, (QuestionEmployer)question);
					break;
				case EQResponseType.PriDentInsAll:
				case EQResponseType.SecDentInsAll:
				case EQResponseType.PriMedInsAll:
					AddQuestionData(xmlReader, (QuestionInsurance)question);
					break;
			}
		}

		/// <summary>
		/// Each overload gets a fresh subtree reader: the first Read lands on the question element,
		/// the second on its first child, and the loop runs until the subtree is used up. Here
		/// IsStartElement also skips whitespace and matches the text element by its exact,
		/// case-sensitive name; only the question text is read.
		/// </summary>
		private static void AddQuestionData(XmlReader xmlReader, QuestionNoResponse question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.IsStartElement(QuestionnaireToXml.TEXT_ELEMENT_TEXT))
				{
					question.QuestionText = xmlReader.ReadElementString();
				}
				else
				{
					subRead = xmlReader.Read();
				}
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionConfirm question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						// Continue without Read: ReadElementString has already moved to the next
						// node, and another Read would skip a sibling such as the response.
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						// The empty loop only steps over the response's attributes before the
						// element's text is read.
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							// A trimmed, non-empty response becomes a ResponseBool built from the
							// raw text and the question's type code; an empty one leaves the
							// response unset.
							question.Response = new ResponseBool(response, (Int16)question.Type);
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionAmount question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							decimal parsedDecimal = 0;
							// decimal.TryParse uses the current culture; with en-US settings
							// "12.50" gives 12.50. Text it rejects is logged, and no response is
							// set.
							if (decimal.TryParse(response, out parsedDecimal))
							{
								question.Response = new ResponseDecimal(parsedDecimal, (Int16)question.Type);
							}
							else
							{
								Console.WriteLine("[W]Unable to parse amount. Data element will be skipped.");
							}
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionYesNo question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							try
							{
								// Stored as a short, for example "1" gives 1, and its type is set
								// to YesNo afterwards. Non-numeric text is logged and leaves any
								// earlier response in place.
								question.Response = new ResponseShort(Int16.Parse(response));
								question.Response.ResponseType = (int)EQResponseType.YesNo;
							}
							catch (Exception e)
							{
								Console.WriteLine("[E] Exception while parsing Response Short XML: " + e.Message);
							}
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionNumber question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							try
							{
								// Int32.Parse rejects fractions and overflow, such as "3.5" or
								// "3000000000"; these are logged and leave the response unset.
								question.Response = new ResponseInt(Int32.Parse(response) , (Int16)question.Type);
							}
							catch (Exception e)
							{
								Console.WriteLine("[E] Exception while parsing Response Integer XML: " + e.Message);
							}
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionNote question)
		{
			xmlReader.Read();

			// read the lines.

			try
			{
				// After the first Read the reader sits on the question element, where the lines
				// attribute lives; a non-numeric value is logged, and NumberOfLines keeps its
				// value.
				string linesValue = xmlReader.GetAttribute(QuestionnaireToXml.LINES_ATTRIBUTE);
				if (linesValue != null)
				{
					question.NumberOfLines = Int32.Parse(linesValue);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[E] Exception while parsing Lines: " + e.Message);
			}

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							// Note text is kept as a ResponseString; empty text leaves the
							// response unset.
							question.Response = new ResponseString(response, (Int16)question.Type);
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionSimple question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						while (xmlReader.MoveToNextAttribute())
						{
						}

						string response = xmlReader.ReadElementString().Trim();
						if (response.Length > 0)
						{
							// Same handling as the note type, without the lines attribute.
							question.Response = new ResponseString(response, (Int16)question.Type);
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionDate question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						// The response's type attribute may mark the date as "today", compared
						// without regard to case.
						string dateAttribute = null;

						while (xmlReader.MoveToNextAttribute())
						{
							if (QuestionnaireToXml.TYPE_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								dateAttribute = xmlReader.Value;
							}
						}

						string response = xmlReader.ReadElementString().Trim();
						try
						{
							// The ResponseDate is created even from empty text, inside a try, so a
							// value it rejects is only logged.
							question.Response = new ResponseDate(response, (Int16)question.Type);
						}
						catch (Exception e)
						{
							Console.WriteLine("[E] Exception while getting Response Date XML: " + e.Message);
						}
						// The today flag is set only when the response has content.
						if (response.Length > 0)
						{
							if ((dateAttribute != null) &&
								dateAttribute.Equals("today", StringComparison.CurrentCultureIgnoreCase))
							{
								question.UseTodaysDate = true;
							}
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionChoice question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					// Unlike in the other overloads, this name check is case-sensitive. The text
					// is taken only while QuestionText is still string.Empty, so the first text
					// element wins and a loaded question keeps its own text.
					if (QuestionnaireToXml.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name) && question.QuestionText == string.Empty)
					{
						question.QuestionText = xmlReader.ReadElementString();
						continue;
					}
					else if (QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						string itemId = null;
						bool? itemSelected = null;

						while (xmlReader.MoveToNextAttribute())
						{
							if (QuestionnaireToXml.ATTRIB_SELECTED_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								itemSelected = ParseSelected(xmlReader.Value);
							}
							else if (QuestionnaireToXml.ATTRIB_ITEM_ID_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								itemId = xmlReader.Value;
							}
						}

						string itemValue = xmlReader.ReadElementString().Trim();

						try
						{
							// A missing item id makes int.Parse throw, so the item is skipped with
							// a warning; Contains uses ListItem's own equality.
							ListItem item = new ListItem(itemValue, int.Parse(itemId));

							// Existing choices are only ever switched on here, never off: an
							// unselected item in the XML leaves a loaded selection as it is.
							if (question.Choices.Contains(item))
							{
								// If the item is already in the list, only set it selected if the list item (in the XML) is selected
								if (itemSelected.GetValueOrDefault(false))
								{
									question.AddSelectedChoice(item.Id);
								}
							}
							else
							{
								// The item isn't in the list, so we have to add it
								item.IsSelected = itemSelected.GetValueOrDefault(false);
								question.Choices.Add(item);
							}
						}
						catch (Exception e)
						{
							Console.WriteLine("[W]Unable to parse question. Data will be skipped: " + e.Message);
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionHealthHistory question)
		{
			xmlReader.Read();
			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if ((xmlReader.NodeType == XmlNodeType.Element) &&
					QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
				{
					// id stays -1 when the item id attribute is missing or not a number, and the
					// item is still added with that id.
					int id = -1;
					bool? isSelected = null;

					while (xmlReader.MoveToNextAttribute())
					{
						if (QuestionnaireToXml.ATTRIB_SELECTED_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
						{
							isSelected = ParseSelected(xmlReader.Value);
						}
						else if (QuestionnaireToXml.ATTRIB_ITEM_ID_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
						{
							try
							{
								id = Int32.Parse(xmlReader.Value);
							}
							catch (Exception e)
							{
								Console.WriteLine("[E] Exception while parsing Health History XML: " + e.Message);
							}
						}
					}

					// The item text is not trimmed, unlike in the other overloads; any ListItem
					// already present is only switched on, as with choices.
					HealthHistoryListItem item = new HealthHistoryListItem(xmlReader.ReadElementString(), id);

					if (question.Alerts.Contains(item))
					{
						if (isSelected.GetValueOrDefault(false))
						{
							question.AddSelectedAlert(item.Id);
						}
					}
					else
					{
						item.IsSelected = isSelected.GetValueOrDefault(false);
						question.Alerts.Add(item);
					}
				}
				else
				{
					subRead = xmlReader.Read();
				}
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionMedications question)
		{
			xmlReader.Read();

			// Each response element replaces MedicationResponse, so the last one read wins; the
			// string becomes a ResponseString through that type's explicit conversion.
			for (bool subRead = xmlReader.Read(); subRead; subRead = xmlReader.Read())
			{
				if ((xmlReader.NodeType == XmlNodeType.Element) &&
					(QuestionnaireToXml.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase)))
				{
					question.MedicationResponse = (ResponseString)xmlReader.ReadElementString();
				}
				else
				{
					continue;
				}
			}
		}

		/// <summary>
		/// Fills patient fields by element name, giving each a fresh response with a fixed numeric
		/// type code.
		/// </summary>
		private static void AddQuestionData(XmlReader xmlReader, QuestionPatient question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					// Date and phone elements share their names across fields and are told apart
					// by their type attribute.
					if (QuestionnaireToXml.DATE_TYPE_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase) ||
						QuestionnaireToXml.PHONE_TYPE_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						string elementName = xmlReader.Name;

						string type = null;
						while (xmlReader.MoveToNextAttribute())
						{
							if (QuestionnaireToXml.TYPE_ATTRIB_TEXT.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
							{
								type = xmlReader.Value;
							}
						}

						try
						{
							string value = xmlReader.ReadElementString().Trim();
							// A date or phone with no type attribute, an unknown type or empty
							// text is read and dropped.
							if (value.Length > 0 && type != null)
							{
								if (QuestionnaireToXml.DATE_TYPE_TEXT.Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									// Date
									try
									{
										// Only the "bday" and "prevvisit" date types are stored; a
										// date the ResponseDate rejects is logged.
										if (type.Equals("bday", StringComparison.CurrentCultureIgnoreCase))
										{
											question.BDay = new ResponseDate(value, (Int16)59);
										}
										else if (type.Equals("prevvisit", StringComparison.CurrentCultureIgnoreCase))
										{
											question.PrevVisit = new ResponseDate(value, (Int16)62);
										}
									}
									catch (Exception e)
									{
										Console.WriteLine("[E] Exception while reading Patient Question Date XML: " + e.Message);
									}
								}
								else
								{
									if (type.Equals("home", StringComparison.CurrentCultureIgnoreCase))
									{
										question.HomePhone = new ResponseString(value, (Int16)69);
									}
									else if (type.Equals("work", StringComparison.CurrentCultureIgnoreCase))
									{
										question.WorkPhone = new ResponseString(value, (Int16)70);
									}
									else if (type.Equals("mobile", StringComparison.CurrentCultureIgnoreCase))
									{
										question.Mobile = new ResponseString(value, (Int16)74);
									}
									else if (type.Equals("fax", StringComparison.CurrentCultureIgnoreCase))
									{
										question.Fax = new ResponseString(value, (Int16)73);
									}
									else if (type.Equals("other", StringComparison.CurrentCultureIgnoreCase))
									{
										question.OtherPhone = new ResponseString(value, (Int16)75);
									}
									else if (type.Equals("ext", StringComparison.CurrentCultureIgnoreCase))
									{
										question.WorkExt = new ResponseString(value, (Int16)71);
									}
								}
							}
						}
						catch (Exception e)
						{
							Console.WriteLine("[E] Exception while reading Patient Question Phone XML: " + e.Message);
						}
					}
					else
					{
						try
						{
							string elementName = xmlReader.Name;
							string value = xmlReader.ReadElementString().Trim();

							// Empty values and unknown element names are read and ignored.
							if (value.Length > 0)
							{
								if ("first".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.FirstName = new ResponseString(value, (Int16)52);
								}
								else if ("last".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.LastName = new ResponseString(value, (Int16)51);
								}
								else if ("mi".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									// Only the first character of the middle initial is kept; for
									// example, "Lee" gives "L".
									question.MI = new ResponseString(value.Substring(0, 1), (Int16)53);
								}
								else if ("preferred".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.PrefName = new ResponseString(value, (Int16)54);
								}
								else if ("title".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.Title = new ResponseString(value, (Int16)55);
								}

								else if ("ext".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.WorkExt = new ResponseString(value, (Int16)71);
								}

								else if ("gender".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									// Int
									try
									{
										// Gender and status must be whole numbers; other text is
										// logged and the field is left unset.
										question.Gender = new ResponseInt(Int32.Parse(value), (Int16)56);
									}
									catch (Exception e)
									{
										Console.WriteLine("[E] Exception while reading Patient Gender XML: " + e.Message);
									}
								}
								else if ("status".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									// Int
									try
									{
										question.Status = new ResponseInt(Int32.Parse(value), (Int16)57);
									}
									catch (Exception e)
									{
										Console.WriteLine("[E] Exception while reading Patient Status XML: " + e.Message);
									}
								}
								else if ("email".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.EMail = new ResponseString(value, (Int16)63);
								}
								else if ("street1".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.Street1 = new ResponseString(value, (Int16)64);
								}
								else if ("street2".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.Street2 = new ResponseString(value, (Int16)65);
								}
								else if ("city".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.City = new ResponseString(value, (Int16)66);
								}
								else if ("state".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.State = new ResponseString(value, (Int16)67);
								}
								else if ("zip".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.Zip = new ResponseString(value, (Int16)68);
								}
								else if ("call".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.BestTimeToCall = new ResponseString(value, (Int16)72);
								}
								else if ("ssn".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.SSN = new ResponseString(value, (Int16)60);
								}
								else if ("chart".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.ChartNum = new ResponseString(value, (Int16)58);
								}
								else if ("license".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									question.License = new ResponseString(value, (Int16)61);
								}
								else if ("headofhouse".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
								{
									try
									{
										((QuestionResponsibleParty)question).HeadOfHouse = new ResponseShort(Int16.Parse(value), (Int16)78);
									}
									catch (Exception e)
									{
										Console.WriteLine("[E] Exception while reading HoH XML: " + e.Message);
									}
								}
							}
						}
						catch (Exception e)
						{
							Console.WriteLine("[E] Exception while reading Question Data XML: " + e.Message);
						}
		
					}
				}
				else
				{
					subRead = xmlReader.Read();
				}
			}
		}

		/// <summary>
		/// Every child element is consumed and stored by name, empty values included.
		/// </summary>
		private static void AddQuestionData(XmlReader xmlReader, QuestionEmployer question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					try
					{
						string elementName = xmlReader.Name;
						string value = xmlReader.ReadElementString().Trim();

						if ("headofhouse".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							try
							{
								// headofhouse must be a whole number in Int16 range, such as "1",
								// or it is logged and dropped; any other error in this loop is
								// swallowed without a log line.
								question.HeadOfHouse = new ResponseShort(Int16.Parse(value), (Int16)78);
							}
							catch (Exception e)
							{
								Console.WriteLine("[E] Exception while adding QuestionData XML: " + e.Message);
							}
						}
						else if ("name".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.Name = new ResponseString(value, (Int16)79);
						}
						else if ("street1".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.Street1 = new ResponseString(value, (Int16)80);
						}
						else if ("street2".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.Street2 = new ResponseString(value, (Int16)81);
						}
						else if ("city".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.City = new ResponseString(value, (Int16)82);
						}
						else if ("state".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.State = new ResponseString(value, (Int16)83);
						}
						else if ("zip".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.Zip = new ResponseString(value, (Int16)84);
						}
						else if ("phone".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							question.Phone = new ResponseString(value, (Int16)85);
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					subRead = xmlReader.Read();
				}
			}
		}

		private static void AddQuestionData(XmlReader xmlReader, QuestionInsurance question)
		{
			// Starts in the insured group, so fields before any list element are treated as the
			// insured's.
			InsDataType curType =  InsDataType.insured;

			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					// List elements only switch the group; the Read at the bottom then steps into
					// them, and their leaf children are read according to the current group.
					if (QuestionnaireToXml.ELEMENT_INSURED_LIST.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						curType = InsDataType.insured;
					}
					else if (QuestionnaireToXml.ELEMENT_EMPLOYER_LIST.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						curType = InsDataType.employer;
					}
					else if (QuestionnaireToXml.ELEMENT_PLAN_LIST.Equals(xmlReader.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						curType = InsDataType.plan;
					}
					else
					{
						try
						{
							string elementName = xmlReader.Name;
							string value = xmlReader.ReadElementString().Trim();
							if (value.Length > 0)
							{
								// The same name means different fields in different groups; for
								// example, "name" sets Employer_Name under the employer list but
								// Insurance_Name under the plan list, and is ignored under the
								// insured list.
								if (curType == InsDataType.insured)
								{
									if ("first".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.FirstName = new ResponseString(value, (Int16)52);
									}
									else if ("last".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.LastName = new ResponseString(value, (Int16)51);
									}
									else if ("mi".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.MI = new ResponseString(value, (Int16)53);
									}
									else if ("date".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.BDay = new ResponseDate(value, (Int16)59);
									}
									else if ("ssn".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.SSN = new ResponseString(value, (Int16)60);
									}
									
									else if ("street1".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Street1 = new ResponseString(value, (Int16)64);
									}
									else if ("street2".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Street2 = new ResponseString(value, (Int16)65);
									}
									else if ("city".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.City = new ResponseString(value, (Int16)66);
									}
									else if ("state".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.State = new ResponseString(value, (Int16)67);
									}
									else if ("zip".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Zip = new ResponseString(value, (Int16)68);
									}
								}
								else if (curType == InsDataType.employer)
								{
									if ("name".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_Name = new ResponseString(value, (Int16)79);
									}
									else if ("street1".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_Street1 = new ResponseString(value, (Int16)80);
									}
									else if ("street2".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_Street2 = new ResponseString(value, (Int16)81);
									}
									else if ("city".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_City = new ResponseString(value, (Int16)82);
									}
									else if ("state".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_State = new ResponseString(value, (Int16)83);
									}
									else if ("zip".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Employer_Zip = new ResponseString(value, (Int16)84);
									}
								}
								else if (curType == InsDataType.plan)
								{
									if ("relationship".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										// relationship must parse as Int16 and is stored without a
										// type code; a failure goes to the catch below.
										question.Insured_Relationship = new ResponseShort(Int16.Parse(value));
									}
									else if ("id".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insured_ID = new ResponseString(value, (Int16)86);
									}
									else if ("group".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_Group = new ResponseString(value, (Int16)87);
									}
									else if ("name".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_Name = new ResponseString(value, (Int16)89);
									}
									else if ("street1".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_Street1 = new ResponseString(value, (Int16)90);
									}
									else if ("street2".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_Street2 = new ResponseString(value, (Int16)91);
									}
									else if ("city".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_City = new ResponseString(value, (Int16)92);
									}
									else if ("state".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_State = new ResponseString(value, (Int16)93);
									}
									else if ("zip".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
									{
										question.Insurance_Zip = new ResponseString(value, (Int16)94);
									}
								}
							}
						}
						catch (Exception)
						{
							// On any failure the reader moves one node on before the loop
							// continues.
							subRead = xmlReader.Read();
						}
						continue;
					}
				}

				subRead = xmlReader.Read();
			}
		}

		/// <summary>
		/// Keeps only the response element, as the referral name with the Referral type code; other
		/// child elements are read and discarded.
		/// </summary>
		private static void AddQuestionData(XmlReader xmlReader, QuestionReferral question)
		{
			xmlReader.Read();

			bool subRead = xmlReader.Read();
			while (subRead)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					try
					{
						string elementName = xmlReader.Name;
						string value = xmlReader.ReadElementString().Trim();

						if ("response".Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
						{
							try
							{
								question.ReferralName = new ResponseString(value, (Int16)EQResponseType.Referral);
							}
							catch (Exception e)
							{
								Console.WriteLine("[E] Exception while reading Question Response XML: " + e.Message);
							}
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					subRead = xmlReader.Read();
				}
			}
		}

		/// <summary>
		/// Maps a selected attribute: "1" gives true, any other whole number such as "0" or "2"
		/// gives false, and null or non-numeric text such as "yes" gives null, which callers treat
		/// as not selected.
		/// </summary>
		public static bool? ParseSelected(string value)
		{
			if (value == null)
			{
				return null;
			}

			try
			{
				return (Int16.Parse(value) == 1);
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Tracks which list element of an insurance question the reader is inside.
		/// </summary>
		private enum InsDataType
		{
			insured,
			employer,
			plan
		};

	}
}
