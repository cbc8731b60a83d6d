/*
 * Holds the user-facing claim validation texts as string constants, plus two helpers that format a
 * message for display. Warning and Error put the severity in front of the text, then add a
 * newline, the shared DashedLine and another newline, so consecutive messages read as blocks
 * divided by dashes. The constants are grouped by the claim part they concern: billing, pay-to,
 * rendering and referring providers, subscriber, patient, insurance plan, procedures and medical
 * facility. Most of them pair a missing or invalid item with the screen where it is corrected.
 * Nothing in this class decides when a message applies.
 */
using System;

namespace ClaimsApi.Business
{
    /// <summary>
    /// All members are static or const. Const values are inlined into compiled callers, so callers
    /// in other assemblies keep the old text until they are rebuilt.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Example: Warning("Total is 0.00.") returns "Warning: Total is 0.00.", a newline,
        /// DashedLine and a final newline. A null message adds nothing, because string
        /// concatenation treats null as empty.
        /// </summary>
        public static String Warning(string message)
        {
            return "Warning: " + message + "\n" + DashedLine + "\n";
        }
        /// <summary>
        /// Same layout as Warning with an "Error: " prefix. Both results end in a newline, so they
        /// can be appended one after another without extra separators.
        /// </summary>
        public static String Error(string message)
        {
            return "Error: " + message + "\n" + DashedLine + "\n";
        }

        /// <summary>
        /// BillingProvOrgName and BillingProvLastName give the same remedy, and their texts differ
        /// only in the spacing after the first sentence.
        /// </summary>
        public const string BillingProvOrgName = "Last Name or Organization Name is missing for the Billing Provider.  Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Billing Provider.";

        /// <summary>
        /// Only this constant and RenderingProviderFirstName state the Non-Person exception, where
        /// no first name is required. The Pay-To, Referring and per-procedure first-name texts do
        /// not.
        /// </summary>
        public const string BillingProvFirstName = "First Name is missing for the Billing Provider.  Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Billing Provider.  If the Billing Provider is a 'Non-Person' a First Name will not be required.";

        /// <summary>
        /// Unlike its neighbours, this text reports a length limit rather than a missing value. The
        /// 60-character limit appears only in the text, and nothing in this class enforces it.
        /// </summary>
        public const string BillingProvLastNameLength = "Name to use for Billing Provider exceeds 60 characters and will be truncated.";

        /// <summary>
        /// Covers the provider number only; the NPI and TIN requirements for the billing provider
        /// have their own constants below.
        /// </summary>
        public const string BillingProvNumber = "The Provider # is missing for the Billing Provider.  Update the Provider Information for the Billing Provider.";

        /// <summary>
        /// The two administrative contact texts are the only ones that send the user to Practice
        /// Information or to Practice Resource Setup. This one also states the area-code rule for
        /// the contact's phone.
        /// </summary>
        public const string AdminContactName = "Administrative Contact Name is missing.  Update the Administrative Contact from Practice Information.  The Administrative Contact must be a provider or staff member with a phone number which includes the area code.";

        /// <summary>
        /// Offers two ways to supply the number: the Billing Provider's phone or the Administrative
        /// Contact's phone.
        /// </summary>
        public const string AdminContactPhone = "Administrative Contact Phone Number is missing.  Update the phone number for the Billing Provider or the Administrative Contact from Practice Resource Setup information.";

        /// <summary>
        /// PayerIdIs and InsurancePlanPayerId hold identical text under two names, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public const string PayerIdIs = "A Payer ID must be included for the insurance plan. Update the Insurance Plan Information to include a Payer ID.";

        /// <summary>
        /// The billing and rendering specialty texts point to Provider Information and Provider
        /// Specialties. The referring-provider version points to Referral Information and Referral
        /// Specialties instead.
        /// </summary>
        public const string BillingProvSpecialtyCode = "The Billing Provider's Specialty Code is not valid.  A valid Specialty must be selected for the Billing Provider from Provider Information.  Verify that the Specialty Codes are valid for the Provider Specialties from Practice Definitions";

        public const string BillingProvLastName = "Last Name or Organization Name is missing for the Billing Provider. Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Billing Provider.";

