/*
 * Contract that supplies an HTML snippet, as a string, for the survey.
 */
namespace NetPromoterScore.Interfaces
{
    public interface IPendoNpsResourceService
    {
        string GetPendoSnippetHtmlString();
    }
}
