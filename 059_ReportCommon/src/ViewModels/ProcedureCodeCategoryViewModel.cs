/*
 * One selectable row in the category checklist, holding a description and a byte id either copied
 * from a ProcedureCodeCategory record or set directly in code, such as the "[None]" entry. Changes
 * to IsSelected notify through SetValue, which is what the list view model listens for.
 */
using Rallato.Controls.WPF.MVVM;
using Report.Common.Models;
using System;

namespace Report.Common.ViewModels
{
    public class ProcedureCodeCategoryViewModel : BaseViewModel
    {
        private bool _isSelected;
        private string _description;
        private byte _id;

        public ProcedureCodeCategoryViewModel() { }

        /// <summary>
        /// A null record throws instead of producing a row with no description or id.
        /// </summary>
        public ProcedureCodeCategoryViewModel(ProcedureCodeCategory record)
        {
            if (record == null)
            {
                throw new ArgumentNullException(nameof(record));
            }

            Description = record.Description;
            Id = record.Id;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetValue(ref _isSelected, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetValue(ref _description, value); }
        }

        public byte Id
        {
            get { return _id; }
            set
            {
                SetValue(ref _id, value);
            }
        }
    }
}
