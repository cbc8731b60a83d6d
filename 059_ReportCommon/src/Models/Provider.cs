using System;
using Rallato.Common.Progress;
using Report.Common.ReportBase.Formatters;

namespace Report.Common.Models
{
    /// <summary>
    /// A provider as the report filters and summaries show it: id, name, title, status and the
    /// inactive and secondary flags.
    /// </summary>
    public class Provider : IComparable<Provider>
    {
        public Provider()
        {
        }

        public Provider(string id)
        {
            Id = id;
        }

        public Provider(Rallato.POAssist.Provider user)
        {
            Id = user.ProviderId;
            FirstName = user.FirstName;
            LastName = user.LastName;
            MiddleName = user.Initial;
            Title = user.Title;
            IsInactive = user.Inactive;
            IsSecondary = user.Type == EProviderType.SecondaryProvider;
        }

        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        public string Title { get; set; }

        public bool IsInactive { get; set; }

        public bool IsSecondary { get; set; }

        public string Name => new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);

        public string Status => IsInactive ? "Inactive" : "Active";

        /// <summary>
        /// "id" is the provider id, "&lt;I&gt;" marks an inactive provider, and the letters L, F, M, T
        /// after them name the provider (see NameStringFormatter): "id&lt;I&gt; LFM" gives "DR1&lt;I&gt; Smith John A".
        /// </summary>
        public string ToString(string format)
        {
            if (string.IsNullOrEmpty(format))
                return Id;

            var result = format.Replace("<I>", "\u0001").Replace("id", "\u0002");
            var nameStart = result.IndexOfAny(new[] { 'L', 'F', 'M', 'T' });
            var name = nameStart < 0 ? string.Empty : new NameStringFormatter(result.Substring(nameStart)).Format(FirstName, LastName, MiddleName, Title);
            var head = nameStart < 0 ? result : result.Substring(0, nameStart);
            return (head.Replace("\u0002", Id).Replace("\u0001", IsInactive ? "<I>" : string.Empty) + name).Trim();
        }

        public override string ToString() => ToString("id");

        public int CompareTo(Provider other) => string.Compare(Id, other?.Id, StringComparison.OrdinalIgnoreCase);
    }
}
