using Rallato.Common.Mouth;

namespace Rallato.Perio.Common
{
    /// <summary>
    /// One perio exam as the Perio module holds it.
    /// </summary>
    public interface IPerioExam
    {
        IPerioMouthState MouthState { get; }

        /// <summary>
        /// The whole exam written into one string (the printouts' Info element).
        /// </summary>
        string MakeStringCopy(object patientDetails);
    }

    /// <summary>
    /// The teeth states that the exams up to this one have diagnosed.
    /// </summary>
    public interface IPerioMouthState
    {
        EPerioToothState MostRecentToothState(EToothPosition tooth);
    }

    /// <summary>
    /// Which marks a chart shows.
    /// </summary>
    public interface IVisualDisplayOptions
    {
        bool GetDisplayOption(DisplayOptions option);
    }
}
