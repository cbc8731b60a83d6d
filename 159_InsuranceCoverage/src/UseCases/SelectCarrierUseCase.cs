/*
 * Shows a carrier-selection dialog and returns one chosen carrier, or null when the dialog is not
 * confirmed with OK or nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Annotations;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.UseCases
{
    public class SelectCarrierUseCase
    {
        private readonly IView<ISelectInsuranceCarrierViewModel> _view;
        private readonly ICarrierDao _dao;

        public SelectCarrierUseCase(
            [NotNull] IView<ISelectInsuranceCarrierViewModel> view,
            [NotNull] ICarrierDao dao)
        {
            // The [NotNull] attributes do not check anything at run time, so these checks enforce
            // non-null arguments.
            _view = view ?? throw new ArgumentNullException("view");
            _dao = dao ?? throw new ArgumentNullException("dao");
        }

        /// <summary>
        /// DialogResult and Selected are read from the same view model after View returns. Only the
        /// first selected carrier is returned, and an empty selection yields null.
        /// </summary>
        public InsuranceCarrier SelectOne()
        {
            var viewModel = CreateViewModel();
            _view.View(viewModel);
            if (viewModel.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                List<InsuranceCarrier> selectedCarriers = viewModel.Selected;
                if (selectedCarriers == null) return null;
                return selectedCarriers.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Virtual so that a subclass can supply a different view model.
        /// </summary>
        protected virtual ISelectInsuranceCarrierViewModel CreateViewModel()
        {
            return new ViewModels.SelectInsuranceCarrierViewModel(_view, _dao, false);
        }
    }
}
