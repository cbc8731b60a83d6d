/*
 * Builds button view models for the module bar. Every overload ends in the five-argument
 * CreateButton, which returns a PelneroModuleButtonViewModel. Overloads without a width pass 100,
 * and the horizontal and vertical helpers only fix the orientation.
 */
using System;

namespace Rallato.Controls.WPF.PelneroModulesButtonBar
{
    public class ButtonBarButtonViewModelBuilder
    {
        public ButtonBarButtonViewModel CreateHorizontalButton(Common.EPelneroModule module, PelneroModuleButtonViewModel.GetPatientId getPatientId)
        {
            return CreateButton(module, ButtonOrientation.Horizontal, getPatientId);
        }

        public ButtonBarButtonViewModel CreateVerticalButton(Common.EPelneroModule module, PelneroModuleButtonViewModel.GetPatientId getPatientId)
        {
            return CreateButton(module, ButtonOrientation.Vertical, getPatientId);
        }

        /// <summary>
        /// The width is a ushort, so it cannot be negative or fractional; the bar uses a vertical
        /// button's width as the width of that button's column.
        /// </summary>
        public ButtonBarButtonViewModel CreateVerticalButton(Common.EPelneroModule module, ushort width, PelneroModuleButtonViewModel.GetPatientId getPatientId)
        {
            return CreateButton(module, ButtonOrientation.Vertical, width, getPatientId);
        }

        public ButtonBarButtonViewModel CreateButton(Common.EPelneroModule module, ButtonOrientation orientation, PelneroModuleButtonViewModel.GetPatientId getPatientId)
        {
            // 100 is the width used whenever the caller gives none.
            return CreateButton(module, orientation, 100, getPatientId);
        }

        /// <summary>
        /// Always produces a PelneroModuleButtonViewModel; the getPatientId delegate is handed to
        /// it unchanged.
        /// </summary>
        public ButtonBarButtonViewModel CreateButton(Common.EPelneroModule module, ButtonOrientation orientation, UInt16 width, PelneroModuleButtonViewModel.GetPatientId getPatientId)
        {
            return new PelneroModuleButtonViewModel(module, orientation, width, getPatientId);
        }
    }
}
