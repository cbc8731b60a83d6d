using System.Windows.Forms;
using Rallato.Shared;
using Rallato.Questionnaire;
using Rallato.Shared.Canned;
using Rallato.UnmanagedFormsControlsSupport;

public class QuestionnaireManagerWrapper
{
    public void UpdateQuestionnairesWithMedicalAlertQuestions()
    {
        // Adds the medical alert questions to the questionnaires.
        Rallato.Questionnaire.Questionnaire.UpdateQuestionnairesWithMedicalAlertQuestions();
    }
}
