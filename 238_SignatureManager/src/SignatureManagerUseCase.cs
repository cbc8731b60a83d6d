/*
 * Drives the signature manager. Execute shows the screen through the presenter only while a
 * database feature flag is on. GetListData turns the data service's clinical-note rows into
 * display rows plus sorted provider filter lists. Private helpers derive each row's status, icon,
 * checkbox state and patient and provider display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using FeatureFlipper.Controllers;
using Brivino.Logging;
using SignatureManager.Entities;

namespace SignatureManager
{
    public class SignatureManagerUseCase : ISignatureManagerUseCase
    {
        private readonly ISignatureManagerPresenter _presenter;
        private readonly ISignatureManagerListDataService _signatureManagerListDataService;
        /// <summary>
        /// Not set by the constructor, so it stays null and the data service opens its own
        /// connection.
        /// </summary>
        private readonly IConnection _connection;
        private readonly ILog _log = Logging.MakeLogger(typeof(SignatureManagerUseCase));

        /// <summary>
        /// Public and mutable; Execute checks whichever key it holds at call time.
        /// </summary>
        public static string SignatureManagerFeatureFlipperKey = "SignatureManager";

        public SignatureManagerUseCase(ISignatureManagerPresenter presenter,
            ISignatureManagerListDataService signatureManagerListDataService)
        {
            _presenter = presenter;
            _signatureManagerListDataService = signatureManagerListDataService;
        }

        public void Execute(DateTime startUpDate)
        {
            // With the flag off, the presenter is never called and nothing is shown; the outcome
            // is only logged.
            if (!IsFeatureFlipperEnabled())
            {
                return;
            }

            _presenter.Present(startUpDate);
        }

        private bool IsFeatureFlipperEnabled()
        {
            if (FeatureFlipperController.Make().IsDatabaseFeatureEnabled(SignatureManagerFeatureFlipperKey))
            {
                _log.Info("Signature Manager will be shown. Signature Manager Feature Flipper is enabled.");
                return true;
            }

            _log.Info("Signature Manager will not be shown. Signature Manager Feature Flipper not enabled.");
            return false;
        }

        public SignatureManagerModel GetListData(DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                // Any exception from the query or the mapping is caught below and yields an empty
                // model rather than a partial list.
                var clinicalNoteInfoData = _signatureManagerListDataService.GetClinicalNoteListData(dateFrom, dateTo, _connection);
                var signatureManagerListDataList = new List<SignatureManagerListData>();
                foreach (var clinicalNoteInfo in clinicalNoteInfoData)
                {
                    var signatureManagerListData = new SignatureManagerListData
                    {
                        AppointmentDate = clinicalNoteInfo.AppointmentDate,
                        NoteEntryDate = clinicalNoteInfo.ClinicalNoteEntryDateTime,
                        PatientId = clinicalNoteInfo.PatientId,
                        ClinicalNoteId = clinicalNoteInfo.ClinicalNoteId,
                        PatientName = GetPatientName(clinicalNoteInfo),
                        PatientIsInactive = clinicalNoteInfo.PatientIsInactive,
                        ProvId = clinicalNoteInfo.ProviderId,
                        ProviderName = GetProviderText(clinicalNoteInfo),
                        ProviderIsInactive = clinicalNoteInfo.ProviderIsInactive,
                        Status = GetStatus(clinicalNoteInfo),
                        IconStatus = GetIconStatus(clinicalNoteInfo),
                        NoteText = clinicalNoteInfo.NoteText,
                        IsSelected = false,
                        CheckboxIsEnabled = GetCheckboxEnabledState(clinicalNoteInfo)
                    };
                    signatureManagerListDataList.Add(signatureManagerListData);
                }

                // Rows keep the query's order. Each filter list holds distinct provider texts in
                // default string order, and a text appears in both lists if its rows differ in the
                // inactive flag.
                var signatureManagerModel = new SignatureManagerModel
                {
                    ListData = signatureManagerListDataList,
                    ProviderFilters = signatureManagerListDataList
                        .Where((d) => !d.ProviderIsInactive)
                        .Select((d) => d.ProviderName)
                        .Distinct()
                        .OrderBy((p) => p)
                        .ToList(),
                    InactiveProviderFilters = signatureManagerListDataList
                        .Where((d) => d.ProviderIsInactive)
                        .Select((d) => d.ProviderName)
                        .Distinct()
                        .OrderBy((p) => p)
                        .ToList()
                };

                return signatureManagerModel;
            }
            catch (Exception ex)
            {
                _log.Error("Error Getting List of Clinical notes", ex);
                Console.WriteLine(ex);
            }

            return new SignatureManagerModel();
        }
        
        private bool GetCheckboxEnabledState(ClinicalNoteInfo clinicalNoteInfo)
        {
            // Only unsigned notes can be ticked; missing and signed ones cannot.
            return GetStatus(clinicalNoteInfo) == ClinicalNoteStatus.Unsigned;
        }

        private ClinicalNoteStatus GetStatus(ClinicalNoteInfo clinicalNoteInfo)
        {
            // Order matters: a note with an id but empty text counts as Missing even when signed,
            // because this test comes before the signature check. A null NoteText throws here,
            // which GetListData turns into an empty model.
            if (clinicalNoteInfo.ClinicalNoteId == 0 || clinicalNoteInfo.NoteText.Length == 0)
                return ClinicalNoteStatus.Missing;
            if (clinicalNoteInfo.SignatureId != 0)
                return ClinicalNoteStatus.Signed;
            return ClinicalNoteStatus.Unsigned;
        }

        private ClinicalNoteIconStatus GetIconStatus(ClinicalNoteInfo clinicalNoteInfo)
        {
            // Looks only at the id, so an existing note with empty text shows the edit icon while
            // its status is Missing.
            if (clinicalNoteInfo.ClinicalNoteId == 0)
                return ClinicalNoteIconStatus.AddIcon;
            return ClinicalNoteIconStatus.EditIcon;
        }

        private static string GetPatientName(ClinicalNoteInfo clinicalNoteInfo)
        {
            // Blank parts are dropped together with their space or parentheses: Last, First, MI
            // "M" and preferred "Pref" give "Last, First M (Pref)"; with neither, the result is
            // "Last, First".
            var patientMiddleInitial = string.IsNullOrWhiteSpace(clinicalNoteInfo.PatientMI) ? string.Empty : $" {clinicalNoteInfo.PatientMI}";
            var patientPreferredName = string.IsNullOrWhiteSpace(clinicalNoteInfo.PatientPreferredName) ? string.Empty : $" ({clinicalNoteInfo.PatientPreferredName})";
            return $"{clinicalNoteInfo.PatientLastName}, {clinicalNoteInfo.PatientFirstName}{patientMiddleInitial}{patientPreferredName}";
        }

        private static string GetProviderText(ClinicalNoteInfo clinicalNoteInfo)
        {
            var providerId = string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderId) ? string.Empty : $"{clinicalNoteInfo.ProviderId ?? ""}";
            var providerName = GetProviderFormattedName(clinicalNoteInfo);
            var providerMiddleInitial = string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderMI) ? string.Empty : $" {clinicalNoteInfo.ProviderMI}";
            var providerNameWithMi = $"{providerName}{providerMiddleInitial}";

            // Example: id "P1" with last "Lee", first "Ann" and MI "K" gives "P1 - Lee, Ann K";
            // with no names and no MI it gives just "P1"; with a blank id it gives just "Lee, Ann
            // K".
            if (string.IsNullOrEmpty(providerNameWithMi)) return providerId;
            return string.IsNullOrWhiteSpace(providerId) ? providerNameWithMi : $"{providerId} - {providerNameWithMi}";
        }

        private static string GetProviderFormattedName(ClinicalNoteInfo clinicalNoteInfo)
        {
            // Both names give "Last, First"; exactly one gives that name alone; none gives an
            // empty string.
            if (WeHaveProviderFirst_AND_LastName(clinicalNoteInfo)) return $"{clinicalNoteInfo.ProviderLastName}, {clinicalNoteInfo.ProviderFirstName}";

            if (WeHaveProviderFirst_OR_LastName(clinicalNoteInfo)) return !string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderLastName) ? $"{clinicalNoteInfo.ProviderLastName}" : $"{clinicalNoteInfo.ProviderFirstName}";

            return string.Empty;
        }

        private static bool WeHaveProviderFirst_OR_LastName(ClinicalNoteInfo clinicalNoteInfo)
        {
            return !string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderLastName) || !string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderFirstName);
        }

        private static bool WeHaveProviderFirst_AND_LastName(ClinicalNoteInfo clinicalNoteInfo)
        {
            return !string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderFirstName) && !string.IsNullOrWhiteSpace(clinicalNoteInfo.ProviderLastName);
        }
    }
}
