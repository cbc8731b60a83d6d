/*
 * Lists permissions; None is zero, so an unset value means no permission.
 */
namespace Brivino.Pos.Entities
{
    public enum EPermission : int
    {
        None = 0,
        Settings,
        DeletePayment,
        AddPayment,
        EditPayment,
        AddAdjustment
    }
}
