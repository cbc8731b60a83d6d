/*
 * Builds the fixed recommendation text for a practice diagnostic report and stores it in public
 * string arrays, one family per problem area. Each family has a short array of lead-in lines plus
 * one or two Part arrays of follow-up questions. The constructor first resets every array to
 * empty, then stores the footnote flags, then calls the Fill methods. Flags 1, 2 and 3 decide
 * whether the production, hygiene and no-show families are built and in which variant, and flag 4
 * only changes one case acceptance question. The other seven families are built on every
 * construction, and because Fill methods read the stored flags, the flags must be assigned before
 * any of them runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace RptPracticeDiagnostic
{
    partial class RecommendationsText
    {
        /// <summary>
        /// Lead-in lines for the production family. This array and its two Part arrays are filled
        /// only when flag 1 or flag 2 is set. Otherwise they keep the zero-length arrays from
        /// InitValues.
        /// </summary>
        public string[] m_officeOrDrProdIsDown;
        /// <summary>
        /// The length of this question list depends on the flags: 10 entries when flag 1 is set and
        /// 9 when only flag 2 is set. FillOfficeOrDrProdIsDownPart1 shows how the entries are laid
        /// out.
        /// </summary>
        public string[] m_officeOrDrProdIsDownPart1;
        /// <summary>
        /// A fixed two-entry list whenever the production family is built, with the same text under
        /// flag 1 or flag 2.
        /// </summary>
        public string[] m_officeOrDrProdIsDownPart2;
        /// <summary>
        /// Filled when flag 1 is set, or when flag 1 is clear and flag 3 is set. The constructor's
        /// conditions let at most one of these paths run, so the hygiene text is built at most
        /// once.
        /// </summary>
        public string[] m_hygieneProductionIsDown; 
        public string[] m_hygieneProductionIsDownPart1;
        /// <summary>
        /// Lead-in lines shared by both no-show variants. FillHighNumOfNoShows and
        /// FillHighNumOfNoShowsForHygienest each write the same two lines here, so when both run,
        /// the second write only replaces identical text.
        /// </summary>
        public string[] m_highNumOfNoShows;
        /// <summary>
        /// Regular no-show questions, filled whenever flag 1 or flag 2 is set.
        /// </summary>
        public string[] m_highNumOfNoShowsPart1;
        public string[] m_highNumOfNoShowsPart2;
        /// <summary>
        /// Hygiene-specific no-show questions, filled only when flag 1 is clear and flag 3 is set.
        /// With flag 2 also set they exist alongside the regular Part1 and Part2, so a reader sees
        /// both sets.
        /// </summary>
        public string[] m_highNumOfNoShowsPart1ForHyg;
        public string[] m_highNumOfNoShowsPart2ForHyg;
        /// <summary>
        /// From here down, every family is filled on each construction whatever the flag values
        /// are.
        /// </summary>
        public string[] m_caseAcceptanceIsLow;
        public string[] m_caseAcceptanceIsLowPart1;
        public string[] m_amountOfTreatmentAcceptedIsLow;
        public string[] m_amountOfTreatmentAcceptedIsLowPart1;
        public string[] m_amountOfTreatmentAcceptedIsLowPart2;
        /// <summary>
        /// Part2 of this family is always a zero-length array, so all of its questions are in
        /// Part1.
        /// </summary>
        public string[] m_yourCollectionsAreDown;
        public string[] m_yourCollectionsAreDownPart1;
        public string[] m_yourCollectionsAreDownPart2;
        /// <summary>
        /// Part1 of this family is always a zero-length array, so all of its questions are in
        /// Part2.
        /// </summary>
        public string[] m_OTC_CollectionsAreDown;
        public string[] m_OTC_CollectionsAreDownPart1;
        public string[] m_OTC_CollectionsAreDownPart2;
        public string[] m_numPatReferralsTooLow;
        public string[] m_numPatReferralsTooLowPart1;
        public string[] m_numPatReferralsTooLowPart2;
        /// <summary>
        /// This family has only a lead-in array and a single Part1 list, with no Part2 field.
        /// </summary>
        public string[] m_numReferredByDoctorAreLow;
        public string[] m_numReferredByDoctorAreLowPart1;
        public string[] m_contCareComplianceIsLow;
        public string[] m_contCareComplianceIsLowPart1;
        public string[] m_contCareComplianceIsLowPart2;
        /// <summary>
        /// Flags indexed 1 to 4 are read, and index 0 is never read here. The constructor always
        /// reads index 4 through FillCaseAcceptanceIsLowPart1, so the array needs at least five
        /// elements or construction throws IndexOutOfRangeException. The field holds a reference to
        /// the caller's array, not a copy.
        /// </summary>
        private bool[] m_footnoteFlags;

        /// <summary>
        /// Decides which families to build from the flags. Tracing flags 1..4 =
        /// true,false,false,false gives production with a 10-entry Part1, hygiene and the regular
        /// no-shows, and the second block is skipped. Flags false,false,true,false skip the first
        /// block and build hygiene plus the hygiene no-show variant. All flags false leave the
        /// production, hygiene and no-show arrays empty.
        /// </summary>
        public RecommendationsText(bool[] footnoteFlags)
        {
            // Runs first so that each family the flags do not select is a zero-length array rather
            // than null. Callers can then take Length or loop without null checks.
            InitValues();
            // Must come before any Fill call, because FillOfficeOrDrProdIsDownPart1 and
            // FillCaseAcceptanceIsLowPart1 read the stored flags. Moving it later would make them
            // dereference a null field. A null argument throws NullReferenceException at the next
            // line's index read.
            m_footnoteFlags = footnoteFlags;
            // Either production flag builds the production family and the regular no-show family.
            // When both flags are set, flag 1 takes precedence inside
            // FillOfficeOrDrProdIsDownPart1 and the list gets 10 entries.
            if (m_footnoteFlags[1] || m_footnoteFlags[2])
            {
                FillOfficeOrDrProdIsDown();
                // Flag 1 is the only flag that pulls the hygiene family into this block. With only
                // flag 2 set, hygiene is built solely by the block below, and only if flag 3 is
                // also set.
                if (m_footnoteFlags[1])
                {
                    FillHygieneProductionIsDown();
                }
                FillHighNumOfNoShows();
            }

            // The !flag1 test keeps hygiene from being filled twice, since flag 1 already filled
            // it above. Because && short-circuits, index 3 is read only when flag 1 is clear. With
            // flags 2 and 3 set and flag 1 clear, both no-show variants end up filled.
            if (!m_footnoteFlags[1]  && m_footnoteFlags[3])
            {
                FillHygieneProductionIsDown();
                // Writes the shared no-show lead-in lines again and adds the ForHyg lists. It
                // leaves any regular no-show Part arrays from the first block in place.
                FillHighNumOfNoShowsForHygienest();
            }

            // These seven families are built unconditionally. Only FillCaseAcceptanceIsLow looks
            // at a flag, and only to choose one sentence.
            FillCaseAcceptanceIsLow();
            FillAmountOfTreatmentAcceptedIsLow();
            FillCollectionsAreDown();
            FillOTC_CollectionsAreDown();
            FillNumPatReferralsTooLow();
            FillNumReferredByDoctorAreLow();
            FillContCareComplianceIsLow();
        }

        /// <summary>
        /// Resets every public array to a fresh zero-length array. Any new public array field must
        /// be added here, or it would stay null for flag combinations that skip its Fill method.
        /// </summary>
        private void InitValues()
        {
            m_officeOrDrProdIsDown = new string[0];
            m_officeOrDrProdIsDownPart1 = new string[0];
            m_officeOrDrProdIsDownPart2 = new string[0];
            m_hygieneProductionIsDown = new string[0];
            m_hygieneProductionIsDownPart1 = new string[0];
            m_highNumOfNoShows = new string[0];
            m_highNumOfNoShowsPart1 = new string[0];
            m_highNumOfNoShowsPart2 = new string[0];
            m_highNumOfNoShowsPart1ForHyg = new string[0];
            m_highNumOfNoShowsPart2ForHyg = new string[0];
            m_caseAcceptanceIsLow = new string[0];
            m_caseAcceptanceIsLowPart1 = new string[0];
            m_amountOfTreatmentAcceptedIsLow = new string[0];
            m_amountOfTreatmentAcceptedIsLowPart1 = new string[0];
            m_amountOfTreatmentAcceptedIsLowPart2 = new string[0];
            m_yourCollectionsAreDown = new string[0];
            m_yourCollectionsAreDownPart1 = new string[0];
            m_yourCollectionsAreDownPart2 = new string[0];
            m_OTC_CollectionsAreDown = new string[0];
            m_OTC_CollectionsAreDownPart1 = new string[0];
            m_OTC_CollectionsAreDownPart2 = new string[0];
            m_numPatReferralsTooLow = new string[0];
            m_numPatReferralsTooLowPart1 = new string[0];
            m_numPatReferralsTooLowPart2 = new string[0];
            m_numReferredByDoctorAreLow = new string[0];
            m_numReferredByDoctorAreLowPart1 = new string[0];
            m_contCareComplianceIsLow = new string[0];
            m_contCareComplianceIsLowPart1 = new string[0];
            m_contCareComplianceIsLowPart2 = new string[0];
        }

        /// <summary>
        /// Builds two lead-in lines and then both question lists, replacing whatever arrays these
        /// fields held before.
        /// </summary>
        private void FillContCareComplianceIsLow()
        {
            // The array is sized exactly to the number of entries written below. Adding a line
            // without growing the size throws IndexOutOfRangeException.
            m_contCareComplianceIsLow = new string[2];
            m_contCareComplianceIsLow[0] = "Review your Appointment Book and schedule routines and consider the following:";
            m_contCareComplianceIsLow[1] = "Review your continuing care policies and consider the following:";
            FillContCareComplianceIsLowPart1();
            FillContCareComplianceIsLowPart2();
        }

        private void FillContCareComplianceIsLowPart1()
        {
            // Four questions. Entry 1 has the same wording as entry 1 of the hygiene production
            // list, and entry 3 matches a question in the treatment acceptance list, so editing
            // one copy does not change the other.
            m_contCareComplianceIsLowPart1 = new string[4];
            m_contCareComplianceIsLowPart1[0] = "Are there patients who are 30-60 days past their Continuing Care due date that need to be contacted? If so, find out what may be the obstacle, who is the best contact, and how they should be contacted.";
            m_contCareComplianceIsLowPart1[1] = "When patients come in for their hygiene appointment, do you review other family members to ensure they have an appointment scheduled for all of their continuing care?";
            m_contCareComplianceIsLowPart1[2] = "Do you have patients on your Unscheduled Appointment List who could be contacted to reschedule their broken appointment?";
            m_contCareComplianceIsLowPart1[3] = "Does the hygienist have enough time outside of delivery of the procedure to reinforce the relationship, explore dental needs and set up the patient for further care?";
        }

        private void FillContCareComplianceIsLowPart2()
        {
            // Eight questions, indices 0 to 7, matching the allocated length.
            m_contCareComplianceIsLowPart2 = new string[8];
            m_contCareComplianceIsLowPart2[0] = "Are you actively maximizing your continuing care control system?";
            m_contCareComplianceIsLowPart2[1] = "Is your pre-appointing system working for you?";
            m_contCareComplianceIsLowPart2[2] = "Is the value of on-going Continuing Care reinforced by the Doctor, Hygienist and Team at every opportunity?";
            m_contCareComplianceIsLowPart2[3] = "Are there too few or too many hygiene days per week, based on your active patient base?";
            m_contCareComplianceIsLowPart2[4] = "Do the hygienists spend their administrative time following up on patients who have missed appointments or fallen through the cracks?";
            m_contCareComplianceIsLowPart2[5] = "Does your team actively participate in a soft tissue management program?";
            m_contCareComplianceIsLowPart2[6] = "Do you regularly do chart purges and reactivation campaigns that include letters, phone calls, eCentral continuing care reminder cards and emails, etc.?";
            m_contCareComplianceIsLowPart2[7] = "Does the Doctor do status exams on patients of record every 3 to 5 years to reinforce commitment and focus on long-term care?";
        }

        /// <summary>
        /// Fills both the one-line lead-in and its ten-entry list directly, without separate Part
        /// methods.
        /// </summary>
        private void FillNumReferredByDoctorAreLow()
        {
            m_numReferredByDoctorAreLow = new string[1];
            m_numReferredByDoctorAreLow[0] = "Brainstorm with your team:";
            // Ten questions at indices 0 to 9. The last question appears again in
            // FillNumPatReferralsTooLowPart2 as a separate literal.
            m_numReferredByDoctorAreLowPart1 = new string[10];
            m_numReferredByDoctorAreLowPart1[0] = "Do you have a budget for Marketing?";
            m_numReferredByDoctorAreLowPart1[1] = "Have you analyzed the return on investment for your existing Marketing efforts? Are you using PELNERO to track referral sources?";
            m_numReferredByDoctorAreLowPart1[2] = "Do you have a targeted Patient profile that provides focus for your marketing?";
            m_numReferredByDoctorAreLowPart1[3] = "Do you have a brand that represents your vision, values and unique competencies, and is it consistently represented in all of your marketing materials?";
            m_numReferredByDoctorAreLowPart1[4] = "If you have a website for the purpose of attracting new patients, what is driving potential prospects to the site?";
            m_numReferredByDoctorAreLowPart1[5] = "What businesses are represented within a 5 to 10 mile radius, and are they potential pools for new patients?";
            m_numReferredByDoctorAreLowPart1[6] = "Have you reviewed the Practice Statistics Report to determine which ZIP codes your patients are coming from and analyze which ZIP codes you would like to draw from?";
            m_numReferredByDoctorAreLowPart1[7] = "Do you have a formalized referral thank you system where you show appreciation to patients of record for referring new patients to the practice?";
            m_numReferredByDoctorAreLowPart1[8] = "Does each of your team members have their own business cards with your practice's information on it to give out when they are not at the office? (For example, at a social event, when shopping, while visiting family and friends.) Many practices get new patient referrals from team members.";
            m_numReferredByDoctorAreLowPart1[9] = "Who can each team member invite to become a new patient in your practice?";
        }

        /// <summary>
        /// Two lead-in lines followed by a four-question Part1 and a seven-question Part2.
        /// </summary>
        private void FillNumPatReferralsTooLow()
        {
            m_numPatReferralsTooLow = new string[2];
            m_numPatReferralsTooLow[0] = "You may want to analyze the last 3 months of new patients and discuss:";
            m_numPatReferralsTooLow[1] = "Brainstorm with your team:";
            FillNumPatReferralsTooLowPart1();
            FillNumPatReferralsTooLowPart2();
        }

        private void FillNumPatReferralsTooLowPart1()
        {
            m_numPatReferralsTooLowPart1 = new string[4];
            m_numPatReferralsTooLowPart1[0] = "Where do the new patients come from?";
            m_numPatReferralsTooLowPart1[1] = "Are new patients referring others such as their family and friends to the practice?";
            m_numPatReferralsTooLowPart1[2] = "Have they consistently experienced excellent service from your practice?";
            m_numPatReferralsTooLowPart1[3] = "Are they following through with treatment?";
        }

        private void FillNumPatReferralsTooLowPart2()
        {
            m_numPatReferralsTooLowPart2 = new string[7];
            // Several entries here and elsewhere end with a trailing space. That space is part of
            // the stored text.
            m_numPatReferralsTooLowPart2[0] = "Are you creating opportunities to ask patients of record for a referral? ";
            m_numPatReferralsTooLowPart2[1] = "Do your patients know you are accepting new patients?";
            m_numPatReferralsTooLowPart2[2] = "Are you asking for referrals, targeting a referral goal at daily morning huddles and getting results?";
            m_numPatReferralsTooLowPart2[3] = "Does your customer/patient service exceed expectations?";
            m_numPatReferralsTooLowPart2[4] = "Do you have a formal system of recognition when your patients refer people to your practice?";
            m_numPatReferralsTooLowPart2[5] = "Who can each team member invite to become a new patient in your practice?";
            // The same survey question is repeated as separate literals in the treatment
            // acceptance and production lists.
            m_numPatReferralsTooLowPart2[6] = "Are you surveying your patients to receive feedback? eCentral can help you send automatic surveys to patients so you can receive feedback on your services and also create opportunities to ask for referrals.";
        }

        /// <summary>
        /// Two lead-in lines. The payment policy questions come only from Part2, because Part1 is
        /// left empty.
        /// </summary>
        private void FillOTC_CollectionsAreDown()
        {
            m_OTC_CollectionsAreDown = new string[2];
            m_OTC_CollectionsAreDown[0] = "Review the hand-off process between hygienists, assistants and the front desk to ensure patients are being passed back appropriately to pay for their co-pay and service and to schedule their next appointment.";
            m_OTC_CollectionsAreDown[1] = "Review your payment policies. Consider the following:";
            FillOTC_CollectionsAreDownPart1();
            FillOTC_CollectionsAreDownPart2();
        }

        private void FillOTC_CollectionsAreDownPart1()
        {
            // A new zero-length array, so readers of Part1 for this family get no items.
            m_OTC_CollectionsAreDownPart1 = new string[0];
        }

        private void FillOTC_CollectionsAreDownPart2()
        {
            // Five questions at indices 0 to 4. Entry 3 uses escaped quotes to embed a quoted word
            // in the text.
            m_OTC_CollectionsAreDownPart2 = new string[5];
            m_OTC_CollectionsAreDownPart2[0] = "Are the patients who have financial arrangements to be met being highlighted and discussed during your morning huddles?";
            m_OTC_CollectionsAreDownPart2[1] = "Does the doctor inform emergency patients of financial commitments before performing treatment or making changes to treatment?";
            m_OTC_CollectionsAreDownPart2[2] = "Does the financial coordinator provide a courtesy adjustment for paying in full prior to the start of treatment?";
            m_OTC_CollectionsAreDownPart2[3] = "Is there a \"busyness\" issue that prevents the front desk from having adequate time to check out each and every patient?";
            m_OTC_CollectionsAreDownPart2[4] = "Have you considered using eServices KIOSK which is designed to help streamline patient check-ins allowing your front desk team more time to adequately check patients out?";

        }

        /// <summary>
        /// Two standalone recommendation lines, then a seven-question Part1 and an always-empty
        /// Part2.
        /// </summary>
        private void FillCollectionsAreDown()
        {
            m_yourCollectionsAreDown = new string[2];
            m_yourCollectionsAreDown[0] = "Review your aging report, insurance aging report and payment agreement reports to see possible opportunities.";
            m_yourCollectionsAreDown[1] = "Consider using QuickBill so that you free your time from printing, folding and mailing statements and spend your time collecting on overdue accounts.";
            FillCollectionsAreDownPart1();
            FillCollectionsAreDownPart2();
        }

        private void FillCollectionsAreDownPart1()
        {
            // Seven entries, with the last built from two joined sentences.
            m_yourCollectionsAreDownPart1 = new string[7];
            m_yourCollectionsAreDownPart1[0] = "Are you collecting the patient portion for today’s treatment before the assistant seats the patient in the operatory?";
            m_yourCollectionsAreDownPart1[1] = "Are you using eClaims to improve the claim turnaround time and improve your cash flow?";
            m_yourCollectionsAreDownPart1[2] = "Are patients on payment agreements compliant with their payments?";
            m_yourCollectionsAreDownPart1[3] = "Are you using Pelnero Pay to automate the monthly payments for all of your payment agreements to improve the timeliness and reliability of payments?";
            m_yourCollectionsAreDownPart1[4] = "Do you have a financial policy in place that is being reinforced and handled appropriately?  ";
            m_yourCollectionsAreDownPart1[5] = "Are you using the eCentral Insurance Manager to track the status of unpaid claims? If necessary, resubmit or follow up with the insurance company directly. ";
            // The + joins two sentences into one element, with the first literal's trailing space
            // as the separator, so the array keeps seven entries and the text shows as a single
            // item.
            m_yourCollectionsAreDownPart1[6] = "Are you using the Collections Manager to follow up with patients via phone, letters, etc.? You can customize messages to specific patients to help with your collections efforts. " + 
                "Is it time to start the collections process on some accounts?";
        }

        private void FillCollectionsAreDownPart2()
        {
            // Always a zero-length array for this family.
            m_yourCollectionsAreDownPart2 = new string[0];
        }

        /// <summary>
        /// Two lead-in lines followed by a nine-question Part1 and a seven-question Part2.
        /// </summary>
        private void FillAmountOfTreatmentAcceptedIsLow()
        {
            m_amountOfTreatmentAcceptedIsLow = new string[2];
            m_amountOfTreatmentAcceptedIsLow[0] = "Review all monitors with your team. Analyze the treatment options and objections so that there can be improvement. Brainstorm the following:";
            // This line has the same text as the first production lead-in in
            // FillOfficeOrDrProdIsDown, and Part2 below repeats several production questions as
            // independent literals.
            m_amountOfTreatmentAcceptedIsLow[1] = "Review next month’s schedule to see how you are tracking compared to your goals. Consider the following:";
            FillAmountOfTreatmentAcceptedIsLowPart1();
            FillAmountOfTreatmentAcceptedIsLowPart2();
        }

        private void FillAmountOfTreatmentAcceptedIsLowPart1()
        {
            // Nine questions at indices 0 to 8.
            m_amountOfTreatmentAcceptedIsLowPart1 = new string[9];
            m_amountOfTreatmentAcceptedIsLowPart1[0] = "Are patients fully restored, or is there additional care to be provided?";
            m_amountOfTreatmentAcceptedIsLowPart1[1] = "Are there any cosmetic choices to be explored?";
            m_amountOfTreatmentAcceptedIsLowPart1[2] = "Are you using all patient education opportunities in hygiene?";
            m_amountOfTreatmentAcceptedIsLowPart1[3] = "Are you interested in offering new technology or dental services such as orthodontics, Invisalign, sleep apnea care, TMD, implants etc.?";
            m_amountOfTreatmentAcceptedIsLowPart1[4] = "Are the hygienists doing a pre-diagnostic exam and focusing the patients on their restorative and aesthetic needs?";
            m_amountOfTreatmentAcceptedIsLowPart1[5] = "Is there a well-choreographed hand-off and follow-through during the Doctor Periodic Exam in which the hygienist seamlessly passes the information gathered during the pre-diagnostics and the Doctor reinforces the information with the patient?";
            m_amountOfTreatmentAcceptedIsLowPart1[6] = "Does the hygienist have enough time outside of delivery of the procedure to reinforce the relationship, explore dental needs and set up the patient for further care?";
            m_amountOfTreatmentAcceptedIsLowPart1[7] = "Is your team equipped to handle financial and/or time objections?";
            m_amountOfTreatmentAcceptedIsLowPart1[8] = "Do you provide financial options to make the significant dentistry affordable?";
        }

        private void FillAmountOfTreatmentAcceptedIsLowPart2()
        {
            // Seven questions. The first four match the shared opening of the production Part1
            // list, written as separate literals.
            m_amountOfTreatmentAcceptedIsLowPart2 = new string[7];
            m_amountOfTreatmentAcceptedIsLowPart2[0] = "Are there patients with significant treatment that can be moved up in the schedule?";
            m_amountOfTreatmentAcceptedIsLowPart2[1] = "Are there patients on the Unscheduled Treatment Plans or ASAP lists you can contact to schedule treatment?";
            m_amountOfTreatmentAcceptedIsLowPart2[2] = "Are there new patients already scheduled who have concerns that can be addressed right away?";
            m_amountOfTreatmentAcceptedIsLowPart2[3] = "Are there patients of record already scheduled that have more treatment already planned that can be done at the same time? Can you recommend additional cosmetic needs like whitening?";
            m_amountOfTreatmentAcceptedIsLowPart2[4] = "Are there patients scheduled in the month that have missed their FMX or Panos in Hygiene that can be influenced to get them done at their visit?";
            m_amountOfTreatmentAcceptedIsLowPart2[5] = "Are there patients with pre-determinations that can be moved along to get the work done?";
            m_amountOfTreatmentAcceptedIsLowPart2[6] = "Are you surveying your patients to receive feedback? eCentral can help you send automatic surveys to patients so you can receive feedback on your services and also create opportunities to ask for referrals.";
        }

        /// <summary>
        /// One lead-in line and a nine-question list. This is the only family whose text depends on
        /// flag 4.
        /// </summary>
        private void FillCaseAcceptanceIsLow()
        {
            m_caseAcceptanceIsLow = new string[1];
            m_caseAcceptanceIsLow[0] = "Analyze your most recent oral evaluations for patients of record and comprehensive oral evaluations for new patients and brainstorm with your team:";
            FillCaseAcceptanceIsLowPart1();
        }

        private void FillCaseAcceptanceIsLowPart1()
        {
            // The length is 9 whatever flag 4 is, because the flag changes only the text stored at
            // index 5.
            m_caseAcceptanceIsLowPart1 = new string[9];
            m_caseAcceptanceIsLowPart1[0] = "Are you tracking the right profile patient who needs and wants your dentistry?";
            m_caseAcceptanceIsLowPart1[1] = "Do you have a pre-clinical interview, clinical exam and treatment conference process that create a relationship with your patients and inspire them to want the ideal treatment?";
            m_caseAcceptanceIsLowPart1[2] = "Are you using all patient education opportunities to educate and motivate so the patients value and commit to treatment?";
            m_caseAcceptanceIsLowPart1[3] = "Are you creating an interactive, co-diagnostic experience that includes intra-oral camera, digital photos and any other tools that involves the patient in the decision making process?";
            m_caseAcceptanceIsLowPart1[4] = "Are financial or insurance concerns the obstacle, and if so, are there other opportunities to offer more financial options? ";
            // Flag 4 is read only here. When it is true, question 5 names both patients of record
            // and new patients. When it is false, it names new patients only. An array shorter
            // than five elements throws here on every construction.
            if (m_footnoteFlags[4])
            {
                m_caseAcceptanceIsLowPart1[5] = "Are you using the eCentral Insurance Manager to help track insurance benefits to help patients of record and new patients maximize benefits when they need treatment?";
            }
            else
            {
                m_caseAcceptanceIsLowPart1[5] = "Are you using the eCentral Insurance Manager to help track insurance benefits to help new patients maximize benefits when they need treatment?";
            }
            m_caseAcceptanceIsLowPart1[6] = "Are you utilizing the Treatment Plans with Benefits Available report?";
            m_caseAcceptanceIsLowPart1[7] = "Do you have the verbal skills to handle any objections that may come up?";
            m_caseAcceptanceIsLowPart1[8] = "Do you answer all patient questions and continuously reinforce the ideal treatment choices with your patients?";
        }

        /// <summary>
        /// Writes the two shared lead-in lines, then the regular eight-question Part1 and
        /// seven-question Part2.
        /// </summary>
        private void FillHighNumOfNoShows()
        {
            m_highNumOfNoShows = new string[2];
            m_highNumOfNoShows[0] = "Review the Schedule Summary Report in the Practice Analysis and the Unscheduled List in the Appointment Book. Things to consider:";
            m_highNumOfNoShows[1] = "Review your policies and procedures. Consider the following things:";
            FillHighNumOfNoShowsPart1();
            FillHighNumOfNoShowsPart2();
        }

        private void FillHighNumOfNoShowsPart1()
        {
            // Eight questions at indices 0 to 7.
            m_highNumOfNoShowsPart1 = new string[8];
            m_highNumOfNoShowsPart1[0] = "Were the patient’s objections handled during the last visit and did he/she value and commit to the next appointment?";
            m_highNumOfNoShowsPart1[1] = "Did a full debriefing occur to reinforce the patient’s understanding and commitment to the next appointment?";
            m_highNumOfNoShowsPart1[2] = "Did the patient have unhandled financial concerns?";
            m_highNumOfNoShowsPart1[3] = "Did a \"live\" confirmation call occur? If yes, were there any undetected concerns? If no, how can you reach your patients more often?";
            m_highNumOfNoShowsPart1[4] = "Does the patient have a pattern of no-showing or canceling with no accountability?";
            m_highNumOfNoShowsPart1[5] = "Are you using multiple communication methods to contact your patients based on patient preferences such as phone calls, appointment reminder cards, email reminders and text messages? ";
            m_highNumOfNoShowsPart1[6] = "Have you reviewed how eCentral can help automate reminder cards, emails and text messages to help ensure patients are not falling through the cracks?";
            m_highNumOfNoShowsPart1[7] = "Are you using the Treatment Plan Presenter and all patient education opportunities to help present treatment plans and educate your patients? Do you give your patients printouts and/or files covering the recommended treatment so they can review it later and discuss it with a significant other?";
        }

        private void FillHighNumOfNoShowsPart2()
        {
            m_highNumOfNoShowsPart2 = new string[7];
            // Escaped quotes embed a sample spoken reply inside the question. The whole example
            // stays one array element.
            m_highNumOfNoShowsPart2[0] = "When a patient calls to cancel, do you tie your concern back to the patient’s clinical needs and motivators? For example, \"Mrs. Jones, I reviewed your chart and the doctor noted that this treatment was clinically essential. So that we do not compromise your oral health, is there any way I can help you keep this appointment for this very necessary treatment?\"";
            m_highNumOfNoShowsPart2[1] = "Have you considered having patients pre-pay for treatment the week before their scheduled appointment? Patients who have prepaid for their treatment typically do not break appointments.";
            m_highNumOfNoShowsPart2[2] = "Is it feasible to have the doctor, assistant or hygienist call a random sample of these patients to reinforce the clinical concerns? Many patients view clinical calls as concern for the patient whereas sometimes administrative calls are viewed as trying to fill the schedule.";
            m_highNumOfNoShowsPart2[3] = "Are you using all patient education opportunities to help educate your patients and give them information to review after their appointment that reinforces the need for treatment?";
            m_highNumOfNoShowsPart2[4] = "Are payment arrangements tied to the patient’s visit? If so, the patient will cancel when he/she does not have the money. Can you create different arrangements to avoid this obstacle?";
            m_highNumOfNoShowsPart2[5] = "Do you have strong internal guidelines to address a patient who no-shows or cancels?";
            m_highNumOfNoShowsPart2[6] = "Is your team comfortable with their verbal skills for treatment commitment and confirmation? If not, consider speaking with a consultant for additional assistance in this area.";
        }

        /// <summary>
        /// Writes the same two lead-in lines as FillHighNumOfNoShows, so the header text is
        /// identical whichever variant ran last. It fills only the ForHyg lists and leaves the
        /// regular Part arrays untouched.
        /// </summary>
        private void FillHighNumOfNoShowsForHygienest()
        {
            m_highNumOfNoShows = new string[2];
            m_highNumOfNoShows[0] = "Review the Schedule Summary Report in the Practice Analysis and the Unscheduled List in the Appointment Book. Things to consider:";
            m_highNumOfNoShows[1] = "Review your policies and procedures. Consider the following things:";
            FillHighNumOfNoShowsPart1ForHyg();
            FillHighNumOfNoShowsPart2ForHyg();
        }

        private void FillHighNumOfNoShowsPart1ForHyg()
        {
            // Seven questions, several reworded from the regular no-show list toward hygiene
            // visits.
            m_highNumOfNoShowsPart1ForHyg = new string[7];
            m_highNumOfNoShowsPart1ForHyg[0] = "Were the patient’s objections handled during the last visit and did he/she value and commit to the next appointment?";
            m_highNumOfNoShowsPart1ForHyg[1] = "Are patients educated on the importance of hygiene appointments to help achieve a healthy mouth?";
            m_highNumOfNoShowsPart1ForHyg[2] = "At the patient’s last visit, did you reinforce the patient’s understanding and commitment to the next appointment?";
            m_highNumOfNoShowsPart1ForHyg[3] = "Are you using multiple communication methods to contact your patients based patient preferences such as phone calls, appointment reminder cards, email reminders and text messages?";
            m_highNumOfNoShowsPart1ForHyg[4] = "Have you reviewed how eCentral can help automate your reminder cards, emails and text messages to help ensure patients are not falling through the cracks?";
            m_highNumOfNoShowsPart1ForHyg[5] = "Did the patient have unhandled financial concerns?";
            m_highNumOfNoShowsPart1ForHyg[6] = "Does the patient have a pattern of no-showing or canceling with no accountability?";
        }

        private void FillHighNumOfNoShowsPart2ForHyg()
        {
            // Four questions at indices 0 to 3. Entry 0 carries its own escaped-quote sample
            // reply, worded for a hygiene appointment.
            m_highNumOfNoShowsPart2ForHyg = new string[4];
            m_highNumOfNoShowsPart2ForHyg[0] = "When a patient calls to cancel, do you tie your concern back to the patient’s clinical needs and motivators? For example, \"Mrs. Jones, this hygiene appointment is essential so that we do not compromise your oral health, is there any way I can help you keep this appointment?\"";
            m_highNumOfNoShowsPart2ForHyg[1] = "Is your team comfortable with their verbal skills for treatment commitment and confirmation? If not, consider speaking with a consultant for additional assistance in this area.";
            m_highNumOfNoShowsPart2ForHyg[2] = "Are you using all patient education opportunities to help educate your patients on the importance of hygiene appointments? ";
            m_highNumOfNoShowsPart2ForHyg[3] = "Do you have strong internal guidelines to address a patient who no-shows or cancels?";
        }

        /// <summary>
        /// One lead-in line and a seven-entry list, filled inline. The constructor calls this from
        /// at most one of its two branches.
        /// </summary>
        private void FillHygieneProductionIsDown()
        {
            m_hygieneProductionIsDown = new string[1];
            m_hygieneProductionIsDown[0] = "Review your Appointment Book and schedule routines and consider the following:";
            // Seven questions at indices 0 to 6. Several end with a trailing space that is kept in
            // the stored text.
            m_hygieneProductionIsDownPart1 = new string[7];
            m_hygieneProductionIsDownPart1[0] = "Are there patients who are 30-60 days (or longer) past their Continuing Care due date that need to be contacted? If so, find out what may be the obstacle, who is the best contact, and how they should be contacted.";
            m_hygieneProductionIsDownPart1[1] = "When patients come in for their hygiene appointment, do you review other family members to ensure they have an appointment scheduled for all of their continuing care?";
            m_hygieneProductionIsDownPart1[2] = "Are there patients on your ASAP List who wanted to get in sooner for their hygiene appointment? ";
            m_hygieneProductionIsDownPart1[3] = "Do you have patients on your Unscheduled Appointment List who could be contacted to reschedule their broken hygiene appointment?";
            m_hygieneProductionIsDownPart1[4] = "Are the codes for perio maintenance, X-rays, sealants, periodic exams, etc., being charged appropriately? ";
            m_hygieneProductionIsDownPart1[5] = "Are there additional services that can be done on the scheduled patients, such as whitening, anti-microbials, oral cancer detection, adult sealants, child fluoride, etc.?";
            m_hygieneProductionIsDownPart1[6] = "Are you reinforcing a healthy soft tissue management and making the recommendations for additional scaling and root-planing when appropriate? ";
        }

        /// <summary>
        /// Two lead-in lines, then the flag-dependent Part1 and the fixed Part2. It is only called
        /// when flag 1 or flag 2 is set.
        /// </summary>
        private void FillOfficeOrDrProdIsDown()
        {
            m_officeOrDrProdIsDown = new string[2];
            m_officeOrDrProdIsDown[0] = "Review next month’s schedule to see how you are tracking compared to your goals. Consider the following:";
            m_officeOrDrProdIsDown[1] = "Review 25 random charts or audit your case acceptance monitors for the last 6 months and either:";
            FillOfficeOrDrProdIsDownPart1();
            FillOfficeOrDrProdIsDownPart2();
        }

        /// <summary>
        /// Lays out a shared four-question opening, an optional question used only with flag 1, and
        /// a shared five-question tail. The array size and the tail's start index are chosen
        /// together from the flags.
        /// </summary>
        private void FillOfficeOrDrProdIsDownPart1()
        {
            // With neither flag 1 nor flag 2 set, this stays 0. That would give an empty list with
            // every write skipped, though the constructor does not call this path without one of
            // those flags.
            int sizePart1 = 0;
            int startRecomendation = 0;

            // Flag 1 is tested first, so when both flags are set the list gets the 10-entry
            // layout.
            if (m_footnoteFlags[1])
            {
                sizePart1 = 10;
            }
            else if (m_footnoteFlags[2])
            {
                sizePart1 = 9;
            }

            // The array is allocated before any writes, and every index written below must be less
            // than sizePart1.
            m_officeOrDrProdIsDownPart1 = new string[sizePart1];

            // True for both 9 and 10, so the opening four questions at indices 0 to 3 are written
            // in every reachable case. It is skipped only for the zero-length case.
            if (sizePart1 >= 4)
            {
                m_officeOrDrProdIsDownPart1[0] = "Are there patients with significant treatment that can be moved up in the schedule?";
                m_officeOrDrProdIsDownPart1[1] = "Are there patients on the Unscheduled Treatment Plans or ASAP lists you can contact to schedule treatment?";
                m_officeOrDrProdIsDownPart1[2] = "Are there new patients already scheduled who have concerns that can be addressed right away?";
                m_officeOrDrProdIsDownPart1[3] = "Are there patients of record already scheduled that have more treatment already planned that can be done at the same time? Can you recommend additional cosmetic needs like whitening?";
            }

            // Flag 1 places the extra FMX question at index 4 and starts the tail at 5. With only
            // flag 2, the tail starts at 4.
            if (m_footnoteFlags[1])
            {
                startRecomendation = 5;
                m_officeOrDrProdIsDownPart1[4] = "Are there patients scheduled in the month that have missed their FMX or Panos in Hygiene that can be influenced to get them done at their visit?";
            }
            else if (m_footnoteFlags[2])
            {
                startRecomendation = 4;
            }

            // Writes the five tail questions at consecutive indices. With flag 1 they go to 5 to 9
            // of 10, and with only flag 2 to 4 to 8 of 9, so the last write always lands on the
            // final slot. Adding a tail question requires raising both sizes, or the last write
            // throws IndexOutOfRangeException.
            if (sizePart1 >= 9)
            {
                m_officeOrDrProdIsDownPart1[startRecomendation] = "Are there patients on your ASAP List who wanted to get in sooner? ";
                startRecomendation++;
                m_officeOrDrProdIsDownPart1[startRecomendation] = "Do you have patients on your Unscheduled Appointment List who could be contacted to reschedule their broken appointment?";
                startRecomendation++;
                m_officeOrDrProdIsDownPart1[startRecomendation] = "Are there patients with pre-determinations that can be moved along to get the work done?";
                startRecomendation++;
                m_officeOrDrProdIsDownPart1[startRecomendation] = "Are you creating opportunities to ask patients of record for a referral? ";
                startRecomendation++;
                m_officeOrDrProdIsDownPart1[startRecomendation] = "Are you surveying your patients to receive feedback? eCentral can help you send automatic surveys to patients so you can receive feedback on your services and also create opportunities to ask for referrals.";
            }
        }

        /// <summary>
        /// A fixed two-entry list, identical whichever production flag caused the family to be
        /// built.
        /// </summary>
        private void FillOfficeOrDrProdIsDownPart2()
        {
            m_officeOrDrProdIsDownPart2 = new string[2];
            m_officeOrDrProdIsDownPart2[0] = "Call patients who have outstanding treatment to encourage them to complete their 1st or 2nd phase treatment.";
            m_officeOrDrProdIsDownPart2[1] = "Check in on a patient by making a customer service call and explain your referral program.";
        }
    }
}
