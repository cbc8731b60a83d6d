/*
 * Declares a prompt over the given contents that returns a true/false answer.
 */
namespace Rallato.Security
{
	public interface IPassPhrasePresenter
	{
		bool ExecutePrompt(string contents);
	}
}
