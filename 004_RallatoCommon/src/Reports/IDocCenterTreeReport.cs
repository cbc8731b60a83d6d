namespace Rallato.Common.Reports
{
	/// <summary>
	/// Summary description for IDocCenterTreeReport.
	/// </summary>
	public interface IDocCenterTreeReport
	{
		/// <summary>This property is a place to get a list of TreeNodes for the user to work with.</summary>
		/// <value>The value set is a list of TreeNodes - can be list of patients, list of family members, list of documents, etc.</value>
		object TreeNodes {get;}
	}
}