        /// <summary>
        /// NPI texts exist for the billing, rendering and pay-to providers. TIN texts exist for
        /// those three and for the referring provider, which has no NPI text here.
        /// </summary>
        public const string BillingProvNPI = "The Billing Provider must have an NPI #. Update the Provider Information for the Billing Provider.";

        public const string BillingProvTIN = "The Billing Provider must have a TIN #. Update the Provider Information for the Billing Provider.";

        public const string RenderingProvTIN = "The Rendering Provider must have a TIN #. Update the Provider Information for the Rendering Provider.";

        public const string Pay2ProvTIN = "The Pay To Provider must have a TIN #. Update the Provider Information for the Pay to Provider.";

        public const string ReferringProvTIN = "The Referring Provider must have a TIN #. Update the Provider Information for the Referring Provider.";

        /// <summary>
        /// The Billing Provider address texts form a set of four (street, city, state and ZIP). The
        /// same set exists for Pay-To, Subscriber, Insurance Plan, Patient and Rendering Provider,
        /// and for the other insurance's subscriber.
        /// </summary>
        public const string BillingProvStreet = "The Billing Provider's Street Address is missing. Update the Provider Information for the Billing Provider to add a Street Address.";

        public const string BillingProvCity = "The Billing Provider's City is missing from the address. Update the Provider Information for the Billing Provider to add a City for the address.";

        public const string BillingProvState = "The Billing Provider's State is missing from the address. Update the Provider Information for the Billing Provider to add a State for the address.";

        public const string BillingProvZipCode = "The Billing Provider's ZIP Code is missing from the address. Update the Provider Information for the Billing Provider to add a ZIP Code for the address.";

        /// <summary>
        /// The "at least one more Identification Number" wording is repeated for the rendering
        /// provider in RenderingProviderIDNumber and RenderingProviderIDNumOnOneProc.
        /// </summary>
        public const string BillingProvID = "The Billing Provider must have at least one more Identification Number. Update the Provider Information for the Billing Provider.";

        /// <summary>
        /// The Pay-To provider has name, NPI, TIN and address texts but, unlike the billing and
        /// rendering providers, no specialty or extra-ID text.
        /// </summary>
        public const string Pay2ProvLastName = "Last Name or Organization Name is missing for the Pay-To Provider. Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Pay-To Provider.";

        public const string Pay2ProvFirstName = "First Name is missing for the Pay-To Provider. Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Pay-To Provider.";

        public const string Pay2ProvNPI = "The Pay-To Provider must have an NPI #. Update the Provider Information for the Pay-To Provider.";

        /// <summary>
        /// Named ...Address rather than ...Street, but it covers only the street line; city, state
        /// and ZIP follow as separate texts.
        /// </summary>
        public const string Pay2ProvAddress = "The Pay-To Provider's Street Address is missing. Update the Provider Information for the Pay-To Provider to add a Street Address.";
        public const string Pay2ProvCity = "The Pay-To Provider's City is missing from the address. Update the Provider Information for the Pay-To Provider to add a City for the address.";

        public const string Pay2ProvState = "The Pay-To Provider's State is missing from the address. Update the Provider Information for the Pay-To Provider to add a State for the address.";

        public const string Pay2ProvZipCode = "The Pay-To Provider's ZIP Code is missing from the address. Update the Provider Information for the Pay-To Provider to add a ZIP Code for the address.";

        /// <summary>
        /// The group number and group plan name texts here are for the claim's own plan. The
        /// ...PrimaryIns and ...SecondaryIns variants further down cover the patient's other
        /// insurance.
        /// </summary>
        public const string InsurancePlanGroupNum = "The Insurance Plan Group # is missing. Update the Insurance Plan Information to add a Group #.";

        /// <summary>
        /// Offers a second route besides adding a name: checking the 'Do Not Include Group Plan
        /// Name' claim option. Both group-name variants for the other insurance repeat this.
        /// </summary>
        public const string InsurancePlanGroupName = "The Insurance Plan Group Plan Name is missing. Update the Insurance Plan Information to add a Group Plan Name and/or verify the Insurance Plan Information 'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.";

