/*
 * A single-choice question whose serialized response is the id of the selected choice. Reading the
 * response scans the choices for the first selected one. Writing it selects the choice with that
 * id and clears all others.
 */
using System;
using System.Runtime.Serialization;
using Rallato.Questionnaire.Responses;
using Rallato.Persist.Core;
using Rallato.Common.Misc;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionOneChoice : QuestionChoice
    {
        public QuestionOneChoice()
        {
        }
        public QuestionOneChoice(QQuestionRecord record)
            : base(record)
        {
        }

        /// <summary>
        ///     Serializable response will be the selected item's id (or null if nothing is selected)
        /// </summary>
        [DataMember(Name = "response", EmitDefaultValue = false)]
        public int? Response
        {
            get
            {
                return GetSelected();
            }
            set
            {
                // Assigning null clears every choice.
                SetSelected(value);
            }
        }
        private int? GetSelected()
        {
            foreach (ListItem item in this.Choices)
            {
                // A null IsSelected counts as not selected; with several selected, the first in
                // list order wins.
                if (item.IsSelected != null && item.IsSelected.Value == true)
                {
                    return item.Id;
                }
            }
            return null;
        }

        private void SetSelected(int? value)
        {
            // Null maps to -1, so every choice is cleared unless a choice has id -1.
            int itemSelected = value ?? -1;
            foreach (ListItem item in this.Choices)
            {
                item.IsSelected = item.Id == itemSelected ? true : false;
            }
        }
    }
}
