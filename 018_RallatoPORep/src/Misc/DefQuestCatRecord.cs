using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Questionnaire categories are FullDef rows with DefType fixed to Questionaire.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.Questionaire)]
    public class DefQuestCatRecord : Persistent
    {
        private byte _defId;
        private string _description;

        public DefQuestCatRecord() { }

        public DefQuestCatRecord(byte defId) => Load<DefQuestCatRecord>(defId);

        [ColumnMapping("DefId")]
        [KeyColumn]
        public byte DefId
        {
            get => _defId;
            set
            {
                if (_defId != value)
                {
                    Dirty = true;
                    _defId = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null) => DefSaver.Insert(EDefTypes.Questionaire, Description, ref _defId, con);
    }
}
