/*
 * Backs a dialog for picking insurance carriers. It loads all carriers once in the constructor and
 * keeps a selection limited to those carriers. When multi-select is off, the selection is trimmed
 * to one. The OK state and the selected ids are derived from that selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.ViewModels
{
    public class SelectInsuranceCarrierViewModel : BaseViewModel, ISelectInsuranceCarrierViewModel
    {
        private readonly ICarrierDao _dao;

        public List<InsuranceCarrier> Carriers { get; set; }

        private List<InsuranceCarrier> _selected = new List<InsuranceCarrier>();

        public List<InsuranceCarrier> Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                var selected = value ?? new List<InsuranceCarrier>();

                // Keeps only items present in Carriers, in Carriers' order. Null clears the
                // selection.
                _selected = Carriers.Intersect(selected).ToList();
                if (!IsMultiSelectEnabled && _selected.Count > 1)
                {
                    // Single-select keeps the first match in Carriers' order, not the first item
                    // passed in.
                    _selected = new List<InsuranceCarrier> { _selected[0] };
                }

                NotifyPropertyChanged(nameof(OkEnabled));
                NotifyPropertyChanged(nameof(SelectedIds));
            }
        }

        public List<int> SelectedIds => Selected?.Select(i => i.CarrierId).ToList() ?? new List<int>();

        public bool OkEnabled
        {
            get
            {
                return Selected?.Count > 0;
            }
        }

        public bool IsMultiSelectEnabled { get; }

        /// <summary>
        /// Starts as Cancel, so closing the dialog without setting it counts as cancelled.
        /// </summary>
        public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

        public SelectInsuranceCarrierViewModel(IInvoker invoker, ICarrierDao dao, bool isMultiSelect)
            : base(invoker)
        {
            _dao = dao;
            Carriers = dao.LoadCarriers(null);
            IsMultiSelectEnabled = isMultiSelect;
        }
    }
}
