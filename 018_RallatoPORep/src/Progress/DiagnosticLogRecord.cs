/*
 * Maps a DiagLog row that links one procedure to a claim and a patient and stores up to eight
 * diagnostic code strings in separate columns. The row is keyed on ProcId alone, which is a key
 * column but not auto-numbered, so the caller supplies it. No filters are declared, so rows are
 * read only one at a time through the ProcId constructor. Each setter compares before assigning
 * and sets Dirty only on a change, so an untouched record stays clean.
 */
using System;

using PersistInt = Rallato.Persist;
using Rallato.Common.Mouth;

namespace Rallato.PORep.Progress
{
    [PersistInt.TableMapping("DiagLog")]
    public class DiagnosticLogRecord : PersistInt.Persistent
    {
        private int _procId;
        private int _claimId;
        private int _patId;
        private string _codes1;
        private string _codes2;
        private string _codes3;
        private string _codes4;
        private string _codes5;
        private string _codes6;
        private string _codes7;
        private string _codes8;
        /// <summary>
        /// Used for loading
        /// </summary>
        public DiagnosticLogRecord()
        {
        }

        /// <summary>
		/// Constructor used to load a specific instance
		/// </summary>
		/// <param name="procId">ID of procedure</param>
		public DiagnosticLogRecord(int procId)
        {
            // Loads the row whose ProcId equals procId into this instance.
            Load<DiagnosticLogRecord>(procId);
        }

        #region Properties

        /// <summary>
        /// Changing ProcId sets KeyValueChanged because it identifies the row. ClaimId and PatId
        /// below set only Dirty because they are ordinary columns.
        /// </summary>
        [PersistInt.ColumnMapping("ProcId"), PersistInt.KeyColumn]
        public int ProcId
        {
            get { return _procId; }

            set
            {
                if (_procId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;

                    this._procId = value;

                }
            }
        }

        [PersistInt.ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get { return _claimId; }

            set
            {
                if (_claimId != value)
                {
                    this.Dirty = true;

                    this._claimId = value;

                }
            }
        }

        [PersistInt.ColumnMapping("PatId")]
        public int PatId
        {
            get { return _patId; }

            set
            {
                if (_patId != value)
                {
                    this.Dirty = true;

                    this._patId = value;

                }
            }
        }

        /// <summary>
        /// String != compares contents, so assigning an equal string, or null over null, leaves
        /// Dirty unchanged.
        /// </summary>
        [PersistInt.ColumnMapping("Codes1")]
        public string Codes1
        {
            get { return _codes1; }

            set
            {
                if (_codes1 != value)
                {
                    this.Dirty = true;

                    this._codes1 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes2")]
        public string Codes2
        {
            get { return _codes2; }

            set
            {
                if (_codes2 != value)
                {
                    this.Dirty = true;

                    this._codes2 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes3")]
        public string Codes3
        {
            get { return _codes3; }

            set
            {
                if (_codes3 != value)
                {
                    this.Dirty = true;

                    this._codes3 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes4")]
        public string Codes4
        {
            get { return _codes4; }

            set
            {
                if (_codes4 != value)
                {
                    this.Dirty = true;

                    this._codes4 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes5")]
        public string Codes5
        {
            get { return _codes5; }

            set
            {
                if (_codes5 != value)
                {
                    this.Dirty = true;

                    this._codes5 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes6")]
        public string Codes6
        {
            get { return _codes6; }

            set
            {
                if (_codes6 != value)
                {
                    this.Dirty = true;

                    this._codes6 = value;

                }
            }
        }

        [PersistInt.ColumnMapping("Codes7")]
        public string Codes7
        {
            get { return _codes7; }

            set
            {
                if (_codes7 != value)
                {
                    this.Dirty = true;

                    this._codes7 = value;

                }
            }
        }

        /// <summary>
        /// Codes1 to Codes8 are set independently. Nothing here moves a value into an empty earlier
        /// slot or checks whether two slots hold the same code.
        /// </summary>
        [PersistInt.ColumnMapping("Codes8")]
        public string Codes8
        {
            get { return _codes8; }

            set
            {
                if (_codes8 != value)
                {
                    this.Dirty = true;

                    this._codes8 = value;

                }
            }
        }
        #endregion
    }
}
