/*
 * Holds the state of one patient-info tab: its name, whether it needs an update, a
 * response-question index and a response type. Only Skipped raises PropertyChanged, so bindings
 * see changes to it and to no other property.
 */
using Settings;
using Rallato.Common.Questionaire;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rallato.Questionnaire
{
    class UpdatePatientInfoTabData : INotifyPropertyChanged
    {
        /// <summary>
        /// Skipped is not set here and starts false.
        /// </summary>
        public UpdatePatientInfoTabData(string tabName, bool needsUpdate, int responseQuestionsIndex, EQResponseType responseType)
        {
            TabName = tabName;
            NeedsUpdate = needsUpdate;
            ResponseQuestionsIndex = responseQuestionsIndex;
            ResponseType = responseType;
        }

        public string TabName { get => tabName; set => tabName = value; }
        public bool NeedsUpdate { get => needsUpdate; set => needsUpdate = value; }
        public bool Skipped
        {
            get => skipped;
            set
            {
                // PropertyChanged is raised even when the new value equals the old one.
                skipped = value;
                NotifyPropertyChanged();
            }
        }

        public int ResponseQuestionsIndex { get => responseQuestionsIndex; set => responseQuestionsIndex = value; }
        public EQResponseType ResponseType { get => responseType; set => responseType = value; }
        #region Class Variables
        private string tabName = "";
        private bool needsUpdate = false;
        private bool skipped = false;
        private int responseQuestionsIndex;
        private EQResponseType responseType;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills info with the calling property's name, here "Skipped"; nothing is
        /// raised when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string info = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }
}
