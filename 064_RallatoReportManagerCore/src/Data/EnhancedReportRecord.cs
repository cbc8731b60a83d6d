/*
 * Maps one row of the enhancedreport table to an object, and each column property stores its value
 * through the inherited SetValue helper. A new record is built from ReportData metadata with all
 * three dates set to one timestamp and its status set to Created. StatusText turns the status into
 * a display label. Equality and hashing use only the Id, so a record equals any other instance
 * carrying the same Id whatever its other fields hold.
 */
using Rallato.Common.Reports;
using Rallato.Persist;
using System;

namespace Rallato.ReportManager.Core.Data
{    
    [TableMapping("enhancedreport")]
    class EnhancedReportRecord : PersistData, IEnhancedReport, IEquatable<EnhancedReportRecord>
    {
        private int _id;
        private DateTime _createdDate;
        private DateTime _generateDate;        
        private EEnhancedReportStatus _status;
        private DateTime _statusDate;
        private string _description;
        private string _sourceGUID;
        private ERegisteredReportDataType _reportDataType;
        private byte[] _reportSettings;
        
        #region Constructors
        /// <summary>
        /// Leaves every field at its default: Id is 0, the dates are DateTime.MinValue, and the
        /// strings and settings are null.
        /// </summary>
        public EnhancedReportRecord() { }

        /// <summary>
        /// The created, generate and status dates all get the same date, and the GUID becomes
        /// SourceGUID. ReportDataType is not assigned here, so it keeps its enum default until it
        /// is set.
        /// </summary>
        public EnhancedReportRecord(ReportData metadata, DateTime date, string GUID)
        {
            Description = metadata.Description;            
            SourceGUID = GUID;            
            Status = EEnhancedReportStatus.Created;
            GenerateDate = date;
            CreatedDate = date;
            StatusDate = date;
            ReportSettings = metadata.Settings;
        }
        #endregion

        #region Properties
        [ColumnMapping("reportid")]
        [AutoNumber]
        public int Id
        {
            get { return _id; }
            set { SetValue(ref _id, value); }
        }

        [ColumnMapping("createdate")]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { SetValue(ref _createdDate, value); }
        }

        [ColumnMapping("generatedate")]
        public DateTime GenerateDate
        {
            get { return _generateDate; }
            set { SetValue(ref _generateDate, value); }
        }

        [ColumnMapping("status")]
        public EEnhancedReportStatus Status
        {
            get { return _status; }
            set { SetValue(ref _status, value); }
        }

        [ColumnMapping("statusdate")]
        public DateTime StatusDate
        {
            get { return _statusDate; }
            set { SetValue(ref _statusDate, value); }
        }

        [ColumnMapping("description")]
        public string Description
        {
            get { return _description; }
            set { SetValue(ref _description, value); }
        }

        [ColumnMapping("sourceguid")]
        public string SourceGUID
        {
            get { return _sourceGUID; }
            set { SetValue(ref _sourceGUID, value); }
        }

        [ColumnMapping("reportdatatype")]
        public ERegisteredReportDataType ReportDataType
        {
            get { return _reportDataType; }
            set  { SetValue(ref _reportDataType, value); }
        }

        [ColumnMapping("reportsettings")]
        public byte[] ReportSettings
        {
            get { return _reportSettings; }
            set { SetValue(ref _reportSettings, value); }
        }

        /// <summary>
        /// This property has no column mapping and is computed from Status on each read. Generated
        /// shows as Ready and Created shows as Batched. Any value outside the six listed, such as
        /// an integer cast to the enum, gives Invalid Status.
        /// </summary>
        public string StatusText
        {
            get
            {
                switch (Status)
                {
                    case EEnhancedReportStatus.Archived:
                        return "Archived";
                    case EEnhancedReportStatus.Deleted:
                        return "Deleted";
                    case EEnhancedReportStatus.Generated:
                        return "Ready";
                    case EEnhancedReportStatus.Generating:
                        return "Generating";
                    case EEnhancedReportStatus.Created:
                        return "Batched";
                    case EEnhancedReportStatus.GenerationError:
                        return "Error State";
                    default:
                        return "Invalid Status";
                }                
            }
        }
        #endregion

        #region Equality Members
        /// <summary>
        /// Null is never equal. Otherwise only _id is compared, so two records that both still have
        /// Id 0 count as equal even when their descriptions differ.
        /// </summary>
        public bool Equals(EnhancedReportRecord other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return _id == other._id;
        }

        /// <summary>
        /// This overload requires the exact same runtime type, so an instance of a derived class
        /// never equals a plain EnhancedReportRecord even with a matching Id. It then defers to the
        /// typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((EnhancedReportRecord)obj);
        }

        /// <summary>
        /// Only the id is hashed, as only the id is compared by Equals, so two records that are
        /// equal always give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }
        #endregion
    }    
}
