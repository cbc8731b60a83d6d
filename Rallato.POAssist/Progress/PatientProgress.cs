using System;
using System.Collections.Generic;
using Rallato.Common.Mouth;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.Progress
{
    /// <summary>A patient's chart progress: its procedure items and its dentition.</summary>
    public partial class PatientProgress
    {
        private readonly ProgressItems _items = new ProgressItems();
        private readonly Dentition _dentition = new Dentition();

        public ProgressItems Items
        {
            get { LoadFromDatabase(); return _items; }
        }

        public Dentition Dentition
        {
            get { return _dentition; }
        }
    }

    /// <summary>
    /// Which dentition (permanent or primary) each tooth position holds. No dentition changes are
    /// kept in this library, so every position holds its permanent tooth.
    /// </summary>
    public partial class Dentition
    {
        public EDentitionState GetDentitionState(EToothPosition position, DateTime asOf)
        {
            return EDentitionState.Permanent;
        }
    }

    /// <summary>The range of progress items that a view shows: those up to ToDate.</summary>
    public partial class ProgressFilter
    {
        public ProgressFilter(IEnumerable<ProcedureContainer> items)
        {
            _filterItems = items;
            ToDate = DateTime.Now;
        }

        private DateTime _toDate;
        /// <summary>The last day shown; DateTime.MaxValue for no end.</summary>
        public DateTime ToDate { get { return _toDate; } set { SetView(ref _toDate, value); } }
    }
}