        /// <summary>
        /// Covers the claim's own insurance; SubscriberIDPrimaryIns and SubscriberIDSecondaryIns
        /// cover the other coverage and use a different capitalisation of ID in their names.
        /// </summary>
        public const string SubscriberIdNum = "The Subscriber ID is missing.  Enter the Subscriber's ID number for this Claim and for the Patient's Insurance Information for future claims.";

        /// <summary>
        /// Does not say which part of the name is missing; the Primary and Secondary variants
        /// further down are just as general.
        /// </summary>
        public const string SubscriberName = "Part of the Subscriber's Name is missing. Update the Patient Information for the Subscriber.";

        public const string SubscriberStreet = "The Subscriber's Street Address is missing. Update the Patient Information for the Subscriber to add a Street Address.";

        public const string SubscriberCity = "The Subscriber's City is missing from the address. Update the Patient Information for the Subscriber to add a City for the address.";

        public const string SubscriberState = "The Subscriber's State is missing from the address. Update the Patient Information for the Subscriber to add a State for the address.";

        public const string SubscriberZipCode = "The Subscriber's ZIP Code is missing from the address. Update the Patient Information for the Subscriber to add a ZIP Code for the address.";

        /// <summary>
        /// Birth date texts exist for the subscriber, for the patient and, as variants, for the
        /// subscriber of the other insurance.
        /// </summary>
        public const string SubscriberBirthDate = "The Subscriber's Birth Date is missing.  Update the Patient Information for the Subscriber to add the Subscriber's Birth Date.";

        /// <summary>
        /// Same text as PayerIdIs; PayerIdPrimIns and PayerIdSecIns cover the plan of the other
        /// insurance.
        /// </summary>
        public const string InsurancePlanPayerId = "A Payer ID must be included for the insurance plan. Update the Insurance Plan Information to include a Payer ID.";

        public const string InsurancePlanStreet = "The Insurance Plan's Street Address is missing. Update Insurance Plan Information to add a Street Address.";

        public const string InsurancePlanCity = "The Insurance Plan's City is missing from the address. Update the Insurance Plan Information to add a City for the address.";

        public const string InsurancePlanState = "The Insurance Plan's State is missing from the address. Update the Insurance Plan Information to add a State for the address.";

        public const string InsurancePlanZipCode = "The Insurance Plan's ZIP Code is missing from the address. Update the Insurance Plan Information to add a ZIP Code for the address.";

        /// <summary>
        /// This is the only relationship text, and it gives no remedy sentence.
        /// </summary>
        public const string PatientRelationship = "The Patient Relationship Code Is Not Valid";

        public const string PatientStreet = "The Patient's Street Address is missing. Update the Patient Information to add a Street Address.";

        public const string PatientCity = "The Patient's City is missing from the address. Update the Patient Information to add a City for the address.";

        public const string PatientState = "The Patient's State is missing from the address. Update the Patient Information to add a State for the address.";

        public const string PatientZipCode = "The Patient's ZIP Code is missing from the address. Update the Patient Information to add a ZIP Code for the address.";

        public const string PatientBirthDate = "The Patient's Birth Date is missing. Update the Patient Information to add the Patient's Birth Date.";

        /// <summary>
        /// There are three zero-amount texts: this one for the whole claim, OneProcedureHasZeroAmt
        /// for any single procedure and TotalPrimaryPaymentIsZero for the primary payment. None of
        /// them names a screen to fix it.
        /// </summary>
        public const string ClaimAmtIsZero = "The Total Amount for this claim is 0.00.";

        /// <summary>
        /// PlaceOfService concerns the claim-level code. ProcedurePlaceOfService concerns codes on
        /// individual procedures and also asks that valid codes be set up.
        /// </summary>
        public const string PlaceOfService = "This claim has a Place of Service code that is not recognized as a valid Place of Service.  Make sure that a valid Place of Service is entered for the claim.";

        public const string ProcedurePlaceOfService = "At lease one procedure for this claim has a Place of Service code that is not recognized as a valid Place of Service code for Medical Billing.  Make sure that valid Place of Service codes are setup, and update the Procedure information to select a valid Place of Service code.";

