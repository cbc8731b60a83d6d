/*
 * Carries the enabled and selectable flags and the move caption that the edit screen applies in
 * one step.
 */
namespace FamilyEdit.Interfaces
{
    public interface IFormStatusDto
    {
        bool F1ClearAllEnabled { get; set; }
        bool F2ClearAllEnabled { get; set; }
        bool F2SelectNewFamilyEnabled { get; set; }
        bool MoveTilesEnabled { get; set; }
        /// <summary>
        /// Caption for the single move button, which serves both directions.
        /// </summary>
        string MoveTilesText { get; set; }
        bool MergeEnabled { get; set; }
        bool ResetEnabled { get; set; }
        bool SetHofHEnabled { get; set; }
        bool F1PanelCanSelect { get; set; }
        bool F2PanelCanSelect { get; set; }
    }
}
