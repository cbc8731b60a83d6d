/*
 * Contract for a view that displays an NPS view model modelessly.
 */
namespace NetPromoterScore.Interfaces
{
    public interface INetPromoterScoreView
    {
        void ViewModeless(NetPromoterScoreViewModel vm);
    }
}
