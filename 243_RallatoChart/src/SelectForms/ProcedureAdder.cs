/*
 * Posts one or more procedure codes onto a patient's progress items by turning each code into
 * ProcedureContainer records saved through one shared connection. The static CreateNewProcedures
 * opens that connection, loops over the codes and commits once at the end. Each code is looked up
 * and then routed one of two ways: multi codes expand into their sub codes and re-enter the
 * per-code method, and all other codes go to CreateProcedures, which branches on the code's
 * treatment area. Missing teeth, surfaces, quadrants, sextants or arches are asked for through
 * selection forms, and "use for all" answers are kept so later prompts can be skipped. Containers
 * whose save is accepted are collected and returned to the caller.
 */
using Pelnero.Common.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Controls;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep;
using Rallato.Chart.Properties;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.SelectForms
{
	/// <summary>
	/// Holds the per-batch state. Instances are created only by the static entry point, one per
	/// call, so the connection, the one-time error flag and the remembered tooth selection are
	/// scoped to a single batch of codes.
	/// </summary>
	public class ProcedureAdder
	{
        /// <summary>
        /// Tooth selection remembered after the tooth range form returns UseForAll. While it is
        /// non-null, SelectTeeth hands out copies of it instead of showing the form again for the
        /// rest of the batch.
        /// </summary>
        private Common.Mouth.ERallatoToothNumber[] _useForAllTeeth;

        /// <summary>
        /// Category value on a procedure code record that marks it as a multi code. Such codes are
        /// expanded into their sub codes instead of being posted directly, and a sub code with this
        /// category is expanded again in the same way.
        /// </summary>
        public const int MULTI_CODE_CATEGORY = 999;
        
	    private ProcedureAdder()
		{
          ErrorsReported = false;
		}
        
        /// <summary>
        /// Shared by every DbAdd in the batch. The static entry point assigns and opens it before
        /// any creation method runs and commits it once at the end, so all procedures of one call
        /// go through one connection.
        /// </summary>
        private Connection Connection { get; set; }

        /// <summary>
        /// Set after the first generic failure message, so a batch with many failed saves shows
        /// that message only once.
        /// </summary>
        private bool ErrorsReported { get; set; }
    
        

        /// <summary>
        /// Entry point for a batch of codes, whose results are concatenated in code order. Example:
        /// codes {A, B} produce A's containers followed by B's in the returned array. The caller's
        /// tooth array is passed to each code by value, so teeth prompted for while posting A are
        /// not reused for B unless that answer was saved as UseForAll.
        /// </summary>
        public static IProgressItemContainer[] CreateNewProcedures(string[] ADACodes,
			POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers,
			EChartStatus esubmitStatus)
		{
			ProcedureAdder pa = new ProcedureAdder();
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();

            // Resets the stored position of the selection dialogs to zero before any form can open
            // during this batch.
            RegFuncs.WriteAppSettings("Chart", "SelectDlgXPos", (uint)0);
            RegFuncs.WriteAppSettings("Chart", "SelectDlgYPos", (uint)0);

			// Suspend events while we're doing this so we don't make a bunch of NotifyCalls
			patient.Progress.Items.SuspendEvents();

		    // The using block disposes the connection even if a creation step throws. Commit runs
		    // only after every code has been processed, so all saves in the batch are committed
		    // together.
		    using (var localConnection = pa.Connection = Manager.GetNewConnection())
		    {
		        pa.Connection.Open(true);
		        foreach (string ADACode in ADACodes)
		        {
            		returnValue.AddRange(pa.CreateNewProcedures(patient, chartProviderId, selectedToothNumbers, ADACode,
                        esubmitStatus));
            
            	}

		        pa.Connection.Commit();

		        pa.Connection.Close();
		    }
			
			// Resume events after we're done making NotifyCalls
			patient.Progress.Items.ResumeEvents();
			
			return returnValue.ToArray();
		}

        /// <summary>
        /// Overload for top-level codes that passes no extra surface, quadrant, sextant or arch
        /// information. The treatment-area methods therefore fall back to asking through their
        /// selection forms.
        /// </summary>
        private IProgressItemContainer[] CreateNewProcedures(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus)
        {
            return CreateNewProcedures(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus, null);
        }

        /// <summary>
        /// Finds the lowest and highest tooth values in the list. It returns false for an empty
        /// list, or when either bound ends up as zero, for example when the list contains a zero
        /// value. Example: teeth {5, 3, 9} give begin 3 and end 9, and the method returns true.
        /// </summary>
        private bool GetBeginAndEndTeeth(ERallatoToothNumber[] teeth, out ERallatoToothNumber BeginningTooth, out ERallatoToothNumber EndingTooth)
		{
			// Seeds for the running minimum and maximum. The begin value starts at this fixed cast
			// value and the end at Position1, so each tooth in the loop can only lower the first
			// or raise the second.
			BeginningTooth = (ERallatoToothNumber)112;
			EndingTooth = ERallatoToothNumber.Position1;

			if (teeth.Length < 1)
			{
				return false;
			}
			
			foreach (ERallatoToothNumber tooth in teeth)
			{
				BeginningTooth = (ERallatoToothNumber)Math.Min((short)BeginningTooth, (short)tooth);
				EndingTooth = (ERallatoToothNumber)Math.Max((short)EndingTooth, (short)tooth);
			}

			if ((short)BeginningTooth == 0 || (short)EndingTooth == 0)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Posts a single code. An unknown code, meaning no record or a zero CodeId, only shows a
		/// message and yields an empty array. Multi-category codes go to the multi-code expansion,
		/// and all others go through CreateProcedures. When Info carries the relevant selection,
		/// the matching form is skipped.
		/// </summary>
		private IProgressItemContainer[] CreateNewProcedures(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info)
		{
			// Per-code "use for all" surface answer. It is passed by ref so the tooth loop can
			// store it after the first surface form and reuse it for the remaining teeth of this
			// code only.
			string[] UseForAllSurfaceStrings = new string[0];
			ESurfaceRestorationFlags UseForAllSRFlags = ESurfaceRestorationFlags.None;
			
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();
			ProcedureCodeRecord pcr = RallatoSysCache.ProcedureCodes.LookUpByADACode(adaCode);

            // Treatment cases are refreshed before posting. Item events are suspended inside the
            // batch-level suspension and resumed at the end of this method.
            patient.Progress.TreatmentCases.Refresh();
            patient.Progress.Items.SuspendEvents();            
            
			if (pcr == null || pcr.CodeId == 0)
			{
                RallatoMessageBox.Show(
                    string.Format("\"{0}\" is not a valid Code,\r please enter a valid code.", adaCode),
				   Resources.PelneroDentalSystems, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (pcr.Category == MULTI_CODE_CATEGORY)
			{
				returnValue = CreateMulitCodeProcedures(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus);
			}
			else
			{
				returnValue = this.CreateProcedures(patient, chartProviderId, ref selectedToothNumbers, adaCode, esubmitStatus, Info, ref UseForAllSurfaceStrings, ref UseForAllSRFlags, pcr);
			}

            // Only completed postings are checked for required start/completion dates.
            if(esubmitStatus == EChartStatus.Completed)
                NotifyIfCompletionDateRequired(returnValue);

            patient.Progress.Items.ResumeEvents();

			return returnValue.ToArray();
		}


        /// <summary>
        /// Counts the returned ProcedureContainers flagged WorkStartAndCompleteDatesRequired and
        /// ignores other item types. A count of 1 shows the singular notice, 2 or more shows the
        /// plural one, and 0 shows nothing.
        /// </summary>
        private static void NotifyIfCompletionDateRequired(List<IProgressItemContainer> returnValue)
        {
            int completionDateRequired = 0;
            foreach (IProgressItemContainer item in returnValue)
            {
                if (item is ProcedureContainer)
                {
                    if ((item as ProcedureContainer).WorkStartAndCompleteDatesRequired)
                        completionDateRequired++;
                }
            }
            if (completionDateRequired == 1)
            {
                RallatoMessageBox.Show(
                    "The procedure that was posted is flagged as requiring Start/Completion Dates.\r" +
                    "The Start and Completion Date were added for the procedure as today’s date.", Resources.PelneroDentalSystems,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (completionDateRequired > 1)
            {
                RallatoMessageBox.Show(
                    "For the procedures posted, Start and Completion Dates were added as today's date\r" +
                    "for one or more procedures flagged as requiring Start/Completion Dates.", Resources.PelneroDentalSystems,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Posts a regular, non-multi code according to its treatment area. The selection and "use
        /// for all" arguments are ref so answers gathered in the tooth path flow back to the
        /// caller. dbResult holds the last save attempted in the chosen branch. A failed result
        /// other than a validation error shows the generic failure message, once per batch.
        /// </summary>
        private List<IProgressItemContainer> CreateProcedures(POAssist.Patient patient, string chartProviderId, ref Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info, ref string[] UseForAllSurfaceStrings, ref ESurfaceRestorationFlags UseForAllSRFlags, ProcedureCodeRecord pcr)
        {
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();
            // an xx multicode cannot be posted here

            if (adaCode.Length >= 2 && adaCode.Substring(0, 2) == "xx")
            {
                RallatoMessageBox.Show(Resources.InvalidMultiCode);
                return returnValue;
            }

            // Stays NoAction if the treatment area matches no case below, in which case nothing is
            // created.
            DBOpResult dbResult = new DBOpResult(EDBResult.NoAction);
            // should have a treatment area now

            switch (pcr.TreatmentArea)
            {
                // Surface and root-flag codes share the tooth path. Inside it only the Tooth area
                // gets surface selection, so these two post one plain container per tooth.
                case EProcedureTreatmentArea.Surface:
                case EProcedureTreatmentArea.RootFlag:
                case EProcedureTreatmentArea.Tooth:
                     dbResult = CreateToothProcedure(patient, chartProviderId, ref selectedToothNumbers, adaCode, esubmitStatus, Info, ref UseForAllSurfaceStrings, ref UseForAllSRFlags, pcr, returnValue);
                    break;
                case EProcedureTreatmentArea.Quadrant:
                    dbResult = CreateQuadrantProcedure(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus, Info, pcr, returnValue, dbResult);
                    break;
                case EProcedureTreatmentArea.Sextant:
                    dbResult = CreateSextantProcdure(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus, Info, pcr, returnValue, dbResult);
                    break;
                case EProcedureTreatmentArea.Arch: 
                    dbResult = CreateArchProcedure(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus, Info, pcr, returnValue, dbResult);
                    break;
                // Mouth and Other codes share one path, which picks between a listed tooth set,
                // the code's own fixed range, or the whole mouth.
                case EProcedureTreatmentArea.Mouth:
                case EProcedureTreatmentArea.Other:
                    dbResult = CreateMouthProcedure(patient, chartProviderId, ref selectedToothNumbers, adaCode, esubmitStatus, pcr, returnValue);
                    break;
            }

            
            if (!ErrorsReported && !dbResult.OperationSuccessful && (dbResult.Result != EDBResult.ValidationError))
            {
                ErrorsReported = true;
				RallatoMessageBox.Show("The procedure(s) could not be added", Resources.PelneroDentalSystems, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return returnValue;
        }
		
		
		/// <summary>
		/// Creates at most one container. ListMouthTeeth codes span from the lowest to the highest
		/// selected tooth and record the full selection as AffectedTeeth. MouthRangeTeeth codes
		/// take the fixed RangeStart and RangeEnd stored on the code record, and any other flag
		/// posts against the whole mouth. Example: teeth {7, 4, 10} on a ListMouthTeeth code give
		/// the range 4 to 10, with affected teeth {7, 4, 10} kept in the given order.
		/// </summary>
		private DBOpResult CreateMouthProcedure(POAssist.Patient patient, string chartProviderId, ref Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureCodeRecord pcr, List<IProgressItemContainer> returnValue)
		{
			DBOpResult dbResult = new DBOpResult(EDBResult.NoAction);
			// Just go to the quantity routine
			// if there are multiple quantity entries, ask what teeth
			// need to be done for each.
			if (pcr.AdditionalCodesFlag == EAdditionalCodesFlag.ListMouthTeeth)
			{
				// there are quanity codes
				ERallatoToothNumber mintooth = (ERallatoToothNumber)0;
				ERallatoToothNumber maxtooth = (ERallatoToothNumber)0;

				// With no teeth passed in, the tooth form is shown, or the remembered UseForAll
				// selection is reused. A cancel returns an empty array, and then nothing is
				// posted.
				if (selectedToothNumbers.Length == 0)
					selectedToothNumbers = SelectTeeth(pcr.AdditionalCodesFlag, adaCode);
				if (selectedToothNumbers.Length != 0)
				{
					// This fails when the selection contains a zero value; the range message is
					// then shown instead of posting.
					if (GetBeginAndEndTeeth(selectedToothNumbers, out mintooth, out maxtooth))
					{
						ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, mintooth, maxtooth, EClaimInsType.None);
						procedureContainer.AffectedTeeth = selectedToothNumbers;
						dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
						if (dbResult.OperationSuccessful)
						{
							returnValue.Add(procedureContainer);
						}
					}
					else
					{
						RallatoMessageBox.Show(Resources.InvalidRangeSpecified, Resources.PelneroDentalSystems);
					}
				}
			}
			else if (pcr.AdditionalCodesFlag == EAdditionalCodesFlag.MouthRangeTeeth)
			{
                    // there are bridge codes
                    ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, (ERallatoToothNumber)pcr.RangeStart, (ERallatoToothNumber)pcr.RangeEnd, EClaimInsType.None);

                    dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
                    if (dbResult.OperationSuccessful)
                    {
                        returnValue.Add(procedureContainer);
                    }
			}
			else
			{
                    ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus,
                        ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);

                    dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
                    if (dbResult.OperationSuccessful)
                    {
                        returnValue.Add(procedureContainer);
                    }                
			}

			return dbResult;
		}
		
		
		// make this the default action for a lot of stuff
        // create a tooth based procedure (class 0 procedures)
		private DBOpResult CreateToothProcedure(POAssist.Patient patient, string chartProviderId, ref Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info, ref string[] UseForAllSurfaceStrings, ref ESurfaceRestorationFlags UseForAllSRFlags, ProcedureCodeRecord pcr, List<IProgressItemContainer> returnValue)
		{
			DBOpResult dbResult = new DBOpResult(EDBResult.NoAction);

            // Only take the selected teeth, in chart order, that are not mouth/nonteeth/0/None.
            if (selectedToothNumbers.Length != 0)
            {
                ArrayList ValidToothNumbers = new ArrayList();
                foreach (ERallatoToothNumber teeth in selectedToothNumbers)
                {
                    if ((short)teeth != 0)
                        ValidToothNumbers.Add(teeth);
                }
                selectedToothNumbers = new ERallatoToothNumber[ValidToothNumbers.Count];
                ValidToothNumbers.CopyTo(selectedToothNumbers);
                if (selectedToothNumbers.Length == 0)
                {
                    RallatoMessageBox.Show(Resources.ToothMustBeSelected, Resources.PelneroDentalSystems);
                }
            }

            if (selectedToothNumbers.Length == 0)
            {
                selectedToothNumbers = SelectTeeth(pcr.AdditionalCodesFlag, adaCode);
            }
            
			
            
            if (selectedToothNumbers.Length != 0)
            {
                // Sorting orders the teeth by their enum values. Each pass handles the first
                // remaining tooth and removes it at the end, so the surface form only sees teeth
                // still to be posted.
                ArrayList teeth = new ArrayList(selectedToothNumbers);
                teeth.Sort();
                
				while (teeth.Count != 0)
                {
					ERallatoToothNumber CurrentTooth = (ERallatoToothNumber)teeth[0];
					if (pcr.TreatmentArea == EProcedureTreatmentArea.Tooth)
					{
						// Surfaces fixed by Info, as supplied for multi-code sub codes, give
						// exactly one container per tooth without prompting.
						if (Info != null && Info.IsAtLeastOneSurfaceSelected())
						{
							ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, CurrentTooth, CurrentTooth, EClaimInsType.None);
							procedureContainer.SetSurfaces(Info.Mesial ? (short)1 : (short)0, Info.Occlusal, Info.Distal, Info.Lingual, Info.Facial, Info.ClassFive);
							dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);

							if (dbResult.OperationSuccessful)
							{
								returnValue.Add(procedureContainer);
							}
						}
						// create the surface selection/color picker menu
						else
						{
							string[] surfaceStrings;
							ESurfaceRestorationFlags srFlags = ESurfaceRestorationFlags.None;
							// An empty stored answer means no "use for all" choice has been made
							// yet, so the surface form is shown for this tooth with the teeth
							// still to be posted passed in.
							if (UseForAllSurfaceStrings.Length == 0)
							{
                                ERallatoToothNumber[] currteeth = (ERallatoToothNumber[])teeth.ToArray(typeof(ERallatoToothNumber));
                                // Cancel leaves the whole tooth loop, so this tooth and all later
                                // ones are skipped, while containers already saved for earlier
                                // teeth stay in the result.
                                SurfaceSelectForm.SurfaceSelectFormReturnValue result = SurfaceSelectForm.Select(adaCode, "", ref srFlags, currteeth, out surfaceStrings);
								// cancel was pressed, so just bail
								if (result == SurfaceSelectForm.SurfaceSelectFormReturnValue.Cancel)
									break;
								// A UseForAll answer is written back through the ref arguments, so
								// later teeth of this code reuse these surfaces and flags without
								// the form.
								if (result == SurfaceSelectForm.SurfaceSelectFormReturnValue.UseForAll)
								{
									UseForAllSurfaceStrings = surfaceStrings;
									UseForAllSRFlags = srFlags;
								}
							}
							else
							{
								surfaceStrings = UseForAllSurfaceStrings;
								srFlags = UseForAllSRFlags;
							}
							
							// Each surface string yields a separate container on the same tooth,
							// all sharing the restoration flags chosen in the form. Example: two
							// strings for one tooth post two containers on that tooth, and an
							// empty list posts none.
							foreach (string surfaceStr in surfaceStrings)
							{
								ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, CurrentTooth, CurrentTooth, EClaimInsType.None);
								procedureContainer.SetSurfaces(surfaceStr);
								procedureContainer.SurfaceRestorationCustomizationFlags = srFlags;
								
								dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
								if (dbResult.OperationSuccessful)
								{
									returnValue.Add(procedureContainer);
								}
							}
						}
					}
					else
					{
						// Surface and RootFlag codes land here: one container per tooth, with no
						// surfaces set.
						ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, CurrentTooth, CurrentTooth, EClaimInsType.None);
						dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
						if (dbResult.OperationSuccessful)
						{
							returnValue.Add(procedureContainer);
						}
					}

					teeth.RemoveAt(0);
                }
            }

			return dbResult;
		}
		
		// create an arch based procedure
		private DBOpResult CreateArchProcedure(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info, ProcedureCodeRecord pcr, List<IProgressItemContainer> returnValue, DBOpResult dbResult)
		{
			// do the quad/arch setup
			if (Info != null && Info.Arch != 0) // just set the one arch
			{
				ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
				procedureContainer.SetSurfaces((short)Info.Quad, false, false, false, false, false);
				dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
				if (dbResult.OperationSuccessful)
				{
					returnValue.Add(procedureContainer);
				}
			}
			// ask for the arches
			else
			{
				foreach (EMouthArch currArch in ArchSelectForm.SelectArches(adaCode, selectedToothNumbers))
				{
					ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
					procedureContainer.SetSurfaces((short)currArch, false, false, false, false, false);
					dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
					if (dbResult.OperationSuccessful)
					{
						returnValue.Add(procedureContainer);
					}
				}
			}

			return dbResult;
		}
		
		// create a sextant based procdure
		private DBOpResult CreateSextantProcdure(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info, ProcedureCodeRecord pcr, List<IProgressItemContainer> returnValue, DBOpResult dbResult)
		{
			if (Info != null && Info.Sextant != 0) // just set the one sextant
			{
				ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
				procedureContainer.SetSurfaces((short)Info.Sextant, false, false, false, false, false);
				dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
				if (dbResult.Result == EDBResult.NoAction || dbResult.Result == EDBResult.Success)
				{
					returnValue.Add(procedureContainer);
				}
			}
			// ask for the sextants
			else
			{
				foreach (EMouthSextant currSextant in SextantSelectForm.SelectSextants(adaCode, selectedToothNumbers))
				{
					ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
					procedureContainer.SetSurfaces((short)currSextant, false, false, false, false, false);
					dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
					if (dbResult.Result == EDBResult.NoAction || dbResult.Result == EDBResult.Success)
					{
						returnValue.Add(procedureContainer);
					}
				}
			}

			return dbResult;
		}
		
		// create a quadrant based procedure
		private DBOpResult CreateQuadrantProcedure(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, ProcedureAdderAdditionalInfo Info, ProcedureCodeRecord pcr, List<IProgressItemContainer> returnValue, DBOpResult dbResult)
		{
			// do the quad/arch setup
			if (Info != null && Info.Quad != 0) // just set the one quad
			{
				ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
				procedureContainer.SetSurfaces((short)Info.Quad, false, false, false, false, false);
				dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
				if (dbResult.OperationSuccessful)
				{
					returnValue.Add(procedureContainer);
				}
			}
			// ask for the quads
			else
			{
				foreach (EMouthQuadrant currQuad in QuadSelectForm.SelectQuadrants(adaCode, selectedToothNumbers))
				{
					ProcedureContainer procedureContainer = ProcedureContainer.SetupCreateContainer(patient, pcr.CodeId, esubmitStatus, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
					procedureContainer.SetSurfaces((short)currQuad, false, false, false, false, false);
					dbResult = procedureContainer.DbAdd(Connection, patient, chartProviderId, true);
					if (dbResult.OperationSuccessful)
					{
						returnValue.Add(procedureContainer);
					}
				}
			}

			return dbResult;
		}
		
		// create procedures to match a multi code
		private List<IProgressItemContainer> CreateMulitCodeProcedures(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus)
		{
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();
			EntityCollection<MultiCodeRecord> records = MultiCodeRecord.LoadByADACode(adaCode);

            
            if (records.Count != 0)
            {
                MultiCodeRecord record = records[0];
                if (record.Enabled)
                {
                    if (record.MultiCodeType == MultiCodeType.Bridge)
                    {
                        returnValue = CreateBridgeMultiCodeProcedures(patient, chartProviderId, selectedToothNumbers, adaCode, esubmitStatus, record);
                    }
                    else
                    {
                        returnValue = CreateStandardMultiCodeProcedures(patient, chartProviderId, selectedToothNumbers, esubmitStatus, record);
                    }

                }
            }
			
			return returnValue;
		}

		/// <summary>
		/// Posts each sub code in order through the single-code method. Info is built from the sub
		/// code's stored quadrant, sextant or surfaces so the matching form is skipped. For areas
		/// other than quadrant and sextant, a sub code with a tooth number other than Mouth is
		/// posted on that tooth alone. Example: with teeth {3, 4} selected, a sub code fixed to
		/// tooth 8 posts on 8 only, and a following sub code without a tooth posts on {3, 4}.
		/// </summary>
		private List<IProgressItemContainer> CreateStandardMultiCodeProcedures(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, EChartStatus esubmitStatus, MultiCodeRecord MultiCodeRec)
		{
			ProcedureCodeRecord pcr;
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();

            for (int counter = 0; counter < MultiCodeRec.NumOfCodes; counter++)
            {
                // Each sub code record is read by its CodeId. A sub code that is itself a multi
                // code is passed back through the single-code method with no Info, which expands
                // it again.
                pcr = new ProcedureCodeRecord(MultiCodeRec.SubCodes[counter].CodeId);
                if (pcr.Category != MULTI_CODE_CATEGORY)
                {
            
                    ERallatoToothNumber[] teethArray = selectedToothNumbers;
                    ProcedureAdderAdditionalInfo quadInfo = null;
                    if (pcr.TreatmentArea == EProcedureTreatmentArea.Quadrant)
                    {
                        if (MultiCodeRec.SubCodes[counter].Quadrant != EMouthQuadrant.None)
                        {
                            quadInfo = new ProcedureAdderAdditionalInfo();
                            quadInfo.Quad = MultiCodeRec.SubCodes[counter].Quadrant;
                        }
                    }
                    else if (pcr.TreatmentArea == EProcedureTreatmentArea.Sextant)
                    {
                        if (MultiCodeRec.SubCodes[counter].Sextant != EMouthSextant.None)
                        {
                            quadInfo = new ProcedureAdderAdditionalInfo();
                            quadInfo.Sextant = MultiCodeRec.SubCodes[counter].Sextant;
                        }
                    }
                    else
                    {
                        // Surfaces are carried only for Tooth-area sub codes whose
                        // SurfaceSelected() returns true. Otherwise Info stays null, and the
                        // surface form may be shown.
                        if (pcr.TreatmentArea == EProcedureTreatmentArea.Tooth && MultiCodeRec.SubCodes[counter].SurfaceSelected())
                        {
                            quadInfo = new ProcedureAdderAdditionalInfo();
                            quadInfo.Mesial = MultiCodeRec.SubCodes[counter].Mesial;
                            quadInfo.Occlusal = MultiCodeRec.SubCodes[counter].Occlusal;
                            quadInfo.Distal = MultiCodeRec.SubCodes[counter].Distal;
                            quadInfo.Facial = MultiCodeRec.SubCodes[counter].Facial;
                            quadInfo.Lingual = MultiCodeRec.SubCodes[counter].Lingual;
							quadInfo.ClassFive = MultiCodeRec.SubCodes[counter].ClassFive;
                        }
                        
                        ERallatoToothNumber toothNum = MultiCodeRec.SubCodes[counter].ToothNumber;
                        if (toothNum != ERallatoToothNumber.Mouth)
                        {
                            teethArray = new ERallatoToothNumber[] { toothNum };
                        }

                    }
                    returnValue.AddRange(CreateNewProcedures(patient, chartProviderId, teethArray, pcr.ADACode, esubmitStatus, quadInfo));
                }
                else
                {
                    returnValue.AddRange(CreateNewProcedures(patient, chartProviderId, selectedToothNumbers, pcr.ADACode, esubmitStatus, null));
                }
            }

            return returnValue;
		}
		
		/// <summary>
		/// Lays a bridge over a span of teeth. The lowest and highest teeth get the code of the
		/// second sub code, and every value strictly between them gets the code of the first sub
		/// code. Example: teeth {3, 6} give TotalTeeth = 6 - 3 - 1 = 2, so 3 and 6 get the second
		/// code and 4 and 5 the first. A single selected tooth, or two adjacent ones (TotalTeeth
		/// 0), shows the invalid range message and posts nothing.
		/// </summary>
		private List<IProgressItemContainer> CreateBridgeMultiCodeProcedures(POAssist.Patient patient, string chartProviderId, Common.Mouth.ERallatoToothNumber[] selectedToothNumbers, string adaCode, EChartStatus esubmitStatus, MultiCodeRecord MultiCodeRec)
		{
            List<IProgressItemContainer> returnValue = new List<IProgressItemContainer>();
            // get the ranges of teeth from the selected list
            short TotalTeeth = 0; // total number of teeth
			ERallatoToothNumber mintooth = (ERallatoToothNumber)0;
			ERallatoToothNumber maxtooth = (ERallatoToothNumber)0;
			
			if (selectedToothNumbers.Length == 1)
			{
				RallatoMessageBox.Show(Resources.InvalidBridgeToothRange, Resources.PelneroDentalSystems);
				return returnValue;
			}
				
			// With no selection, the range form is shown in a loop until it returns a span with at
			// least one tooth between its ends. Cancel, or fewer than two teeth returned, ends the
			// loop with TotalTeeth 0, so nothing is posted. Only the first and last returned
			// entries are used as the ends.
			if (selectedToothNumbers.Length == 0)
			{
				bool goingBack = false;
                do
                {
                    goingBack = false;
                    ERallatoToothNumber[] toothNumbers;
                    ToothRangeSelectForm.ReturnValue tsResult = ToothRangeSelectForm.Select(true, adaCode, out toothNumbers, RallatoSysCache.Practice.ToothNumberingSystem);
                    if (tsResult == ToothRangeSelectForm.ReturnValue.Cancel)
                    {
                        break;
                    }
                    else
                    {
                        if (toothNumbers.Length >= 2)
                        {
							mintooth = (ERallatoToothNumber)Math.Min((short)toothNumbers[0], (short)toothNumbers[toothNumbers.Length-1]);
							maxtooth = (ERallatoToothNumber)Math.Max((short)toothNumbers[0], (short)toothNumbers[toothNumbers.Length-1]);
                            TotalTeeth = (short)(maxtooth - mintooth - 1);
                            if (TotalTeeth == 0)
                            {
                                RallatoMessageBox.Show(Resources.InvalidBridgeToothRange, Resources.PelneroDentalSystems);
                                goingBack = true;
                            }
                        }
                    }
                } while (goingBack == true);
			}
			else
			{
				// The span is taken from the lowest and highest selected values, so an unordered
				// selection gives the same ends.
				GetBeginAndEndTeeth(selectedToothNumbers, out mintooth, out maxtooth);
				// do the subtract ones and see if it is 0
				TotalTeeth = (short)(maxtooth - mintooth - 1);
				if (TotalTeeth == 0)
				{
					RallatoMessageBox.Show(Resources.InvalidBridgeToothRange, Resources.PelneroDentalSystems);
				}
			}

            if (TotalTeeth != 0)
            {
                // Both sub code records must be found in the cache. SubCodes[0] supplies the code
                // for the teeth in between, and SubCodes[1] the code for the two end teeth.
                ProcedureCodeRecord startPCR = RallatoSysCache.ProcedureCodes.LookUpById(MultiCodeRec.SubCodes[0].CodeId);
                ProcedureCodeRecord abutmentPCR = RallatoSysCache.ProcedureCodes.LookUpById(MultiCodeRec.SubCodes[1].CodeId);
                if ((startPCR != null) && (abutmentPCR != null))
                {
                    // The one-element array is reused: it is posted for the low end, then
                    // overwritten with the high end and posted again.
                    ERallatoToothNumber[] teeth = new[] { mintooth };
                    returnValue.AddRange(CreateNewProcedures(patient, chartProviderId, teeth, abutmentPCR.ADACode, esubmitStatus));
                    teeth[0] = maxtooth;
                    returnValue.AddRange(CreateNewProcedures(patient, chartProviderId, teeth, abutmentPCR.ADACode, esubmitStatus));
                    ERallatoToothNumber[] pontinteeth = new ERallatoToothNumber[TotalTeeth];
                    for (short teethcounter = 0; teethcounter < TotalTeeth; teethcounter++)
                    {
                        pontinteeth[teethcounter] = (ERallatoToothNumber)((short)((short)mintooth + teethcounter + 1));
                    }
                    returnValue.AddRange(CreateNewProcedures(patient, chartProviderId, pontinteeth, startPCR.ADACode, esubmitStatus));
                }
            }
			return returnValue;
		}
		
		// select the teeth to be worked on
		private ERallatoToothNumber[] SelectTeeth(EAdditionalCodesFlag eflag, string adaCode)
		{
            if (_useForAllTeeth != null)
            {
                ERallatoToothNumber[] teeth = new ERallatoToothNumber[_useForAllTeeth.Length];
                _useForAllTeeth.CopyTo(teeth, 0);
                return teeth;
            }

			ERallatoToothNumber[] toothNumbers;
			ToothRangeSelectForm.ReturnValue tsResult = ToothRangeSelectForm.ReturnValue.Cancel;

			if (eflag == EAdditionalCodesFlag.MouthRangeTeeth)
			{
				tsResult = ToothRangeSelectForm.Select(true, adaCode, out toothNumbers, RallatoSysCache.Practice.ToothNumberingSystem);
			}
			else
			{
				tsResult = ToothRangeSelectForm.Select(false, adaCode, out toothNumbers, RallatoSysCache.Practice.ToothNumberingSystem);
			}

			if (tsResult == ToothRangeSelectForm.ReturnValue.Cancel)
			{
				return new ERallatoToothNumber[0];
			}
			// A UseForAll answer is stored as a copy, so later prompts in the same batch return it
			// without showing the form.
			if (tsResult == ToothRangeSelectForm.ReturnValue.UseForAll)
			{
				_useForAllTeeth = new ERallatoToothNumber[toothNumbers.Length];
				toothNumbers.CopyTo(_useForAllTeeth, 0);
			}

			return toothNumbers;
		}

    }
}
