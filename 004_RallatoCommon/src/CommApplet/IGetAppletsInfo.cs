/*
 * Returns an array with one AppletInfo entry per available applet.
 */
namespace Rallato.Common.CommApplet
{
    public interface IGetAppletsInfo
    {
        AppletInfo[] GetAppletsInfo();
    }
}
