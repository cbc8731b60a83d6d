namespace Rallato.PORep.QuickLabel
{
    using Rallato.Persist;

    /// <summary>
    /// Record sitting on top of the existing QuickLabel class
    /// </summary>
    [TableMapping("QuickLabel")]
    public class QuickLabelRecord : Persistent
    {
        /// <summary>
        /// The table's key
        /// </summary>
        private int _key;

        /// <summary>
        /// Is this the default record for this type of form?
        /// The form should sport an automated means of picking this one
        /// </summary>
        private bool _isDefault;

        /// <summary>
        /// Should this record be shown in the list of options?
        /// </summary>
        private bool _showInList;

        /// <summary>
        /// The Label's name
        /// </summary>
        private string _labelName;

        /// <summary>
        /// The Label's height
        /// </summary>
        private short _previewHeight;

        /// <summary>
        /// The Label's width
        /// </summary>
        private short _previewWidth;

        /// <summary>
        /// Number of copies to print
        /// </summary>
        private short _numberCopies;

        /// <summary>
        /// Label markup
        /// </summary>
        private string _labelText;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public QuickLabelRecord()
        {
        }

        /// <summary>
        /// Copy Constructor from an existing database record
        /// </summary>
        /// <param name="currentRecord">The record to copy</param>
        public QuickLabelRecord(QuickLabelRecord currentRecord)
        {
            // Key is not copied and stays 0, so the copy is not bound to the source row. Values go
            // through the setters, so any non-default value marks the copy dirty.
            this.LabelText = currentRecord.LabelText;
            this.NumberCopies = currentRecord.NumberCopies;
            this.PreviewHeight = currentRecord.PreviewHeight;
            this.PreviewWidth = currentRecord.PreviewWidth;
            this.ShowInList = currentRecord.ShowInList;
            this.LabelName = currentRecord.LabelName;
            this.IsDefault = currentRecord.IsDefault;
        }

        /// <summary>
        /// Load the record from the database
        /// </summary>
        /// <param name="key">Record to pull</param>
        public QuickLabelRecord(int key)
        {
            // Fills this instance from the QuickLabel row with the given QuickLabelId.
            this.Load<QuickLabelRecord>(key);
        }

        /// <summary>
        /// The table's key
        /// </summary>
        [ColumnMapping("QuickLabelId"), AutoNumber]
        public int Key
        {
            get
            {
                return this._key;
            }

            set
            {
                // Raised with Dirty only on a real change, so the persistence layer sees a key
                // change.
                if (this._key != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._key = value;
                }
            }
        }

        /// <summary>
        /// Nothing in this class keeps IsDefault unique. Setting it does not clear the flag on
        /// other labels.
        /// </summary>
        [ColumnMapping("DefaultLabel")]
        public bool IsDefault
        {
            get
            {
                return this._isDefault;
            }
            set
            {
                if (this._isDefault != value)
                {
                    this.Dirty = true;
                    this._isDefault = value;
                }
            }
        }

        [ColumnMapping("ShowInList")]
        public bool ShowInList
        {
            get
            {
                return this._showInList;
            }
            set
            {
                if (this._showInList != value)
                {
                    this.Dirty = true;
                    this._showInList = value;
                }
            }
        }

        [ColumnMapping("LabelName")]
        public string LabelName
        {
            get
            {
                return this._labelName;
            }
            set
            {
                if (this._labelName != value)
                {
                    this.Dirty = true;
                    this._labelName = value;
                }
            }
        }

        [ColumnMapping("PreviewHeight")]
        public short PreviewHeight
        {
            get
            {
                return this._previewHeight;
            }
            set
            {
                if (this._previewHeight != value)
                {
                    this.Dirty = true;
                    this._previewHeight = value;
                }
            }
        }

        [ColumnMapping("PreviewWidth")]
        public short PreviewWidth
        {
            get
            {
                return this._previewWidth;
            }
            set
            {
                if (this._previewWidth != value)
                {
                    this.Dirty = true;
                    this._previewWidth = value;
                }
            }
        }

        /// <summary>
        /// No range check is applied. Zero or negative counts are stored as given.
        /// </summary>
        [ColumnMapping("NumCopies")]
        public short NumberCopies
        {
            get
            {
                return this._numberCopies;
            }
            set
            {
                if (this._numberCopies != value)
                {
                    this.Dirty = true;
                    this._numberCopies = value;
                }
            }
        }

        /// <summary>
        /// The markup is stored and returned exactly as assigned.
        /// </summary>
        [ColumnMapping("LabelText")]
        public string LabelText
        {
            get
            {
                return this._labelText;
            }
            set
            {
                if (this._labelText != value)
                {
                    this.Dirty = true;
                    this._labelText = value;
                }
            }
        }
    }
}
