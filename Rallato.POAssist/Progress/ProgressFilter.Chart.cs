using System;
using System.Linq;
using Rallato.Common.Mouth;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.Progress
{
    /// <summary>Raised by a progress filter when what it shows changes.</summary>
    public delegate void FilterModified(ProgressFilter filter, POAEventArgs e);

    /// <summary>
    /// The chart's narrowing of a progress view: the selected teeth, the providers, and how
    /// conditions on teeth treated since are shown. Each change raises FilterModifiedEvent.
    /// </summary>
    public partial class ProgressFilter
    {
        private ERallatoToothNumber[] _viewBySelectedTeeth;
        private string[] _viewProviders;
        private EViewInvalidCondition _viewInvalidCondition;

        public event FilterModified FilterModifiedEvent;

        /// <summary>Only the procedures on these teeth; null shows every tooth.</summary>
        public ERallatoToothNumber[] ViewBySelectedTeeth
        {
            get { return _viewBySelectedTeeth; }
            set { _viewBySelectedTeeth = value; RaiseFilterModified(); }
        }

        /// <summary>Only the procedures of these providers (ids); null shows every provider.</summary>
        public string[] ViewProviders
        {
            get { return _viewProviders; }
            set { _viewProviders = value; RaiseFilterModified(); }
        }

        public EViewInvalidCondition ViewInvalidCondition
        {
            get { return _viewInvalidCondition; }
            set { _viewInvalidCondition = value; RaiseFilterModified(); }
        }

        private bool IsShownByTeethAndProvider(ProcedureContainer item)
        {
            if (_viewBySelectedTeeth != null && !_viewBySelectedTeeth.Contains((ERallatoToothNumber)item.ToothNumber))
                return false;
            if (_viewProviders != null && !_viewProviders.Contains((item.ProviderId ?? string.Empty).Trim(), StringComparer.OrdinalIgnoreCase))
                return false;
            return true;
        }

        private void RaiseFilterModified()
        {
            if (SuspendEventFire)
                return;
            OnFilterModified(new POAEventArgs(EInfoChangedReason.FilterModified));
        }
    }
}
