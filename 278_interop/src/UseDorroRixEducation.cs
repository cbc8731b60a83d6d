/*
 * Builds a notification controller from its factory and runs it, passing overrideShow through
 * unchanged.
 */
using Pelnero.DorroRix.Education;

internal class UseDorroRixEducation
{
    public UseDorroRixEducation()
    {
    }

    public void Execute(bool overrideShow)
    {
        var educationController = NotificationController.Factory.Make();

        educationController.Execute(overrideShow);
    }

}
