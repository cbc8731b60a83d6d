/*
 * Contract for presenting the screen for a given date.
 */
using System;

namespace SignatureManager.Entities
{
    public interface ISignatureManagerPresenter
    {
        void Present(DateTime date);
    }
}
