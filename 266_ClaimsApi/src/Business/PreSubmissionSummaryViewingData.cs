/*
 * Exposes a PreSubmissionSummaryInfoDto through pass-through properties for display binding and
 * declares INotifyPropertyChanged. Each getter and setter reads or writes the wrapped DTO
 * directly, so a value set here is what the DTO holds. The parameterless constructor supplies its
 * own DTO with starting values.
 */
using ClaimsApi.Dto.PreSubmissionSummary;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Business
{
    public class PreSubmissionSummaryViewingData : INotifyPropertyChanged
    {
        private PreSubmissionSummaryInfoDto preSubmissionSummaryInfoDto;

        private void NotifyPropertyChanged([CallerMemberName] String name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(name)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public PreSubmissionSummaryViewingData()
        {
            // Gives every field a non-null starting value, so the getters return empty strings,
            // DateTime.MinValue dates and zeros before any data is set.
            preSubmissionSummaryInfoDto = new PreSubmissionSummaryInfoDto()
            {
                PatientName = string.Empty,
                PatientBirthdate = DateTime.MinValue,
                SubscriberName = string.Empty,
                SubscriberBirthdate = DateTime.MinValue,
                Payor = string.Empty,
                ServiceDate = DateTime.MinValue,
                NumOfProcedures = 0,
                ClaimAmount = 0.0m
            };
        }

        public PreSubmissionSummaryViewingData(PreSubmissionSummaryInfoDto dto)
        {
            preSubmissionSummaryInfoDto = dto;
        }

        /// <summary>
        /// This property and the seven after it read and write the DTO member of the same name with
        /// no validation or conversion.
        /// </summary>
        public string PatientName
        {
            get { return preSubmissionSummaryInfoDto.PatientName; }
            set { preSubmissionSummaryInfoDto.PatientName = value; }
        }
        public DateTime PatientBirthdate
        {
            get { return preSubmissionSummaryInfoDto.PatientBirthdate; }
            set { preSubmissionSummaryInfoDto.PatientBirthdate = value; }
        }
        public string SubscriberName
        {
            get { return preSubmissionSummaryInfoDto.SubscriberName; }
            set { preSubmissionSummaryInfoDto.SubscriberName = value; }
        }
        public DateTime SubscriberBirthdate
        {
            get { return preSubmissionSummaryInfoDto.SubscriberBirthdate; }
            set { preSubmissionSummaryInfoDto.SubscriberBirthdate = value; }
        }
        public string Payor
        {
            get { return preSubmissionSummaryInfoDto.Payor; }
            set { preSubmissionSummaryInfoDto.Payor = value; }
        }
        public DateTime ServiceDate
        {
            get { return preSubmissionSummaryInfoDto.ServiceDate; }
            set { preSubmissionSummaryInfoDto.ServiceDate = value; }
        }
        public int NumOfProcedures
        {
            get { return preSubmissionSummaryInfoDto.NumOfProcedures; }
            set { preSubmissionSummaryInfoDto.NumOfProcedures = value; }
        }
        /// <summary>
        /// The amount is a decimal, so 0.0m here and any arithmetic on it avoid binary
        /// floating-point rounding.
        /// </summary>
        public decimal ClaimAmount
        {
            get { return preSubmissionSummaryInfoDto.ClaimAmount; }
            set { preSubmissionSummaryInfoDto.ClaimAmount = value; }
        }

        /// <summary>
        /// A constant relative path with backslash separators; it does not depend on the summary
        /// data.
        /// </summary>
        public string DisplayedImagePath
        {
            get { return @"Resources\icon_validated.png"; }
        }
    }
}
