/*
 * Holds one process-wide GenericErrorLog reference, which stays null until some code assigns it.
 */
using Rallato.TcDiagnostics;

internal class GolbalGenericLogInstance
{
    public static GenericErrorLog GenericLog = null;
}
