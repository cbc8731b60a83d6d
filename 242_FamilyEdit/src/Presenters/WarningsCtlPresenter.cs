/*
 * Fills the family-edit warnings control with rows of text, choosing a merge layout or a split
 * layout from the unit of work. The constructor subscribes to the control's load event, and on
 * load SetFormState reads the unit of work, so SetUnitOfWork must be called before that event
 * fires. The merge layout compares the two heads of household for payment agreements, guarantor
 * notes and billing statement notes. The split layout scans the patients that changed family for
 * insurance, open claims, subscriber status and website logins. Each layout sums weights for the
 * sections that will show, places the header higher as the sum grows, and writes the sections
 * below it.
 */
using FamilyEdit.Interfaces;
using System;
using System.Linq;

namespace FamilyEdit.Presenters
{
    internal class WarningsCtlPresenter : IWarningsCtlPresenter
    {
        private readonly IWarningsCtl WarningsCtl;

        /// <summary>
        /// Null until SetUnitOfWork runs; SetFormState and both layouts read it without a check.
        /// </summary>
        private Data.IFamilyEditUnitOfWork UnitOfWork;
        /// <summary>
        /// Only header rows pass this column; section rows call SetLabel without a column argument.
        /// </summary>
        private readonly int headerColumn = 2;

        public WarningsCtlPresenter(IWarningsCtl ctl)
        {
            this.WarningsCtl = ctl;
            // This subscription keeps the presenter reachable from the control; nothing here
            // unsubscribes.
            ctl.OnFormLoadEvent += OnFormLoadEvent;
        }

        void OnFormLoadEvent(object sender, EventArgs e)
        {
            SetFormState();
        }

        public void SetUnitOfWork(Data.IFamilyEditUnitOfWork _UnitOfWork)
        {
            UnitOfWork = _UnitOfWork;
        }

        /// <summary>
        /// An empty Family2Mod selects the merge warnings; any tile left in it selects the split
        /// warnings.
        /// </summary>
        internal void SetFormState()
        {
            if (UnitOfWork.Family2Mod.Count == 0)
            {
                SetFormMergeFamilyState();
            }
            else
            {
                SetFormSplitFamilyState();
            }
        }

