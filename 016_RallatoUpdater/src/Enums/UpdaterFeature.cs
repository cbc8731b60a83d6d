/*
 * Names four updater operations, from update-list checks to verify-file lists.
 */
namespace Rallato.Updater.Enums
{
    public enum UpdaterFeature
    {
        CheckUpdateList,
        ValidateEligibility,
        ProcessActionList,
        BuildVerifyFilesList
    }
}
