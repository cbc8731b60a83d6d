/*
 * Int choice made when a file already exists at the destination.
 */
namespace Rallato.Common.Documents
{
    public enum OverwriteFileAction : int
    {
        //Undefined = No Action
        Undefined,
        Overwrite,
        Leave,
        KeepBoth,
        Cancel,
        Skip
    }
}
