using CalnoVan.Model.Enum;

namespace CalnoVan.Model
{
    /// <summary>
    /// One tab of a provider, staff or operatory page: its title, the change action that it
    /// applies to the grid and the help text shown for it.
    /// </summary>
    public class ActionPageModel
    {
        public string Title { get; set; }

        public ChangesActionEnum Action { get; set; }

        public string Help { get; set; }
    }
}
