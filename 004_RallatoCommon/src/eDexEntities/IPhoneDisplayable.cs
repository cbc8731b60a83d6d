/*
 * Read-only phone view that pairs a PhoneType with number text and digits().
 */
namespace Rallato.Common.eDexEntities
{
    public interface IPhoneDisplayable
    {
        PhoneType PhoneType
        {
            get;
        }

        string Number
        {
            get;
        }

        string digits();
    }
}
