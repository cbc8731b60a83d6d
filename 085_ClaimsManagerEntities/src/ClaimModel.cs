/*
 * Holds the data shown for one claim: patient, subscriber, payer, providers, dates, amounts,
 * procedures, attachments and status notes. Only NPI and TIN raise PropertyChanged, and only when
 * their value actually changes. ToStringByProperties uses reflection to look up the named
 * properties and formats each one into a tab-separated row. It uses StatusDescriptionFromInt to
 * turn the numeric ClaimStatus into text. ClaimAge is worked out from SubmittedDate on its first
 * read and then cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Rallato.Common.Helpers;
using Rallato.Common;
using Rallato.Common.Claims;
using System.Linq;
using ClaimsApi.Dto.ClaimStatus;

namespace ClaimsManager.Entities
{
    public class ClaimModel : INotifyPropertyChanged
    {
        #region private fields
        private int _claimId;
        private string _patientName;
        private string npi;
        #endregion

        #region constructors
        /// <summary>
        /// Every new model starts with status 15; StatusDescriptionFromInt turns this int into
        /// display text.
        /// </summary>
        public int ClaimStatus { get; set; } = 15;
        /// <summary>
        /// Creates all four collections up front so callers can add items without null checks.
        /// </summary>
        public ClaimModel()
        {
            Procedures = new List<ProcedureModel>();
            AttachmentsTypes = new List<ClaimAttachmentModel>();
            AttachmentsStatuses = 
                new List<ClaimsApi.Dto.ClaimStatus.AttachmentStatusInfoDto>();
            StatusNotes = new List<StatusNoteModel>();
        }
        #endregion

        #region public properties
        public DateTime ClaimDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public int ClaimId
        {
            get { return _claimId; }
            // The comparison only guards the assignment; unlike NPI and TIN, no change
            // notification is raised here.
            set
            {
                if (_claimId != value)
                {
                    _claimId = value;
                }
            }
        }

        public int PatId { get; set; }

        public string PatientName
        {
            get
            {
                return _patientName;
            }
            set
            {
                if (_patientName != value)
                {
                    _patientName = value;
                }
            }
        }
        public string CarrierName { get; set; }
        public string Subscriber { get; set; }
        public string SubscriberId { get; set; }
        public DateTime SubscriberDOB { get; set; }
        public int InsuranceId { get; set; }
        public string PayorId { get; set; }
        public string PayorPhone { get; set; }
        public bool EOBReceived { get; set; }
        public string BillingProviderID { get; set; }
        public string BillingProviderIdAndName { get; set; }
        public string RenderingProviderID { get; set; }
        public string RenderingProviderIdAndName { get; set; }
        public string PayToProviderID { get; set; }
        public string PayToProviderIdAndName { get; set; }

        public string NPI
        {
            get
            {
                return npi;
            }
            set
            {
                // The static string.Equals treats two nulls as equal, so setting null over null
                // raises no event.
                if (!string.Equals(value, npi))
                {
                    npi = value;
                    NotifyPropertyChanged("NPI");
                }
            }
        }

        public DateTime SubmittedDate { get; set; }

        public DateTime ResentDate { get; set; }

        private string claimAge;
        /// <summary>
        /// Computed once on first read and cached, so a later change to SubmittedDate does not
        /// change it, and a cached "N/A" stays too.
        /// </summary>
        public string ClaimAge
        {
            get
            {
                var result = claimAge;
                if (result == null)
                {
                    // An unset SubmittedDate gives "N/A". Otherwise the result is the whole days
                    // between today's midnight and the submission, as text: a submission three
                    // days back at 12:00 gives "2.5".
                    claimAge = (((default(DateTime)).Equals(SubmittedDate)) ? "N/A" : (DateTime.Today - SubmittedDate).TotalDays.ToString());
                    result = claimAge;
                }
                return result;
            }

        }

        public string ClaimControlNumber { get; set; }
        public string PayerReferenceNumber { get; set; }
        public DateTime ProcedureDate { get; set; }
        public bool Attachment { get; set; }
        public int AttachmentStatus { get; set; }
        public bool PartiallyPaid { get; set; }
        public bool IsPreAuth { get; set; }

        private string tin;
        public string TIN
        {
            get
            {
                return tin;
            }
            set
            {
                if (!string.Equals(value, tin))
                {
                    tin = value;
                    NotifyPropertyChanged("TIN");
                }
            }
        }
        public bool HasAttachments { get; set; }

        public string AttachmentTitle
        {
            get
            {
                // Depends only on the HasAttachments flag, not on the attachment lists.
                return HasAttachments ? "Attachments:" : "Attachments - None";
            }
        }

        public decimal BilledAmount { get; set; }

        public DateTime PatientDOB { get; set; }

        public int EmployerId { get; set; }

        public List<ProcedureModel> Procedures { get; set; }

        public List<ClaimAttachmentModel> AttachmentsTypes { get; set; }

        public List<AttachmentStatusInfoDto> AttachmentsStatuses { get; set; }

        public List<StatusNoteModel> StatusNotes { get; set; }

        public EClaimInsType InsuranceType { get; set; }

        public int PrimaryInsuranceClaimId { get; set; }
        #endregion

        #region public methods
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Builds one tab-separated row from the given property names, in the order given; a
        /// repeated name repeats its column.
        /// </summary>
        public string ToStringByProperties(List<string> propertiesToGet)
        {
            var type = GetType();
            var properties = type.GetProperties();
            var propList = new List<System.Reflection.PropertyInfo>();
            foreach (var s in propertiesToGet)
            {
                // First throws InvalidOperationException if any name does not match a public
                // property of the runtime type.
                propList.Add(
                   properties.First(
                   m => m.Name == s));
            }
            var result = string.Empty;
            foreach (var property in propList)
            {
                var value = property.GetValue(this);
                if (value != null)
                {
                    if (property.Name == "ClaimDate" || property.Name == "ProcedureDate" ||
                        property.Name == "ResentDate" || property.Name == "SubmittedDate" ||
                        property.Name == "UpdatedDate")
                    {
                        // Dates before 1970, including an unset DateTime, print "N/A". Other dates
                        // print as a culture-dependent short date.
                        if (((DateTime)value).Year < 1970)
                        {
                            result += "N/A";
                        }
                        else
                        {
                            result += ((DateTime)value).ToString("d");
                        }

                    }
                    else if (property.Name == "PatientDOB" ||
                        property.Name == "SubscriberDOB")
                    {
                        // Birth dates skip the 1970 check, so an unset date prints as its
                        // short-date text.
                        result += ((DateTime)value).ToString("d");
                    }
                    else if (property.Name == "HasAttachments" || property.Name == "EOBReceived"
                        || property.Name == "PartiallyPaid")
                    {
                        result += (bool)value ? "Yes" : "No";
                    }
                    else if (property.Name == "ClaimStatus")
                    {
                        // Status numbers outside the known range become an empty field.
                        result += StatusDescriptionFromInt((int)value);
                    }
                    else if (property.Name == "BilledAmount")
                    {
                        // For example, 125.5 prints as "125.50".
                        result += ((decimal)value).ToString("0.00");
                    }
                    else
                    {
                        result += (value == null) ? null : value.ToString();
                    }
                }
                // A tab follows every field, including null ones and the last one, so columns line
                // up. For example, BilledAmount 125.5 followed by EOBReceived true gives
                // "125.50\tYes\t".
                result += "\t";
            }
            return result;
        }
        // to convert status number to status description
        public string StatusDescriptionFromInt(int statusValue)
        {
            var result = string.Empty;
            // Convert.ToInt16 throws OverflowException for values outside the Int16 range.
            var status = (EClaimSentStatus)Convert.ToInt16(statusValue);
            // Only statuses from eSent up to ClaimExt.MostAdvancedClaimStatus, inclusive, get a
            // description; any other value returns an empty string.
            if (status <= (EClaimSentStatus)ClaimExt.MostAdvancedClaimStatus &&
                status >= EClaimSentStatus.eSent)
            {
                result = status.StringValue();
            }
            return result;
        }
        #endregion
    }
}
