using System.Collections.Generic;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;

namespace Rallato.POAssist.Progress.Mouth
{
    /// <summary>One paint code of a tooth: how a procedure paints which surfaces.</summary>
    public class PaintInformation
    {
        public EPaintType PaintType { get; set; }
        public EChartStatus ChartStatus { get; set; }
        public ESurfaceRestorationFlags SurfaceRestorationFlag { get; set; }
        public bool Mesial { get; set; }
        public bool Occulsal { get; set; }
        public bool Distal { get; set; }
        public bool Lingual { get; set; }
        public bool Facial { get; set; }
        public bool Classfive { get; set; }
    }

    /// <summary>A tooth position as a chart engine shows it: its dentition, state and paint codes.</summary>
    public class DisplayTooth
    {
        public DisplayTooth(EToothPosition position)
        {
            ToothPosition = position;
            DentitionState = EDentitionState.Permanent;
            PaintCodes = new PaintInformation[0];
        }

        public EToothPosition ToothPosition { get; private set; }
        public EDentitionState DentitionState { get; set; }
        public bool Hidden { get; set; }
        public bool Unerupted { get; set; }
        public PaintInformation[] PaintCodes { get; set; }
        public bool Pontic { get; set; }
        public bool RetainerCrown { get; set; }
        public EChartStatus BridgeChartStatus { get; set; }

        /// <summary>The tooth was extracted (the 3D engine removes its model unless present work is charted on it).</summary>
        public bool Extracted { get; set; }

        /// <summary>The tooth's number: the position's permanent or primary tooth, by the dentition.</summary>
        public ERallatoToothNumber PelneroToothNumber
        {
            get { return ToothPosition.RallatoToothNumber(DentitionState); }
        }
    }

    /// <summary>The teeth that a chart engine paints, in position order (AllTeeth).</summary>
    public interface IChartMouthFilter
    {
        List<DisplayTooth> AllTeeth { get; }

        /// <summary>The patient whose mouth this is; a patient that is not valid for a generic mouth.</summary>
        Patient Patient { get; }
    }

    /// <summary>
    /// A mouth of the 32 tooth positions for a chart engine; its holder fills the teeth and calls
    /// <see cref="OnInfoChanged"/> so that the engines showing it paint again.
    /// </summary>
    public partial class ChartMouthFilter : IChartMouthFilter, IPOAssistInfoChanged
    {
        private readonly List<DisplayTooth> _teeth = new List<DisplayTooth>();

        public ChartMouthFilter()
        {
            for (short position = 1; position <= 32; position++)
                _teeth.Add(new DisplayTooth((EToothPosition)position));
        }

        public event InfoChanged InfoChangedEvent;

        public List<DisplayTooth> AllTeeth
        {
            get { return _teeth; }
        }

        /// <summary>The tooth at a position (1..32).</summary>
        public DisplayTooth this[EToothPosition position]
        {
            get { return _teeth[(short)position - 1]; }
        }

        public void OnInfoChanged(EInfoChangedReason reason)
        {
            if (InfoChangedEvent != null)
                InfoChangedEvent(this, new POAEventArgs(reason));
        }
    }
}