        /// <summary>
        /// The referring-provider texts send the user to Insurance Claim Information or to the
        /// selected Referral, not to Provider Information.
        /// </summary>
        public const string ReferringProviderFirstName =
            "The First Name is missing for the Referring Provider. Update the Referred By for the Insurance Claim Information or update the Referral Information for the Referral that is selected from Insurance Claim Information.";

        public const string ReferringProviderLastName =
            "Last Name is missing for the Referring Provider. Update the Referred By for the Insurance Claim Information or update the Referral Information for the Referral that is selected from Insurance Claim Information.";

        public const string ReferringProviderIDNumber = "The Referring Provider's ID Number is missing. Update the Referring Physician ID Number from the Insurance Claim Information.";

        public const string ReferringProviderSpecialtyCode =
            "The Referring Provider's Specialty Code is not valid.  A valid Specialty must be selected for the Referring Provider.  Verify that a Specialty is selected for the Referring Provider from Referral Information, and verify that the Specialty Codes are valid for the Referral Specialties from Practice Definitions.";

        /// <summary>
        /// These rendering-provider texts cover the claim's rendering provider. The ...OnOneProc
        /// texts further down cover rendering providers set on individual procedures.
        /// </summary>
        public const string RenderingProviderLastName =
            "Last Name is missing for the Rendering Provider. Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Rendering Provider.";

        public const string RenderingProviderFirstName =
            "First Name is missing for the Rendering Provider. Update the Default Insurance Claim Provider Information from Practice Defaults and/or Provider Information for the Rendering Provider.  If the Rendering Provider is a 'Non-Person' a First Name will not be required.";

        public const string RenderingProviderNPI = "The Rendering Provider must have an NPI #.  Update the Provider Information for the Rendering Provider.";

        public const string RenderingProviderSpecialtyCode =
            "The Rendering Provider's Specialty Code is not valid.  A valid Specialty must be selected for the Rendering Provider from Provider Information.  Verify that the Specialty Codes are valid for the Provider Specialties from Practice Definitions";

        public const string RenderingProviderIDNumber = "The Rendering Provider must have at least one more Identification Number. Update the Provider Information for the Rendering Provider.";

        public const string RenderingProviderStreet = "The Rendering Provider's Street Address is missing. Update the Patient Information for the Rendering Provider to add a Street Address.";

        public const string RenderingProviderCity = "The Rendering Provider's City is missing from the address. Update the Patient Information for the Rendering Provider to add a City for the address.";

        public const string RenderingProviderState = "The Rendering Provider's State is missing from the address. Update the Patient Information for the Rendering Provider to add a State for the address.";

        public const string RenderingProviderZipCode = "The Rendering Provider's ZIP Code is missing from the address. Update the Patient Information for the Rendering Provider to add a ZIP Code for the address.";
        
        /// <summary>
        /// The other-insurance variants split by direction, as their sentences state: ...PrimaryIns
        /// applies to a Secondary claim and ...SecondaryIns to a Primary claim. The same split
        /// holds for the subscriber name, ID, birth date, address and payer ID variants.
        /// </summary>
        public const string InsPlanGroupNumPrimaryIns = "The Insurance Plan Group # is missing for the patient's Primary insurance for this Secondary Claim. Update the Insurance Plan Information for the patient's Primary insurance to add a Group #.";

        public const string InsPlanGroupNumSecondaryIns = "The Insurance Plan Group # is missing for the patient's Secondary insurance for this Primary Claim. Update the Insurance Plan Information for the patient's Secondary insurance to add a Group #.";
        
        public const string InsPlanGroupNamePrimaryIns = "The Insurance Plan Group Plan Name is missing for the patient's Primary insurance for this Secondary Claim. Update the Insurance Plan Information for the patient's Primary insurance to add a Group Plan Name and/or verify the Insurance Plan Information 'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.";

        public const string InsPlanGroupNameSecondaryIns = "The Insurance Plan Group Plan Name is missing for the patient's Secondary insurance for this Primary Claim. Update the Insurance Plan Information for the patient's Secondary insurance to add a Group Plan Name and/or verify the Insurance Plan Information 'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.";

        public const string TotalPrimaryPaymentIsZero = "The Total Primary Payment Amount is 0.00.";

