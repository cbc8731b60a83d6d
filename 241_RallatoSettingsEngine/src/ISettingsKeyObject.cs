/*
 * Class with one private Key property and an empty constructor.
 */
namespace Rallato.SettingsEngine
{
    public class ISettingsKeyObject
    {
        private string Key { get; set; }

        public ISettingsKeyObject()
        {

        }
    }


}
