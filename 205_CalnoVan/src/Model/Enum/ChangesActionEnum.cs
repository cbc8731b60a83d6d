/*
 * Lists conversion change actions; None is zero, so it is the default value.
 */
namespace CalnoVan.Model.Enum
{
    public enum ChangesActionEnum
    {
        None,
        ChangeProviderId,
        ChangeStaffId,
        ProviderToStaff,
        StaffToProvider,
        ChangeOperatoryId,
        InactivateProvider,
        InactivateStaff,
        MergeProviders,
        MergeStaff
    }
}
