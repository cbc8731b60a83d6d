/*
 * Stores a parent window handle at construction and opens the allocation options setup under it
 * when Execute runs.
 */
using Rallato.AccountAPI.Settings.Presenters;
using System;

internal class ShowAllocationOptionsSetupWrapper
{
    private IntPtr m_hWndParent;

    public ShowAllocationOptionsSetupWrapper(IntPtr hWndParent)
    {
        m_hWndParent = hWndParent;
    }

    public void Execute()
    {
        AllocationOptionsSetupPresenter.Launch(m_hWndParent);
    }
}
