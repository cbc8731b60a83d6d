using System;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// Marks a static method (object[] → where clause and its values) as the ad hoc filter builder
    /// that a PersistentRepository registers under FilterKey for its record type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class AdHocFilterBuilderAttribute : Attribute
    {
        public AdHocFilterBuilderAttribute(string filterKey)
        {
            FilterKey = filterKey;
        }

        public string FilterKey { get; }
    }
}
