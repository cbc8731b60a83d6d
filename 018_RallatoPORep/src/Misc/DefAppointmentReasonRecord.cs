using System.Linq;
using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// An appointment reason: a FullDef row of the appointment code definitions (DefType ApptCodeType) with
    /// the procedure code that it stands for (262's CDT update replaces removed codes in them).
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.ApptCodeType)]
    public class DefAppointmentReasonRecord : Persistent
    {
        private byte _defId;
        private string _name;
        private string _adaCode;

        [ColumnMapping("DefId")]
        [KeyColumn]
        public byte DefId
        {
            get => _defId;
            set { if (_defId != value) { Dirty = true; _defId = value; } }
        }

        [ColumnMapping("Descript")]
        public string Name
        {
            get => _name;
            set { if (_name != value) { Dirty = true; _name = value; } }
        }

        [ColumnMapping("ADACode")]
        public string ADACode
        {
            get => _adaCode;
            set { if (_adaCode != value) { Dirty = true; _adaCode = value; } }
        }

        /// <summary>Whether any appointment reason stands for a code that the CDT update has replaced (262's replacement dialog offers the change).</summary>
        public static bool AreDeprecatedCodesUsedInAppointmentReasons() =>
            EntityCollection<DefAppointmentReasonRecord>.LoadAll().Any(r => !string.IsNullOrWhiteSpace(r.ADACode) && ProcedureCodeRecord.IsDeprecated(r.ADACode.Trim()));
    }
}
