/*
 * Opens the family edit wizard for a patient under the given handle.
 */
using FamilyEdit;
using System;

public class ShowEditFamilyRelationsWrapper
{
    public ShowEditFamilyRelationsWrapper()
    {
    }

    public void ShowDialog(IntPtr hInst, int patid)
    {
        FamilyEditWizard.Launch(hInst, patid);
    }
}
