/*
 * Email address kinds; Personal is zero, the default.
 */
namespace Rallato.Common.eDexEntities
{
    public enum EMailType
    {
        Personal,
        Work,
        Other
    }
}
