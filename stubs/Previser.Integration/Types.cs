// Stand-in for the PreViser integration library's exam types: patient gender, plaque level and one sextant's findings.
namespace Previser.Integration
{
    public enum Gender
    {
        Male,
        Female
    }

    public enum Plaque
    {
        None,
        Light,
        Moderate,
        Heavy
    }

    public class Sextant
    {
        public Sextant(bool bleedingInThisSextant, int highestFurcationInvolvement, int deepestProbingDepth, Plaque mostPlaque)
        {
            BleedingInThisSextant = bleedingInThisSextant;
            HighestFurcationInvolvement = highestFurcationInvolvement;
            DeepestProbingDepth = deepestProbingDepth;
            MostPlaque = mostPlaque;
        }

        public bool BleedingInThisSextant { get; }
        public int HighestFurcationInvolvement { get; }
        public int DeepestProbingDepth { get; }
        public Plaque MostPlaque { get; }
    }
}
