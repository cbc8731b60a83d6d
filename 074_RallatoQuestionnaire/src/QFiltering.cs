using Rallato.PORep.Questionaire;
using Rallato.Persist;
using System;
using Rallato.POAssist;
using Rallato.PORep.Misc;

namespace Rallato.Questionnaire
{
	public class QFiltering
	{
		/// <summary>
		/// Keeps only response sets that have responses.
		/// </summary>
		public static EntityCollection<QResponseSetRecord> QuestionnaireHasResponses(EntityCollection<QResponseSetRecord> ec)
		{
			
			return ec.Filter(FilterHasResponses);
		}


		private static bool FilterHasResponses(QResponseSetRecord checkObject)
		{
			return checkObject.HasResponses;
		}

		//This is to filter out forms by patient if they need responses, considering expiration time/frequency
		public static EntityCollection<QFormRecord> QuestionnaireNeedsResponses(EntityCollection<QFormRecord> ec, int patientID, string provID)
		{


			EntityCollection<QResponseSetRecord> recLoaded;
			if (patientID != 0)
			{
				recLoaded = QResponseSetRecord.LoadByPatient(null, patientID);
			}
			else
			{
				recLoaded = QResponseSetRecord.LoadByProvider(null, provID);
			}
			//recLoaded - this is all of the QResponseSetRecords that the specified patient filled out (whatever the forms are)
			EntityCollection<QFormRecord> returnEC = EntityCollection<QFormRecord>.EmptyCollection();

			//ec - this is all of the Questionnaire Forms that meet our criteria - the right provider and not filled out yet
			foreach (QFormRecord formRec in ec)//for all forms, find if a patient needs to fill it out again, expiration
			{
				QResponseSetRecord responseSetRec = null;
				// Stays true only when the form was never filled out, and such a form is always
				// returned.
				bool NoExpiration = true;
				foreach (QResponseSetRecord responseRec in recLoaded)
				{ 
					if (responseRec.FormUniqueId == formRec.FormUniqueId)
					{
						NoExpiration = false;//already filled out at least once before. Is it eligible to be filled out again yet
						// A span of 0 means one response ever; a negative span leaves
						// responseSetRec null, so the form is also skipped.
						if (formRec.ExpirationTimeSpan == 0) break;//can only be filled out once, and already has
						if (formRec.ExpirationTimeSpan > 0)//positive, possibly multiple times. Only result is the most recent
						{
							if (responseSetRec == null || responseSetRec.ResponseDate < responseRec.ResponseDate)
							{
								responseSetRec = responseRec;
							}
							
						}
					}

				}
				if (!NoExpiration)
				{
					if (responseSetRec == null) continue;
					// The span counts months: a response on 10 January with span 3 keeps the form
					// hidden through 10 April.
					if (responseSetRec.ResponseDate.AddMonths(formRec.ExpirationTimeSpan) >= DateTime.Today) continue;
				}
				if (responseSetRec != null)
				{
					formRec.FormResponseDateForSpecificPatient = responseSetRec.ResponseDate;
				}

				returnEC.Add(formRec);

			}

			return returnEC;
			
			
		}

		//This is for the Web Response questionnaires for adding them to the patient
		public static EntityCollection<QResponseSetRecord> QuestionnairesFromWebOnly(EntityCollection<QResponseSetRecord> ec)
		{
			return ec.Filter(HasWebRespose);
		}

		static bool HasWebRespose(QResponseSetRecord rec)
		{
			return rec.WebResponse;
		}

		/// <summary>
		/// Keeps the latest response set per FormId; with equal dates the later one in ec wins, and
		/// each winner appears once. Runs in n squared time.
		/// </summary>
		public static EntityCollection<QResponseSetRecord> MostRecentByFormIdAndResponseDate(EntityCollection<QResponseSetRecord> ec)
		{
			EntityCollection<QResponseSetRecord> returnEC = EntityCollection<QResponseSetRecord>.EmptyCollection();
			QResponseSetRecord recToBeatInFormId;
			foreach (QResponseSetRecord rec in ec)
			{
				recToBeatInFormId = rec;
				foreach (QResponseSetRecord rec2 in ec)
				{
					if (recToBeatInFormId != rec2 && recToBeatInFormId.FormId == rec2.FormId && recToBeatInFormId.ResponseDate <= rec2.ResponseDate)
						recToBeatInFormId = rec2;
				}

				if (!returnEC.Contains(recToBeatInFormId))
				{
					returnEC.Add(recToBeatInFormId);
				}
			}
			return returnEC;

		}
	}
}
