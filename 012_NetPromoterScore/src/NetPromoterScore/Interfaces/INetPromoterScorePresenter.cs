/*
 * Receives the request that the use case builds once a user qualifies for the survey.
 */
namespace NetPromoterScore.Interfaces
{
    public interface INetPromoterScorePresenter
    {
        void Present(NetPromoterScoreRequest netPromoterScoreRequest);
    }
}
