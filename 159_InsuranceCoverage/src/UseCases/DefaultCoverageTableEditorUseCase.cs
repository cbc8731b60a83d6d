/*
 * Opens the default coverage table editor. The caller's small table number is mapped to a table id
 * and handed to the injected presenter, and any exception is shown in a message box rather than
 * propagating.
 */
using System;
using  InsuranceCoverage.Interfaces;
using  InsuranceCoverage.Presenters;
using  InsuranceCoverage.ViewModels;


namespace InsuranceCoverage.UseCases
{
    public class DefaultCoverageTableEditorUseCase
    {
        private readonly IDefaultCoverageTablePresenter coverageTablePresenter;

        public DefaultCoverageTableEditorUseCase(IDefaultCoverageTablePresenter coverageTablePresenter)
        {
            this.coverageTablePresenter = coverageTablePresenter;
        }

        public void Execute(int coverageTableId)
        {
            try
            {
                coverageTablePresenter.ShowDefaultCoverageTableEditor(ConvertCoverageTableId(coverageTableId));
            }
            catch (Exception e)
            {
                DisplayMessageBoxPresenter.Factory.Make().Display("An error occurred displaying Default Coverage Table: " + e.Message);
            }
        }

        /// <summary>
        /// Maps table numbers 1 to 5 onto ids in steps of ten million, so 3 gives 30000000. Any
        /// other number, including 0 or a negative, gives 0, and that 0 is still passed to the
        /// presenter.
        /// </summary>
        private int ConvertCoverageTableId(int coverageTableId)
        {
            switch (coverageTableId)
            {
                case 1:
                    return 10000000;
                case 2:
                    return 20000000;
                case 3:
                    return 30000000;
                case 4:
                    return 40000000;
                case 5:
                    return 50000000;
                default: 
                    return 0;
            }
        }
    }
}
