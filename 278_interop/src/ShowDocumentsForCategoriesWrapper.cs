/*
 * Shows a patient's documents in the named category through a static launcher.
 */
using Rallato.Document.SelectAttachment;

public class ShowDocumentsForCategoriesWrapper
{
    public ShowDocumentsForCategoriesWrapper()
    {
    }

    public void ShowDocument(int lPatID, string documentCategoryName)
    {
        ShowDocumentsForCategories.Launch(lPatID, documentCategoryName);
    }
}
