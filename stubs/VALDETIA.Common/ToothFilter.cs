// Stand-in for VALDETIA.Common's tooth numbering filters: FDI to Universal numbers.
using System;
using System.Collections.Generic;

namespace VALDETIA.Common
{
    public class ToothFilter
    {
        private readonly Dictionary<string, string> map;

        private ToothFilter(Dictionary<string, string> map)
        {
            this.map = map;
        }

        /// <summary>
        /// FDI 18..11 and 21..28 are Universal 1..16, 38..31 and 41..48 are 17..32; primary teeth 55..51, 61..65, 75..71
        /// and 81..85 are A..T.
        /// </summary>
        public static ToothFilter FdiToUniversal { get; } = new ToothFilter(BuildFdiToUniversal());

        private static Dictionary<string, string> BuildFdiToUniversal()
        {
            var map = new Dictionary<string, string>();
            int universal = 1;
            char letter = 'A';
            foreach (int quadrant in new[] { 1, 2, 3, 4 })
            {
                bool descending = quadrant == 1 || quadrant == 3;
                for (int i = 0; i < 8; i++)
                    map[$"{quadrant}{(descending ? 8 - i : i + 1)}"] = (universal++).ToString();
                for (int i = 0; i < 5; i++)
                    map[$"{quadrant + 4}{(descending ? 5 - i : i + 1)}"] = (letter++).ToString();
            }
            return map;
        }

        /// <summary>
        /// The converted number; a value that is no tooth comes back as it is, or throws when strict.
        /// </summary>
        public string Filter(string tooth, bool strict)
        {
            if (tooth != null && map.TryGetValue(tooth, out var converted))
                return converted;
            if (strict)
                throw new ArgumentException($"Not a tooth number: {tooth}");
            return tooth;
        }
    }
}
