/*
 * Stores one display-credit-amount flag with Load and Save.
 */
namespace Rallato.AccountAPI.Settings.Models
{
    public interface IFamilyPortionOfBalanceSettingSource
    {
        bool IsDisplayCreditAmountEnabled { get; set; }
        void Load();

        void Save();
    }
}
