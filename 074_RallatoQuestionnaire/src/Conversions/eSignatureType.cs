/*
 * Three short-backed members with fixed values 0, 1 and 2.
 */
namespace Rallato.Questionnaire.Conversions
{
    public enum eSignatureType : short
    {
        patient = 0,
        provider = 1,
        witness = 2
    }
}
