using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Data
{
    /// <summary>
    /// Class ActivateProviderRecord.
    /// </summary>
    [TableMapping("rsc")]
    [ConstantColumnParameter("Rsctype", 1)]
    [IgnoreAutoTimestamp]
    public class ActivateProviderRecord : PersistData
    {
        private byte _rscType;
        private string _rscid;
        private bool _inactive;

        /// <summary>
        /// Gets or sets the type of the RSC.
        /// </summary>
        /// <value>The type of the RSC.</value>
        [ColumnMapping("Rsctype")]
        [KeyColumn]
        public byte RscType
        {
            get => _rscType;
            set
            {
                // Assigning an unchanged value is skipped, so the row is not marked dirty. A real
                // change to a key column also sets KeyValueChanged.
                if (_rscType == value)
                    return;
                KeyValueChanged = true;
                Dirty = true;
                _rscType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Rscid.
        /// </summary>
        /// <value>The Rscid.</value>
        [ColumnMapping("Rscid")]
        [KeyColumn]
        public string Rscid
        {
            get => _rscid;
            set
            {
                if (_rscid == value)
                    return;
                KeyValueChanged = true;
                Dirty = true;
                _rscid = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ActivateProviderRecord"/> is inactive.
        /// </summary>
        /// <value><c>true</c> if inactive; otherwise, <c>false</c>.</value>
        [ColumnMapping("Inactive")]
        public bool Inactive
        {
            get => _inactive;
            set
            {
                if (_inactive == value)
                    return;

                Dirty = true;
                _inactive = value;
            }
        }
    }
}
