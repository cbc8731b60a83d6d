using Rallato.InstallHelper.Classes.DataObjects;

namespace Rallato.InstallHelper.Classes.BL
{
    public interface ISystemRequirementItem
    {
        /// <summary>
        /// The display name of this listing that will appear on the UI. Example: Processor Type
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// The value that is required to run the installer. Example: x64
        /// </summary>
        string RequiredValue { get; }

        /// <summary>
        /// The current value that is found on the workstation. Example: x86
        /// </summary>
        string CurrentValue { get; }

        /// <summary>
        /// True if the current value meets the requirements and false otherwise.
        /// </summary>
        bool MeetsRequirement { get; }

        /// <summary>
        /// True if this is a requirement that MUST be met in order for the install to
        /// proceed.
        /// </summary>
        bool IsMandatory { get; }

        /// <summary>
        /// Text shown to the user when a mandatory requirement is not met.
        /// </summary>
        string MandatoryFailReason { get; }
    }
}
