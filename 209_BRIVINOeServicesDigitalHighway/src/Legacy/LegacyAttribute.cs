/*
 * Attribute for classes only; it records the architecture a legacy class needs, and
 * RequiredSupport defaults to ArchitectureType.Any.
 */
using System;

namespace BRIVINO.eServices.DigitalHighway.Legacy
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LegacyAttribute : Attribute
    {
        private ArchitectureType requiredSupport = ArchitectureType.Any;
        public ArchitectureType RequiredSupport
        {
            get { return requiredSupport; }
            set { requiredSupport = value; }
        }
    }
}
