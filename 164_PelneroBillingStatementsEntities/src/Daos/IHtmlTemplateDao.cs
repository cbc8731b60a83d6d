/*
 * Declares loading the HTML templates for electronic and mailed statements as strings.
 */
namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IHtmlTemplateDao {
		string LoadElectronicStatementTemplate();
		string LoadMailedStatementTemplate();
	}
}
