using System;
using System.Collections.Generic;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;

namespace Rallato.POAssist.Progress
{
    /// <summary>
    /// Which kinds of progress items a view shows (treatment plan, existing and completed work,
    /// conditions, notes, exams) up to <see cref="ToDate"/>, and the mouth that they paint.
    /// </summary>
    public partial class ProgressFilter
    {
        private readonly IEnumerable<ProcedureContainer> _filterItems;

        public event EventHandler<POAEventArgs> FilterModified;

        private DateTime _fromDate = DateTime.MinValue;
        /// <summary>The first day shown; DateTime.MinValue for no start.</summary>
        public DateTime FromDate { get { return _fromDate; } set { SetView(ref _fromDate, value); } }
        private bool _viewTreatementPlan, _viewProgressNotes, _viewExistingWork, _viewExams, _viewConditions, _viewCompletedWork, _viewClinicalNotes;

        // A kind shown or hidden, or a date changed, lists again, as the teeth and provider filters do.
        public bool ViewTreatementPlan { get { return _viewTreatementPlan; } set { SetView(ref _viewTreatementPlan, value); } }
        public bool ViewProgressNotes { get { return _viewProgressNotes; } set { SetView(ref _viewProgressNotes, value); } }
        public bool ViewExistingWork { get { return _viewExistingWork; } set { SetView(ref _viewExistingWork, value); } }
        public bool ViewExams { get { return _viewExams; } set { SetView(ref _viewExams, value); } }
        public bool ViewConditions { get { return _viewConditions; } set { SetView(ref _viewConditions, value); } }
        public bool ViewCompletedWork { get { return _viewCompletedWork; } set { SetView(ref _viewCompletedWork, value); } }
        public bool ViewClinicalNotes { get { return _viewClinicalNotes; } set { SetView(ref _viewClinicalNotes, value); } }

        private void SetView<T>(ref T view, T value)
        {
            if (EqualityComparer<T>.Default.Equals(view, value))
                return;
            view = value;
            RaiseFilterModified();
        }

        /// <summary>The chart's own view: every kind of item, to today.</summary>
        public void SetToDefaultChartingState()
        {
            ViewTreatementPlan = true;
            ViewProgressNotes = true;
            ViewExistingWork = true;
            ViewExams = true;
            ViewConditions = true;
            ViewCompletedWork = true;
            ViewClinicalNotes = true;
            FromDate = DateTime.MinValue;
            ToDate = DateTime.Now;
        }

        protected virtual void OnFilterModified(POAEventArgs e)
        {
            FilterModified?.Invoke(this, e);
            FilterModifiedEvent?.Invoke(this, e);
            if (_mouth != null)
                RepaintMouth(EInfoChangedReason.FilterModified);
        }

        protected bool DateIsInRange(DateTime date)
        {
            return date.Date >= FromDate.Date && date.Date <= ToDate.Date;
        }

        /// <summary>Whether the view shows the procedure: its kind is shown, it is in range and valid.</summary>
        protected virtual bool IsValidProcedure(ProcedureContainer item)
        {
            if (item.IsInvalidated || !DateIsInRange(item.Date))
                return false;
            if (!IsShownByTeethAndProvider(item))
                return false;
            switch (item.ChartStatus)
            {
                case EChartStatus.TreatmentPlanA:
                case EChartStatus.TreatmentPlanB:
                case EChartStatus.TreatmentPlanC:
                    return ViewTreatementPlan;
                case EChartStatus.Existing:
                case EChartStatus.ExistingOther:
                    return ViewExistingWork;
                case EChartStatus.Completed:
                    return ViewCompletedWork;
                case EChartStatus.Condition:
                    return ViewConditions;
                default:
                    return false;
            }
        }

        /// <summary>The procedures that the view shows.</summary>
        public List<ProcedureContainer> FilteredProcedures
        {
            get
            {
                List<ProcedureContainer> shown = new List<ProcedureContainer>();
                if (_filterItems != null)
                {
                    foreach (ProcedureContainer item in _filterItems)
                    {
                        if (IsValidProcedure(item))
                            shown.Add(item);
                    }
                }
                return shown;
            }
        }

        private ChartMouthFilter _mouth;

        /// <summary>
        /// The 32 tooth positions with the paint of the procedures that the view shows: one mouth that
        /// the filter keeps and paints again (its InfoChangedEvent) as the view or its items change.
        /// </summary>
        public ChartMouthFilter MouthFilter
        {
            get
            {
                if (_mouth == null)
                {
                    _mouth = new ChartMouthFilter();
                    if (_filterItems is ProgressItems items)
                    {
                        // Held weakly: a filter made for one print leaves the patient's items once it is dropped.
                        WeakReference<ProgressFilter> filter = new WeakReference<ProgressFilter>(this);
                        InfoChanged repaint = null;
                        repaint = (sender, e) =>
                        {
                            if (filter.TryGetTarget(out ProgressFilter target))
                                target.RepaintMouth(EInfoChangedReason.ProcedureChanged);
                            else
                                items.InfoChangedEvent -= repaint;
                        };
                        items.InfoChangedEvent += repaint;
                    }
                }
                FillMouth();
                return _mouth;
            }
        }

        private void RepaintMouth(EInfoChangedReason reason)
        {
            FillMouth();
            _mouth.OnInfoChanged(reason);
        }

        private void FillMouth()
        {
            foreach (DisplayTooth tooth in _mouth.AllTeeth)
                tooth.PaintCodes = new PaintInformation[0];
            foreach (ProcedureContainer item in FilteredProcedures)
            {
                if (item.ToothNumber < 1 || item.ToothNumber > 32)
                    continue;
                string surface = (item.Surface ?? string.Empty).ToUpperInvariant();
                PaintInformation paint = new PaintInformation
                {
                    PaintType = item.GetProcedureCode().PaintId,
                    ChartStatus = item.ChartStatus,
                    Mesial = surface.Contains("M"),
                    Occulsal = surface.Contains("O") || surface.Contains("I"),
                    Distal = surface.Contains("D"),
                    Lingual = surface.Contains("L"),
                    Facial = surface.Contains("F") || surface.Contains("B"),
                    Classfive = surface.Contains("5"),
                };
                DisplayTooth tooth = _mouth[(EToothPosition)item.ToothNumber];
                List<PaintInformation> codes = new List<PaintInformation>(tooth.PaintCodes);
                codes.Add(paint);
                tooth.PaintCodes = codes.ToArray();
            }
        }
    }
}
