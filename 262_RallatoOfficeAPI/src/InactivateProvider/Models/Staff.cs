namespace Rallato.Office.API.InactivateProvider.Models
{
    using System;
    using System.Text;

    using Rallato.Common.Helpers;
    using Rallato.Common.Progress;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.Practice;
    using Rallato.Shared.Forms.SearchableComboBoxHelpers;

    /// <summary>
    /// Represents a billing clerk or provider.
    /// </summary>
    public class Staff : PersistentWrapperBase<ProviderRecord>, IComparable<Staff>, IEquatable<Staff>, IStaffComboBoxItemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Staff"/> class.
        /// </summary>
        public Staff()
        {
            this.Record = new ProviderRecord();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Staff"/> class.
        /// </summary>
        /// <param name="record">The record to base this instance on.</param>
        public Staff(ProviderRecord record)
        {
            this.Record = record;
        }

        /// <summary>
        /// Gets the ID of the provider.
        /// </summary>
        public virtual string Id => this.Record.ProviderId;

        /// <summary>
        /// Gets the ProviderType of the provider (primary, secondary, other).
        /// </summary>
        public virtual EProviderType ProviderType => (EProviderType)this.Record.Type;

        /// <summary>
        /// Gets the last name of the provider.
        /// </summary>
        public virtual string LastName => this.Record.Last;

        /// <summary>
        /// Gets the first name of the provider.
        /// </summary>
        public virtual string FirstName => this.Record.First;

        /// <summary>
        /// Gets the middle initial of the provider.
        /// </summary>
        public virtual string Initial => this.Record.Initial;

        /// <summary>
        /// Gets the title (Dr., Mr, Ms, etc).
        /// </summary>
        public virtual string Title => this.Record.Title;

        /// <summary>
        /// Gets the phone number of the provider.
        /// </summary>
        public virtual string Phone => this.Record.Phone;

        /// <summary>
        /// Gets or sets a value indicating whether the provider is inactive.
        /// </summary>
        public virtual bool IsInactive
        {
            get
            {
                return this.Record.Inactive;
            }

            set
            {
                this.Record.Inactive = value;
            }
        }

        /// <summary>
        /// Gets or sets the external ID of the provider.
        /// </summary>
        public virtual string ExternalId
        {
            get
            {
                return this.Record.ExternalId;
            }

            set
            {
                this.Record.ExternalId = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CurrentTotals"/> for the <see cref="Staff"/> member.
        /// </summary>
        [JoinEntityOn(nameof(Id), IsManualJoin = true)]
        public CurrentTotals CurrentTotals { get; set; }

        /// <inheritdoc />
        public static bool operator ==(Staff left, Staff right)
        {
            // If left is null, the result is true only when right is also null. Otherwise Equals
            // decides, and it compares Ids ordinally.
            return left?.Equals(right) ?? (object)right == null;
        }

        /// <inheritdoc />
        public static bool operator !=(Staff left, Staff right)
        {
            return !(left == right);
        }

        /// <inheritdoc />
        public int CompareTo(Staff other)
        {
            // string.CompareOrdinal sorts null before any string. A null other therefore compares
            // as greater unless this Id is also null.
            return string.CompareOrdinal(this.Id, other?.Id);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return obj is Staff staff && this.Equals(staff);
        }

        /// <inheritdoc />
        public virtual bool Equals(Staff other)
        {
            // Equality depends only on Id, to match GetHashCode. Two Staff with the same Id are
            // equal even when their other fields differ.
            return this.CompareTo(other) == 0;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // This throws when Id is null, even though Equals accepts null Ids.
            return this.Id.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString() => this.ToString("ID");

        /// <inheritdoc />
        public virtual string ToString(string format)
        {
            // The format is matched without regard to case. A null or unknown format falls back to
            // the provider ID.
            switch (format?.ToUpper())
            {
                case "LFM":
                    return this.Record.Name_LFM;
                case "FML":
                    return this.Record.Name_FML;
                case "FMLT":
                    return this.Record.Name_FMLT;
                case "IDLFM":
                    return this.Record.Name_IDLFM;
                case "IDLFMT":
                    // The IDLFMT key maps to Name_IDFMLT, not to a field named IDLFMT.
                    return this.Record.Name_IDFMLT;
                case "IDFML":
                    // IDFML is built here rather than read from the record. The result looks like
                    // "ID First I Last", and the initial is left out when it is blank.
                    return this.GetFullName();
                case "STATUS":
                    return this.Record.ProviderType.StringValue();
                default:
                    return this.Record.ProviderId;
            }
        }

        /// <summary>
        /// Gets the full name version of the string, used to display.
        /// </summary>
        /// <returns>A string with the format {ProviderId} {First} {Initial. }{Last}.</returns>
        private string GetFullName()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.Record.ProviderId);
            sb.AppendNext(this.Record.First, " ");
            sb.AppendIf(!string.IsNullOrWhiteSpace(this.Record.Initial), " ");
            sb.AppendIf(!string.IsNullOrWhiteSpace(this.Record.Initial), this.Record.Initial);
            sb.AppendNext(this.Record.Last, " ");
            return sb.ToString();
        }

        string IStaffComboBoxItemInfo.GetProviderDisplayString()
        {
            return this.ToString("IDLFM");
        }

        string IStaffComboBoxItemInfo.GetProviderStatusString()
        {
            return this.ToString("STATUS");
        }
    }
}
