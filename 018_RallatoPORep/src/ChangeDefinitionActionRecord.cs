/*
 * Captures one definition change, the action with old and new ids, the definition type and
 * description, copied from a SendDefinitionActionRecord and stamped with the current local time.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep
{
    public struct ChangeDefinitionActionRecord
    {
        public ChangeDefinitionActionRecord(SendDefinitionActionRecord sendDefinitionActionRecord) //SendDef instance to copy from
        {
            this._action = sendDefinitionActionRecord.Action;
            this.OldID = sendDefinitionActionRecord.OldID;
            this.NewID = sendDefinitionActionRecord.NewID;
            this.DefType = sendDefinitionActionRecord.DefType;
            this.DefDesc = sendDefinitionActionRecord.DefDesc;
            this.Date = DateTime.Now.ToString();
        }

        /// <summary>
        /// The action is stored as a byte but read and written as the name of an EChangeDefinition
        /// value. The setter parses the name with Enum.Parse, so a name that is not defined throws,
        /// then narrows the result to a byte.
        /// </summary>
        private byte _action;
        [ColumnMapping("action")]
        public string Action
        {
            get
            {
                return ((EChangeDefinition)this._action).ToString();
            }
            set
            {
                this._action = (byte)(int)Enum.Parse(typeof(EChangeDefinition), value);
            }
        }
        [ColumnMapping("oldid")]
        public byte OldID { get; set; }
        [ColumnMapping("newid")]
        public byte NewID { get; set; }
        [ColumnMapping("deftype")]
        public byte DefType { get; set; }
        [ColumnMapping("defdesc")]
        public string DefDesc { get; set; }
        [ColumnMapping("lastmod")]
        public string Date { get; set; }
    }
}
