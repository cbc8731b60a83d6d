namespace FamilyEdit.Business  {

	/// <summary>
	/// This enum is used in the FamilyEditMainView panel to change the panel states.
	/// </summary>
	public enum FamilyEditMainViewStates {
		/// <summary>
		/// No limit on initial state -- no changes have been made to the view.
		/// </summary>
		Initial,

		/// <summary>
		/// Pertains to every view during view state changes
		/// </summary>
		FamilyEditView_Dirty,

		/// <summary>
		/// Appears when the Warnings button is pushed on the left side of the FamilyEditMainView
		/// </summary>
		Warnings,

		/// <summary>
		/// Appears when the Recent Transactions button is pushed on the left side of the FamilyEditMainView
		/// </summary>
		CurrentTransactions,

		/// <summary>
		/// Appears when the Move Balances button is pushed on the left side of the FamilyEditMainView
		/// </summary>
		MoveBalances,

		/// <summary>
		/// Appears when the Merge Balances button is pushed on the left side of the FamilyEditMainView
		/// </summary>
		MergeBalances,

		/// <summary>
		/// The final state of the FamilyEditMainView
		/// </summary>
		Final,
	}
}
