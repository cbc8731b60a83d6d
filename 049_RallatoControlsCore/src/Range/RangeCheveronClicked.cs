namespace Rallato.Controls.Core.Range
{

    /// <summary>
    /// Handler for a click on a range cheveron button
    /// </summary>
    public delegate string RangeCheveronClicked(object sender, SimpleCheveronButtonEventArgs e);

}