        private void SetFormMergeFamilyState()
        {
            // count is the next row to write; the other locals are fixed weights and thresholds.
            int count = 0;
            int shiftBy4 = 4;
            int shiftBy3 = 3;
            int shiftBy1 = 1;
            int noShift = 0;
            int emptyFamily = 0;
            int extraLine = 4;
            int bigExtraGap = 8;
            int bigGap = 12;
            // First throws InvalidOperationException when a list has no IsHofH patient, so both
            // families need a head of household loaded. Payment agreements are looked up by each
            // head's GuarId.
            var family1Guar = UnitOfWork.Family1InfoList.First(pat => pat.IsHofH);
            var family2Guar = UnitOfWork.Family2InfoList.First(pat => pat.IsHofH);
            var agr1HasPaymentAgreement = UnitOfWork.HasPaymentAgreement(family1Guar.GuarId);
            var agr2HasPaymentAgreement = UnitOfWork.HasPaymentAgreement(family2Guar.GuarId);
            var family1GuarNoteFlag = family1Guar.HasGuarNote;
            var family2GuarNoteFlag = family2Guar.HasGuarNote;
            var agr1HasBillingStatementNote = family1Guar.HasBillingStatementNote;
            var agr2HasBillingStatementNote = family2Guar.HasBillingStatementNote;
            // Weights are 4 if either family has a payment agreement, 3 if either has a guarantor
            // note, and 4 if either has a billing statement note, so the sum is 0, 3, 4, 7, 8 or
            // 11.
            int checkEmptyFamily = (agr1HasPaymentAgreement | agr2HasPaymentAgreement ? shiftBy4 : noShift) +
                                   (family1GuarNoteFlag | family2GuarNoteFlag ? shiftBy3 : noShift)+
                                   (agr1HasBillingStatementNote | agr2HasBillingStatementNote ? shiftBy4 : noShift);
            // More sections move the header up: a sum of 0 puts it at row 8, 3 or 4 at row 6, 7 or
            // 8 at row 5, and 11 at row 3. Sections start two rows below the header, leaving one
            // blank row. Example: an agreement and a guarantor note but no billing note sum to 7,
            // so the header is at row 5 and the first section at row 7.
            if (checkEmptyFamily == emptyFamily)
            {
                WarningsCtl.SetLabel(8, "You have chosen to merge two families into one family. This process cannot be undone.", true, headerColumn);
                count = 8 + shiftBy1 + shiftBy1;
            }
            else if (checkEmptyFamily <= extraLine)
            {
                WarningsCtl.SetLabel(6, "You have chosen to merge two families into one family. This process cannot be undone.", true, headerColumn);
                count = 6 + shiftBy1 + shiftBy1;
            }
            else if (checkEmptyFamily <= bigExtraGap)
            {
                WarningsCtl.SetLabel(5, "You have chosen to merge two families into one family. This process cannot be undone.", true, headerColumn);
                count = 5 + shiftBy1 + shiftBy1;
            }
            else if (checkEmptyFamily <= bigGap)
            {
                WarningsCtl.SetLabel(3, "You have chosen to merge two families into one family. This process cannot be undone.", true, headerColumn);
                count = 3 + shiftBy1 + shiftBy1;
            }
            else
            {
                WarningsCtl.SetLabel(1, "You have chosen to merge two families into one family. This process cannot be undone.", true, headerColumn);
                count = 1 + shiftBy1 + shiftBy1;
            }
            // Each section writes a title row, passing true as the third argument, then one or two
            // text rows, then adds 1 for a blank row. Example from row 8: a one-family case uses
            // rows 8 and 9 and the next section starts at 11, while the both-families case adds
            // row 10 and the next section starts at 12.
            if (agr1HasPaymentAgreement && !agr2HasPaymentAgreement)
            {
                WarningsCtl.SetLabel(count++, "Payment Agreement", true);
                WarningsCtl.SetLabel(count++, "Only the original Family 1 has a Payment Agreement. This Payment Agreement will be used for the merged family.");
                count += 1;
            }
            else if (!agr1HasPaymentAgreement && agr2HasPaymentAgreement)
            {
                WarningsCtl.SetLabel(count++, "Payment Agreement", true);
                WarningsCtl.SetLabel(count++, "Only the family that was selected for Family 2 has a Payment Agreement. This Payment Agreement will be used for the merged family.");
                count = count + shiftBy1;
            }
            else if (agr1HasPaymentAgreement && agr2HasPaymentAgreement)
            {
                WarningsCtl.SetLabel(count++, "Payment Agreement", true);
                WarningsCtl.SetLabel(count++, "Both families have a Payment Agreement. The Payment Agreement for the family selected for Family 2 will be cleared, with details");
                WarningsCtl.SetLabel(count++, "added to the Family 1 Payment Agreement Notes. Only the Family 1 Payment Agreement will be used for the merged family.");
                count = count + shiftBy1;
            }
            if (family1GuarNoteFlag && !family2GuarNoteFlag)
            {
                WarningsCtl.SetLabel(count++, "Guarantor Note", true);
                WarningsCtl.SetLabel(count++, "Only the original Family 1 has a Guarantor Note.  This Guarantor Note will be used for the merged family.");
                count = count + shiftBy1;
            }
            else if (!family1GuarNoteFlag && family2GuarNoteFlag)
            {
                WarningsCtl.SetLabel(count++, "Guarantor Note", true);
                WarningsCtl.SetLabel(count++, "Only the family that was selected for Family 2 has a Guarantor Note.  This Guarantor Note will be used for the merged family.");
                count = count + shiftBy1;
            }
            else if (family1GuarNoteFlag && family2GuarNoteFlag)
            {
                WarningsCtl.SetLabel(count++, "Guarantor Note", true);
                WarningsCtl.SetLabel(count++, "Both families have a Guarantor Note.  The Guarantor Note of the family that was selected for Family 2 will be cleared, ");
                WarningsCtl.SetLabel(count++, "with details added to Family 1 Guarantor Note. Only the Family 1 Guarantor Note will be used for the merged family.");
                count = count + shiftBy1;
            }
            if (agr1HasBillingStatementNote && !agr2HasBillingStatementNote)
            {
                WarningsCtl.SetLabel(count++, "Billing Statement", true);
                WarningsCtl.SetLabel(count++, "Only the original Family 1 has a Billing Statement Note.  This Billing Statement Note will be used for the merged family.");
                count = count + shiftBy1;
                return;
            }
            else if (!agr1HasBillingStatementNote && agr2HasBillingStatementNote)
            {
                WarningsCtl.SetLabel(count++, "Billing Statement", true);
                WarningsCtl.SetLabel(count++, "Only the family that was selected for Family 2 has a Billing Statement Note. This Billing Statement Note will be used for the merged family.");
                count = count + shiftBy1;
                return;
            }
            else if (agr1HasBillingStatementNote && agr2HasBillingStatementNote)
            {
                WarningsCtl.SetLabel(count++, "Billing Statement", true);
                WarningsCtl.SetLabel(count++, "Both families have a Billing Statement Note.  The Billing Statement Note of the family that was selected for Family 2 will be cleared.");
                WarningsCtl.SetLabel(count++, "Only the Family 1 Billing Statement Note will be used for the merged family.");
                count = count + shiftBy1;
            }

        }
        /// <summary>
        /// True when some member of the given family has the same PrimInsuredId as patDao and has
        /// open claims; only primary ids are compared, and two zero ids count as equal.
        /// </summary>
        private bool DoesInsuredFamilyHaveOpenClaims(System.Collections.Generic.IEnumerable<Data.IPatientInfoDao> family, Data.IPatientInfoDao patDao)
        {
            return family.Any(fam => fam.PrimInsuredId.Equals(patDao.PrimInsuredId) && fam.HasOpenClaims);
        }

