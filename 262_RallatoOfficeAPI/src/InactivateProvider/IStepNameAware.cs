/*
 * Exposes the name of a step, as read through the inactivator's current step.
 */
namespace Rallato.Office.API.InactivateProvider
{
    public interface IStepNameAware
    {
        string StepName { get; }
    }
}
