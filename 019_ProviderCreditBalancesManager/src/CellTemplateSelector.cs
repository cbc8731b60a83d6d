/*
 * Chooses the cell template for one provider column of a balance grid. Items that are not balance
 * info, or that have no credit balance under the column's display string, get the no-balance
 * template. Otherwise the column's provider id decides between the only-one-has-balance and
 * has-balance templates.
 */
using ProviderCreditBalancesManager.Business;
using System.Windows;
using System.Windows.Controls;

using IProviderBalanceInfo = ProviderCreditBalancesManager.Business.IProviderBalanceInfo;

public class CellTemplateSelector : DataTemplateSelector
{
    // Fields
    private readonly string _columnName;
    public bool IsAllProvidersSelected { get; set; }
    public DataTemplate HasBalanceCellTemplate { get; set; }
    public DataTemplate NoBalanceCellTemplate { get; set; }
    public DataTemplate OnlyOneHasBalanceCellTemplate { get; set; }


    // Constructors
    public CellTemplateSelector(string columnName)
    {
        _columnName = columnName;
    }


    // Methods
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        var balanceInfo = item as IProviderBalanceInfo;
        if (balanceInfo != null && balanceInfo.HasCreditBalanceByDisplayString(_columnName))
        {
            string providerId = balanceInfo.GetProviderIdByDisplayString(_columnName);
            // IsAllProvidersSelected is passed through so the equality check can depend on whether
            // every provider is selected.
            if (balanceInfo.IsAllocationEqual(providerId, IsAllProvidersSelected))
            {
                return OnlyOneHasBalanceCellTemplate;
            }
            else
            {
                return HasBalanceCellTemplate;
            }
        }
        else
        {
            return NoBalanceCellTemplate;
        }
    }
}
