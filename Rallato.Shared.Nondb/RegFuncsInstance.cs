namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// The suite's paths as a service that a composition root can bind (077's claims factories bind it to
    /// RegFuncsInstance); no caller reads a member of it yet.
    /// </summary>
    public interface IPelneroPaths
    {
    }

    /// <summary>
    /// The instance wrapper over the static RegFuncs that IPelneroPaths is bound to.
    /// </summary>
    public class RegFuncsInstance : IPelneroPaths
    {
    }
}
