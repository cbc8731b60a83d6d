/*
 * Shape of an adjustment type record: a byte identifier plus its description.
 */
namespace Rallato.AccountAPI.eEobSettings.Dao
{
    public interface IAdjustmentTypeDto
    {
        string Description { get; set; }

        byte Id { get; set; }
    }
}
