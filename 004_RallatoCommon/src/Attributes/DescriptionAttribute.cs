/*
 * Attaches up to four texts to a member: the inherited Description plus alternate, Canada and
 * alternate Canada variants. The shorter constructors copy the texts they are not given.
 */
using System.ComponentModel;

namespace Rallato.Common.Attributes
{
    public class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public DescriptionAttribute(string description)
            : this(description, description)
        { }

        /// <summary>
        /// Fills each alternate slot from its main text, so new DescriptionAttribute("X", "Y")
        /// gives Description and AltDescription "X", and CanadaDescription and AltCanadaDescription
        /// "Y".
        /// </summary>
        public DescriptionAttribute(string description, string canadaDescription)
            : this(description, description, canadaDescription, canadaDescription)
        { }

        public DescriptionAttribute(string description, string altDescription, string canadaDescription, string altCanadaDescription) : base(description)
        {
            AltDescription = altDescription;
            CanadaDescription = canadaDescription;
            AltCanadaDescription = altCanadaDescription;
        }

        public string AltDescription { get; set; }

        public string CanadaDescription { get; set; }

        public string AltCanadaDescription { get; set; }
    }
}
