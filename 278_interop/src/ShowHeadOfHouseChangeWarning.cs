/*
 * Builds a controller from its factory on each call and runs it with the old and new guarantor
 * ids.
 */
using Rallato.Controls.HeadOfHouseChange;

internal class ShowHeadOfHouseChangeWarning
{
    public ShowHeadOfHouseChangeWarning()
    {

    }

    public void Execute(int oldGuarId, int newGuarId)
    {
        var headOfHouseChangeController = ShowHeadOfHouseChangeController.Factory.Make();

        headOfHouseChangeController.Execute( oldGuarId, newGuarId );
    }
}
