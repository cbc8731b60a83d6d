using Rallato.Common.Mouth;

namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        private ERallatoToothNumber[] _affectedTeeth;

        /// <summary>
        /// The teeth the procedure is charted on: those set (a multi-tooth code posted on a selection),
        /// else its tooth, or none for a procedure without one.
        /// </summary>
        public ERallatoToothNumber[] AffectedTeeth
        {
            get { return _affectedTeeth ?? (ToothNumber > 0 ? new[] { (ERallatoToothNumber)ToothNumber } : new ERallatoToothNumber[0]); }
            set { _affectedTeeth = value; }
        }
    }
}
