namespace Rallato.POAssist
{
    /// <summary>
    /// A patient of the practice (a family member on the request-to-pay screen).
    /// </summary>
    public class Patient
    {
    }
}
