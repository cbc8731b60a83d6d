using System.Resources;

namespace Rallato.PatPicture
{
    /// <summary>The patient picture's texts (Strings.resx).</summary>
    public static class StringManager
    {
        private static readonly ResourceManager ResMgr = new ResourceManager("Rallato.PatPicture.Strings", typeof(StringManager).Assembly);

        /// <summary>The text of that name; the name itself where there is none.</summary>
        public static string GetString(string stringId)
        {
            return ResMgr.GetString(stringId) ?? stringId;
        }
    }
}
