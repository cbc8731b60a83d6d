namespace FamilyEdit.Business
  {
	/// <summary>
	/// This enum contains the states that the edit family control can have
	/// </summary>
	/// <seealso cref="EditFamilyCtlEvent"/>
	/// <seealso cref="EditFamilyCtlsStateHandler"/>
	public enum EditFamilyCtlState
	  {
	  /// <summary>
	  /// Nothing has happened yet
	  /// </summary>
	  INITIAL,
	  /// <summary>
	  /// Select "New" to create a second tree view.
	  /// </summary>
	  F1,
	  /// <summary>
	  /// Select "New" and then a member in the first tree view is selected
	  /// </summary>
	  F1_TS,
	  /// <summary>
	 /// F1 and Target selected with no reasons available.
	 /// </summary>
	  F1_TS_NV1,
	  /// <summary>
	  /// Select one tree view member to green, second tree view created and "New" clicked.
	  /// </summary>
	  F1_F2,
	  /// <summary>
	  /// Select one tree view member to green, second tree view created and "New" clicked.
	  /// </summary>
	  F1_F2_NM,
	  /// <summary>
	  /// The first state with both trees selected members in them.  No reasons.
	  /// </summary>
	  F1_TS_F2,
	  /// <summary>
	  /// The first state with both trees selected and no reasons present.
	  /// </summary>
	  F1_TS_F2_NM,
	  /// <summary>
	  /// F1_TS_F2 with only one reason for family balance move to present.
	  /// </summary>
	  F1_TS_F2_NV1,
	  /// <summary>
	  /// F1_TS_F2 with only one reason for fam balance move present and no more moves to pick
	  /// </summary>
	  F1_TS_F2_NM_NV1,
	  /// <summary>
	  /// The second tree view's selected transfer from the first tree view has been changed.  Still will need Moving.  Dialog must add a new 
	  /// moving reason if applicable.
	  /// </summary>
	  F1_F2_TS,
	  /// <summary>
	  /// Same as F1_F2_TS but no more fam balance moves to pick.
	  /// </summary>
	  F1_F2_TS_NM,
	  /// <summary>
	  /// Has two selected tree views and move reasons are present that must be picked and clear legend is on second tree view
	  /// </summary>
	  F1_F2_TS_NV2,
	  /// <summary>
	  /// Has two selected tree views and move reason are present and no more moves can be picked and clear legend is on the second tree view
	  /// </summary>
	  F1_F2_TS_NM_NV2,
	  /// <summary>
	  /// Has two tree views where the second tree view was created because of a drag.  The second tree view is not created through new.
	  /// </summary>
	  F1_F2_D,
	  /// <summary>
	  /// Drag to create the second tree view and then the first tree view has a member selected.  Still move balance needed but no
	  /// more moves available.
	  /// </summary>
	  F1_F2_D_NM,
	  /// <summary>
	  /// Two tree views with a drag second tree view and both have a member selected and there are moving reaons present in 
	  /// the second view
	  /// </summary>
	  F1_TS_F2_D,
	  /// <summary>
	  /// Two tree views with the second tree view being created by drag and have a member selected and there are no moving 
	  /// reasons present.
	  /// </summary>
	  F1_TS_F2_D_NM,
	  /// <summary>
	  /// Two tree views with the second tree view being created by drag and have a member selected and there are two moving 
	  /// reasons present and a request to clear one of them in the second view
	  /// </summary>
	  F1_TS_F2_D_NV1,
	  /// <summary>
	  /// Two tree views with the second tree view being created by drag and have a member selected and there are one moving 
	  /// reason present and a request to clear one of them in the second view
	  /// </summary>
	  F1_TS_F2_D_NM_NV1,
	  /// <summary>
	  /// Two tree views with the first tree view being created by drag
	  /// </summary>
	  F1_F2_D_TS,
	  /// <summary>
	  /// Two tree views with the first tree view being created by drag and the alternate member is selectd in the first view but
	  /// no fam balance moves that are available
	  /// </summary>
	  F1_F2_D_TS_NM,
	  /// <summary>
	  /// Two tree views with the first tree view being created by drag and the alternate member is selectd in the first view but
	  /// fam balance moves that are present.  Clear legend has two moving reasons present in the second tree view.
	  /// </summary>
	  F1_F2_D_TS_NV2,
	  /// <summary>
	  /// Two tree views with the first tree view being created by drag and the alternate member is selectd in the first view but
	  /// fam balance moves that are present and no more available.  Clear legend has two moving reasons present in the second tree view.
	  /// </summary>
	  F1_F2_D_TS_NM_NV2,
	  /// <summary>
	  /// Two tree views with the second tree view being selected with a member and pulled to the right but the Merge balances is not
	  /// selected and finishing is allowed. 
	  /// </summary>
	  F1_F2_NF,
	  /// <summary>
	  /// Two tree views with the second tree view with a member and the first tree view with a chosen member.  Finishing is allowed but merge balance
	  /// needed to be selected.
	  /// </summary>
	  F1_TS_F2_NF,
	  /// <summary>
	  /// Two tree views with the second tree view with a member and the first tree view with a chosen member.  Finishing is now allowed but merge balance
	  /// needed to be selected and only one moving reason exists in the second tree view.
	  /// </summary>
	  F1_TS_F2_NF_NV1,
	  /// <summary>
	  /// Two tree views with the second tree view with a member and the first tree view with a chosen member.  Finishing is allowed and the merge balance
	  /// is selected in the second tree view.  The reason is merge balances and the new val is now to a member that is selected in the first tree view.
	  /// </summary>
	  F1_F2_NF_S_TS,
	  /// <summary>
	  /// Two tree views with the second tree view with a member and the first tree view with a chosen member.  Finishing is allowed and the merge balance
	  /// needed to be selected in the first tree view.  The reason is merge balances and the new val is now to a member that is selected in the second tree view.
	  /// </summary>
	  F1_F2_NF_M_TS,
	  /// <summary>
	  /// This state is a final state in which the code can accept one member from the first tree view and perform a carry over fam balance
	  /// to into a new patient profile in the second tree. The method execution method can run and the code will initiate
	  /// a new patient profile.
	  /// </summary>
	  FINAL
	  }
  }
