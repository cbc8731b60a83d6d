/*
 * Turns the startup date into the view's first state: a view model whose From and To both equal
 * that date, giving a one-day range, is shown through the view.
 */
using Brivino.Core;
using SignatureManager.Entities;

namespace SignatureManager
{
    public class SignatureManagerPresenter : ISignatureManagerPresenter
    {
        private readonly ISignatureManagerView _view;

        public SignatureManagerPresenter(ISignatureManagerView view)
        {
            _view = view;
        }

        public void Present(System.DateTime startUpDate)
        {
            var viewModel = new SignatureManagerViewModel(_view)
            {
                DateFrom = startUpDate,
                DateTo = startUpDate,
             };
            _view.View(viewModel);
        }
    }
}
