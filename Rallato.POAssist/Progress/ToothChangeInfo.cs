using Rallato.Common.Mouth;

namespace Rallato.POAssist.Progress
{
    /// <summary>A tooth position and the dentition it holds, as a dentition change reports it.</summary>
    public class ToothChangeInfo
    {
        public ToothChangeInfo(EToothPosition toothPosition, EDentitionState dentition)
        {
            ToothPosition = toothPosition;
            Dentition = dentition;
        }

        public EToothPosition ToothPosition { get; }

        public EDentitionState Dentition { get; }
    }
}
