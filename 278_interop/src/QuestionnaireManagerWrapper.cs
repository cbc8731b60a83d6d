/*
 * Triggers the questionnaire update that adds medical alert questions; it takes no arguments and
 * returns no result.
 */
using System.Windows.Forms;
using Rallato.Shared;
using Rallato.Questionnaire;

public class QuestionnaireManagerWrapper
{
    public void UpdateQuestionnairesWithMedicalAlertQuestions()
    {
        Rallato.Questionnaire.Questionnaire.UpdateQuestionnairesWithMedicalAlertQuestions();
    }
}
