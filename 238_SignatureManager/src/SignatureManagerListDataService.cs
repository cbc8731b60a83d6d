/*
 * Builds and runs the SQL that lists clinical notes in a date range, returning one
 * ClinicalNoteInfo per row. By default it joins the primary-provider query with the
 * additional-provider query. A stored option, honoured only while the named feature flag is off,
 * narrows the result to primary providers.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using FeatureFlipper.Controllers;
using FeatuerFlipperHelper;
using SignatureManager.Entities;

namespace SignatureManager
{
    public class SignatureManagerListDataService : ISignatureManagerListDataService
    {
        private const string ShowPrimaryAppointmentProvidersOptionKey = "MissingNotesShowPrimaryAppointmentProvidersOnly";
        private const string SignatureManagerOptionSection = "SignatureManager";
        private const string FeatureFlipperName = "DoNotShowPrimaryAppointmentProvidersOption";

        public List<ClinicalNoteInfo> GetClinicalNoteListData(DateTime startDateTime, DateTime endDateTime, IConnection connection = null)
        {
            var selectClinicalNoteInfoQuery = ClinicalNoteInfo.SelectClinicalNoteInfoQuery();
            var selectClinicalNoteInfoForAdditionalProviderQuery = ClinicalNoteInfo.SelectClinicalNoteInfoForAdditionalProviderQuery();
            var selectClinicalNoteInfoQueryString = $"{selectClinicalNoteInfoQuery}\n{selectClinicalNoteInfoForAdditionalProviderQuery}";
            // Dropping the second query is not enough on its own: the first query's text is also
            // stripped of "OR a.addlprov = c.provid", so that condition no longer applies.
            if (!FeatureFlipperHelper.IsFeatureEnabled(FeatureFlipperName) &&
                OptionsRecord.GetOptionsValue(SignatureManagerOptionSection, ShowPrimaryAppointmentProvidersOptionKey, false))

            {
                selectClinicalNoteInfoQueryString = selectClinicalNoteInfoQuery;
                selectClinicalNoteInfoQueryString = selectClinicalNoteInfoQueryString.Replace("OR a.addlprov = c.provid",
                    string.Empty);
            }
            selectClinicalNoteInfoQueryString = selectClinicalNoteInfoQueryString.Replace("#DATEFROM#", startDateTime.ToString("yyyy-MM-dd"));
            // The end bound gets the end day's last second, so any time on that day, such as
            // 10:00, becomes 23:59:59 and the whole day is included; the start keeps only its
            // date.
            selectClinicalNoteInfoQueryString = selectClinicalNoteInfoQueryString.Replace("#DATETO#", new DateTime(endDateTime.Year, endDateTime.Month, endDateTime.Day, 23, 59, 59).ToString("yyyy-MM-dd HH:mm:ss"));

            // When no connection is passed, a new one is created from Manager.
            connection = connection ?? new Manager().CreateConnection();
            return connection.ExecuteSQLQuerySelect<ClinicalNoteInfo>(selectClinicalNoteInfoQueryString);
        }
    }
}
