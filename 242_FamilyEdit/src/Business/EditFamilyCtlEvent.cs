namespace FamilyEdit.Business
  {
	/// <summary>
	/// This file contains the event that causes the state in the EditFamilyCtlsStateHandler to change state.
	/// </summary>	
	/// <seealso cref="EditFamilyCtlsStateHandler"/>
	/// <seealso cref="EditFamilyCtlState"/>
	public enum EditFamilyCtlEvent
	  {
	  /// <summary>
	  /// As in F1 (Family 1) gets setup.
	  /// </summary>
	  InitialLoad,
	  /// <summary>
	  /// This is the Add button in the second tree view
	  /// </summary>
	  F2SelectNew,
	  /// <summary>
	  /// This is member of the first tree view that is clicked
	  /// </summary>
	  F1TileSelect,
	  /// <summary>
	  /// This is a member of the second tree view that is clicked
	  /// </summary>
	  F2TileSelect,
	  /// <summary>
	  /// This comes from the Clear button on the first tree view
	  /// </summary>
	  F1ClearSelected,
	  /// <summary>
	  /// This comes from the clear button on the second tree view
	  /// </summary>
	  F2ClearSelected,
	  /// <summary>
	  /// This is for move to 1 button click.
	  /// </summary>
	  MoveToFamily1,
	  /// <summary>
	  /// This is for move to 2 button click.
	  /// </summary>
	  MoveToFamily2,
	  /// <summary>
	  /// The Merge button has been pressed.
	  /// </summary>
	  Merge,
	  /// <summary>
	  /// The ESC key has been pressed.  Cancel!
	  /// </summary>
	  Reset
	  }
  }
