// Missing from the tree: the settable row that the requirement providers fill and the dialogs list.
namespace Rallato.InstallHelper.Classes.BL
{
    public class SystemRequirementItem : ISystemRequirementItem
    {
        public string DisplayName { get; set; }

        public string RequiredValue { get; set; }

        public string CurrentValue { get; set; }

        public bool MeetsRequirement { get; set; }

        public bool IsMandatory { get; set; }

        public string MandatoryFailReason { get; set; }
    }
}
