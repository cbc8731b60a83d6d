using Rallato.Common.Helpers;

namespace Rallato.POAssist.DTOObjects
{
    /// <summary>
    /// A data-transfer copy of a POAssist object of type T, passed between partner components
    /// and the broker as XML.
    /// </summary>
    public abstract class BasePOAssistDTO<T>
    {
        public static TDTO FromXML<TDTO>(string xml)
        {
            return XMLisfier.FromXML<TDTO>(xml);
        }

        public string ToXML()
        {
            return XMLisfier.ToXML(this);
        }
    }
}