        /// <summary>
        /// The birth-date variants use the suffix PrimIns on one name and SecondaryIns on the
        /// other.
        /// </summary>
        public const string SubscriberBirthDatePrimIns = "The Subscriber's Birth Date is missing for the patient's Primary insurance for this Secondary Claim. Update the Patient Information to add a Birth Date for the Subscriber of the patient's Primary Insurance.";

        public const string SubscriberBirthDateSecondaryIns = "The Subscriber's Birth Date is missing for the patient's Secondary insurance for this Primary Claim. Update the Patient Information to add a Birth Date for the Subscriber of the patient's Secondary Insurance.";
        
        /// <summary>
        /// Unlike the others, this is a fragment ending in a space, so text such as a procedure
        /// identifier can be appended directly after it.
        /// </summary>
        public const string InvalidNumberofAttachments = "Attachments needed for procedure ";
        
        public const string SubscriberNamePrimaryIns = "Part of the Subscriber's Name is missing for the patient's Primary insurance for this Secondary Claim. Update the Patient Information for the Subscriber of the patient's Primary Insurance.";

        public const string SubscriberNameSecondaryIns = "Part of the Subscriber's Name is missing for the patient's Secondary insurance for this Primary Claim. Update the Patient Information for the Subscriber of the patient's Secondary Insurance.";

        public const string SubscriberIDPrimaryIns = "The Subscriber ID is missing for the patient's Primary insurance for this Secondary Claim.  Enter the Subscriber's ID number for the Primary Claim and for the Patient's Insurance Information for future claims.";

        public const string SubscriberIDSecondaryIns = "The Subscriber ID is missing for the patient's Secondary insurance for this Primary Claim.  Enter the Subscriber's ID number for the Secondary Claim and/or for the Patient's Insurance Information for future claims.";

        /// <summary>
        /// The address variants for the other insurance's subscriber put PrimIns or SecIns in the
        /// middle of the name rather than at the end.
        /// </summary>
        public const string SubscriberPrimInsStreet = "The Subscriber's Street Address is missing for the patient's Primary insurance for this Secondary claim. Update the Patient Information to add a Street Address for the Subscriber of the patient's Primary Insurance.";

        public const string SubscriberSecInsStreet = "The Subscriber's Street Address is missing for the patient's Secondary insurance for this Primary claim. Update the Patient Information to add a Street Address for the Subscriber of the patient's Secondary Insurance.";

        public const string SubscriberPrimInsCity = "The Subscriber's City is missing from the address for the patient's Primary insurance for this Secondary claim. Update the Patient Information to add a City to the address for the Subscriber of the patient's Primary Insurance.";

        public const string SubscriberSecInsCity = "The Subscriber's City is missing from the address for the patient's Secondary insurance for this Primary claim. Update the Patient Information to add a City to the address for the Subscriber of the patient's Secondary Insurance.";

        public const string SubscriberPrimInsState = "The Subscriber's State is missing from the address for the patient's Primary insurance for this Secondary claim. Update the Patient Information to add a State to the address for the Subscriber of the patient's Primary insurance.";

        public const string SubscriberSecInsState = "The Subscriber's State is missing from the address for the patient's Secondary insurance for this Primary claim.  Update the Patient Information to add a State to the address for the Subscriber of the patient's Secondary insurance.";

        public const string SubscriberPrimInsZipCode = "The Subscriber's ZIP Code is missing from the address for the patient's Primary insurance for this Secondary claim. Update the Patient Information to add a ZIP Code to the address for the Subscriber of the patient's Primary insurance.";

        public const string SubscriberSecInsZipCode = "The Subscriber's ZIP Code is missing from the address for the patient's Secondary insurance for this Primary claim. Update the Patient Information to add a ZIP Code to the address for the Subscriber of the patient's Secondary insurance.";

        public const string PayerIdPrimIns = "A Payer ID must be included for the insurance plan of the patient's Primary insurance for this Secondary claim. Update the Insurance Plan Information for the patient's Primary insurance to include a Payer ID.";

        public const string PayerIdSecIns = "A Payer ID must be included for the insurance plan of the patient's Secondary insurance for this Primary claim. Update the Insurance Plan Information for the patient's Secondary insurance to include a Payer ID.";

