/*
 * Flags and one text for the family-edit screen: whether each family's clear-all, family 2's
 * select-new-family, move-tiles, merge, reset and SetHofH actions are enabled, and whether each
 * panel can select.
 */
using FamilyEdit.Interfaces;

namespace FamilyEdit.DTO
{
    public class FormStatusDto : IFormStatusDto
    {
        public bool F1ClearAllEnabled { get; set; }
        public bool F2ClearAllEnabled { get; set; }
        public bool F2SelectNewFamilyEnabled { get; set; }
        public bool MoveTilesEnabled { get; set; }
        public string MoveTilesText { get; set; }
        public bool MergeEnabled { get; set; }
        public bool ResetEnabled { get; set; }
        public bool SetHofHEnabled { get; set; }        
        public bool F1PanelCanSelect { get; set; }
        public bool F2PanelCanSelect { get; set; }
    }
}