        private void SetFormSplitFamilyState()
        {
            // Tiles in Family1Mod whose Patid matches no PatId in Family1InfoList, that is,
            // patients not in family 1's loaded list; family2ToMove applies the same test to
            // family 2. Both are deferred LINQ queries, evaluated when the loops run.
            var family1ToMove = UnitOfWork.Family1Mod.Where(p => UnitOfWork.Family1InfoList.All(p2 => p2.PatId != p.Patid));
            var family2ToMove = UnitOfWork.Family2Mod.Where(p => UnitOfWork.Family2InfoList.All(p2 => p2.PatId != p.Patid));

            // Header weights: 6 when the insurance section will show and 4 when the claims section
            // will show.
            int lblFirst = 6; int lblFirst2 = 4;
            int noShift = 0;

            bool hasInsurance = false;
            bool hasclaims = false;
            bool movedFamilyMemberHasOthersInSource = false;
            // Takes the result of HasSharedInsurance and is used only in the insurance-section
            // condition below.
            bool originalFamilyHasPaymentAgreement = UnitOfWork.HasSharedInsurance();
            bool movedPatientIsSubscriber = false;
            bool webAccountPasswordsFlag = false;

            // The flags only ever go from false to true, so one matching patient is enough; each
            // patient is checked against the other family's info list.
            foreach (Interfaces.IPatientTileEllenia patient in family1ToMove)
            {
                var patinfo = UnitOfWork.LoadPatientInfo(patient.Patid);
                if (patinfo.HasInsurance)
                {
                    hasInsurance = true;
                    if (DoesInsuredFamilyHaveOpenClaims(UnitOfWork.Family2InfoList, patinfo))
                    {
                        movedFamilyMemberHasOthersInSource = true;
                    }
                }
                if(patinfo.HasOpenClaims)
                {
                    hasclaims = true; 
                }
                if (patinfo.IsInsSubcriber) // are they a subscriber? 
                {
                    movedPatientIsSubscriber = true;
                }
                // Each patient is combined into the flag, so any moved patient's website login
                // setting can show the login warning.
                webAccountPasswordsFlag |= UnitOfWork.WebPatientRecDao.LoadWebPatientRec(patient.Patid).Patfampassword ;
            }
            // Mirrors the first loop for patients in family 2's tiles, checking them against
            // Family1InfoList.
            foreach (Interfaces.IPatientTileEllenia patient in family2ToMove)
            {
                var patinfo = UnitOfWork.LoadPatientInfo(patient.Patid);
                if (patinfo.HasInsurance)
                {
                    hasInsurance = true;
                    if (DoesInsuredFamilyHaveOpenClaims(UnitOfWork.Family1InfoList, patinfo))
                    {
                        movedFamilyMemberHasOthersInSource = true;
                    }
                }
                // In this loop, as in the first loop, open claims are reported through
                // patinfo.HasOpenClaims.
                if (patinfo.HasOpenClaims) 
                {
                    hasclaims = true;
                }
                if (patinfo.IsInsSubcriber) // are they a subscriber? 
                {
                    movedPatientIsSubscriber = true;
                }
                webAccountPasswordsFlag |= UnitOfWork.WebPatientRecDao.LoadWebPatientRec(patient.Patid).Patfampassword;
            }

            // The two assignments reduce to hasInsurance && (!movedPatientIsSubscriber ||
            // originalFamilyHasPaymentAgreement). An insured mover who is not a subscriber shows
            // the section, while a subscriber mover shows it only when HasSharedInsurance returned
            // true.
            bool hasInsurance_and_HasSubscriberAndPaymentAgreementExists = hasInsurance && !movedPatientIsSubscriber;
            hasInsurance_and_HasSubscriberAndPaymentAgreementExists = hasInsurance_and_HasSubscriberAndPaymentAgreementExists ||
                (hasInsurance && movedPatientIsSubscriber && originalFamilyHasPaymentAgreement);

            // The weight is 0, 4, 6 or 10. A weight of 0 writes the header on rows 7 and 8 and
            // starts sections at 11; 4 or 6 uses rows 5 and 6 and starts at 8; 10 uses rows 3 and
            // 4 and starts at 6.
            int count = hasInsurance_and_HasSubscriberAndPaymentAgreementExists ? lblFirst : noShift;
            count += hasclaims ? lblFirst2 : noShift;
            if (count == noShift)
            {
                WarningsCtl.SetLabel(7, "You are choosing to move an existing patient to a new family File. Proceeding will ",true, headerColumn);
                WarningsCtl.SetLabel(8, "remove the patient from their current family file.", true, headerColumn);
                count = 8 + 3;
            } else if (count == lblFirst2 || count == lblFirst)
            {
                WarningsCtl.SetLabel(5, "You are choosing to move an existing patient to a new family File. Proceeding will remove the patient from their", true, headerColumn);
                WarningsCtl.SetLabel(6, "current family file and will affect the following:", true, headerColumn);
                count = 6 + 2;
            }
            else
            {
                WarningsCtl.SetLabel(3, "You are choosing to move an existing patient to a new family file. Proceeding will remove the patient from their", true, headerColumn);
                WarningsCtl.SetLabel(4, "current family file and will affect the following:", true, headerColumn);
                count = 4 + 2;
            }

            // Each section is a title and two text rows plus one blank row. Example: starting from
            // row 6 with both sections, insurance fills rows 6 to 8 and claims fills rows 10 to
            // 12.
            if (hasInsurance_and_HasSubscriberAndPaymentAgreementExists)
            {
                WarningsCtl.SetLabel(count++, "This family has insurance.", true);
                WarningsCtl.SetLabel(count++, "Moving a patient between families will result in at least one patient being in a different family than the subscriber.");
                WarningsCtl.SetLabel(count++, "The insurance will be cleared, and claims will no longer process under the current family’s insurance.");
                count += 1;
            }
            if (hasclaims)
            {
                WarningsCtl.SetLabel(count++, "This family has open claims.", true);
                WarningsCtl.SetLabel(count++, "If the family has open claims when a member is moved to a new family it may affect pre-treament estimates, ");
                WarningsCtl.SetLabel(count++, "deductibles and/or maximums and these will have to be adjusted manually if needed.");
                count += 1;
            }
            // The login section adds no header weight, so it can follow the header alone, starting
            // at row 11; as the last section it adds no blank row.
            if (webAccountPasswordsFlag)
            {
                WarningsCtl.SetLabel(count++, "Website Login account removed.", true);
                WarningsCtl.SetLabel(count++, "The family has patients whose username and password are linked to the guarantor for their website's Patient Account Access.");
                WarningsCtl.SetLabel(count++, "The login information will no longer work for moved patients.");
            }
        }
    }
}