        public const string OneProcedureHasZeroAmt = "This claim has at least one procedure with a 0.00 amount.";

        /// <summary>
        /// Type of Service has only this procedure-level text; there is no claim-level counterpart
        /// as there is for Place of Service.
        /// </summary>
        public const string OneProcInvalidTypeOfService = "At lease one procedure for this claim has an invalid Type of Service code for Medical Billing.  Make sure that valid Type of Service codes are setup, and update the Procedure information to select a valid Type of Service code.";

        /// <summary>
        /// RenderingProvLastNameOnOneProc and RenderingProviderLastNameOnOneProc carry the same
        /// text under two names.
        /// </summary>
        public const string RenderingProvLastNameOnOneProc =
            "Last Name is missing for the Rendering Provider of at least one procedure. Verify and update the Provider Information for the Rendering Provider for each procedure.";

        public const string RenderingProviderFirstNameOnOneProc =
            "First Name is missing for the Rendering Provider of at least one procedure. Verify and update the Provider Information for the Rendering Provider for each procedure.";

        public const string RenderingProviderLastNameOnOneProc =
            "Last Name is missing for the Rendering Provider of at least one procedure. Verify and update the Provider Information for the Rendering Provider for each procedure.";

        public const string RenderingProviderNPIOnOneProc =
            "The Rendering Provider for at least one procedure does not have an NPI #.  Verify and update the Provider Information for the Rendering Provider for each procedure to have an NPI #.";

        public const string RenderingProviderSpecialtyOnOneProc =
            "The Rendering Provider for at least one procedure does not have a valid Specialty Code.  A valid Specialty must be selected for the Rendering Provider from Provider Information for each procedure.  Verify that the Specialty Codes are valid for the Provider Specialties from Practice Definitions";

        /// <summary>
        /// Per-procedure counterpart of RenderingProviderIDNumber.
        /// </summary>
        public const string RenderingProviderIDNumOnOneProc =
            "The Rendering Provider for at least one procedure must have at least one more Identification Number. Verify and update the Provider Information for the Rendering Provider for each procedure to have at least one more Identification Number.";

        /// <summary>
        /// These claim-structure texts cover a claim with no procedures, a procedure without a
        /// code, a missing prior placement date and a missing service date. None of them names a
        /// screen to fix it.
        /// </summary>
        public const string NoProcedures = "No Procedures are attached to this claim.";

        public const string ProcCodeMissingOnOneProc = "A Procedure Code is missing for at least one procedure.";

        public const string PriorPlacementDateMissingOnOneProc = "A Prior Placement Date is missing for at least one procedure.";

        /// <summary>
        /// The name ends in Valid, but the text reports a missing date.
        /// </summary>
        public const string ServiceDateValid = "The Service Date is missing.";

        /// <summary>
        /// Refers to the Source of Payment setting's [None] choice, shown in brackets.
        /// </summary>
        public const string SourceOfPaymentIsSetToNone = "The Source of Payment is set to [None]. Update the Insurance Plan Infomation to designate the Source of Payment.";

        /// <summary>
        /// All three facility texts point to the Facility Information in the Medical Insurance
        /// Claim Information dialog. Missing and Invalid separate an absent NPI from one that is
        /// present but not valid.
        /// </summary>
        public const string MedicalFacilityNpiMissing = "The Medical Facility must have an NPI. Update the Facility Information in the Medical Insurance Claim Information dialog.";

        public const string MedicalFacilityNpiInvalid = "The Medical Facility must have a valid NPI. Update the Facility Information in the Medical Insurance Claim Information dialog.";

        /// <summary>
        /// A single text covers any facility address problem, unlike the per-field address texts
        /// for people and plans.
        /// </summary>
        public const string MedicalFacilityAddress = "The Medical Facility's Address is invalid. Update the Facility Information in the Medical Insurance Claim Information dialog.";
        
        /// <summary>
        /// Warning and Error place this separator on its own line after every message, so its
        /// length alone sets the width of the visible divider.
        /// </summary>
        public const string DashedLine = "----------------------------------------------------------------------------------------------------";
    }
}
