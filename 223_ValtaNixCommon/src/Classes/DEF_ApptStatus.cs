/*
 * Read-only adapter that presents a v_DEF_ApptStatus record as an IRallatoDef_ApptStatus.
 */
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;

namespace ValtaNix.Common.Classes
{
    internal class DEF_ApptStatus : IRallatoDef_ApptStatus
    {
        private v_DEF_ApptStatus _rec;

        public DEF_ApptStatus(v_DEF_ApptStatus rec)
        {
            _rec = rec;
        }

        /// <summary>
        /// The record's ID is cast to int.
        /// </summary>
        public int ID => (int)_rec.ID;

        public string Description => _rec.Description;      
    }
}
