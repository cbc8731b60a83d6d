/*
 * Provider or staff user; the default value zero has no named member.
 */
namespace Rallato.Common.Security
{
    public enum UserType : byte
    {
        Provider = 1,
        Staff = 2
    }
}
