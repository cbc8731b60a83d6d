/*
 * Maps one provider specialty definition in the shared FullDef table, limited to the
 * ProviderSpecialty def type, with a byte id as key and a description. Setters mark the record
 * Dirty only on a real change, and a key change also sets KeyValueChanged. Inserts go through
 * DefSaver instead of the base insert.
 */
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;

namespace Rallato.PORep.Practice
{
	[TableMapping("FullDef")]
	[ConstantColumnParameter("DefType", (byte)EDefTypes.ProviderSpecialty)]
	public class ProviderSpecialtyRecord : Persistent
	{
		private byte _specialtyId;
		private string _description;

		public ProviderSpecialtyRecord() { }

		public ProviderSpecialtyRecord(byte specialtyId)
		{
			this.Load<ProviderSpecialtyRecord>(specialtyId);
		}

		[ColumnMapping("DefId")]
		[KeyColumn]
		public byte SpecialtyId
		{
			get { return this._specialtyId; }
			set
			{
				if (this._specialtyId != value)
				{
					this.KeyValueChanged = true;
					this.Dirty = true;
					this._specialtyId = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public string Description
		{
			get { return this._description; }
			set 
			{ 
				if (this._description != value)
				{
					this.Dirty = true;
					this._description = value;
				}
			}
		}


        /// <summary>
        /// The backing field is passed by ref, so any id DefSaver writes lands in _specialtyId
        /// directly. That write bypasses the SpecialtyId setter and its KeyValueChanged and Dirty
        /// flags.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            //Custom save
            return DefSaver.Insert(EDefTypes.ProviderSpecialty, this.Description, ref this._specialtyId, con);
        }
	}
}
