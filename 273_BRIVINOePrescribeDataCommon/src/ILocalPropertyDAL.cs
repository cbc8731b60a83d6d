/*
 * Reads and stores the OperatingMode setting; the save reports success as a bool.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public interface ILocalPropertyDAL
    {
        OperatingMode GetOperatingMode();

        bool SaveOperatingMode(OperatingMode newOpMode);
    }
}
