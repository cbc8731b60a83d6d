namespace Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair
{
    /// <summary>
    /// Outcomes of removing an ECR id and serial number pair.
    /// </summary>
    public enum RemoveEcrIdSerialNumberPairResult
    {
        Removed,
        NotRemoved
    }
}
