/*
 * Design-time providers filter preloaded with seven selected sample provider items, a search text
 * and the filtered flag. It gives the designer a populated, already filtered list to render.
 */
namespace SignatureManager.DesignTime
{
    using Rallato.Controls.WPF.Shared.ViewModels;

    public class ProvidersFilterViewModel : SignatureManager.ViewModels.ProvidersFilterViewModel
    {
        public ProvidersFilterViewModel()
        {
            // Every sample item starts selected. The third argument is the item's value, which in
            // several entries is not the same text as its label.
            this.Filters.Add(new FilterItemViewModel("DDS1 - Sam, Fisher", true, "DDS1 - John, Smith"));
            this.Filters.Add(new FilterItemViewModel("DDS2 - Lara, Croft", true, "DDS2 - Lara, Croft"));
            this.Filters.Add(new FilterItemViewModel("DDS3 - Geralt of Rivia", true, "DDS3 - Geralt of Rivia"));
            this.Filters.Add(new FilterItemViewModel("DDS4 - Sam, Fisher", true, "DDS1 - John, Smith"));
            this.Filters.Add(new FilterItemViewModel("DDS5 - Lara, Croft", true, "DDS2 - Lara, Croft"));
            this.Filters.Add(new FilterItemViewModel("DDS6 - Geralt of Rivia", true, "DDS3 - Geralt of Rivia"));
            this.Filters.Add(new FilterItemViewModel("DDS7 - Sam, Fisher", true, "DDS1 - John, Smith"));

            // Setting both the search text and the flag shows the filtered state rather than the
            // plain list.
            this.FilterText = "dds";
            this.IsFiltered = true;
        }
    }
}
