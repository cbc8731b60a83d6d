/*
 * Drives which buttons and panels are enabled on a two-family editing form, as a finite-state
 * machine. EventChange takes the current state by ref and dispatches to one Handle method. That
 * handler reads the event and the tile counts, writes the next state back through the ref
 * parameter, and returns an IFormStatusDto built by one of the Set*_State helpers. The class keeps
 * no per-form data, so the caller owns the state variable, must pass the same one back on every
 * call, and starts it at INITIAL. Most two-family transitions delegate to SetMoveOrMerge, which
 * picks the target from the member limit, the open-claims flag, the selections and a dirty flag.
 * An event a state does not handle leaves the state unchanged and returns a FormStatusDto with
 * nothing set by this class.
 */
using FamilyEdit.Interfaces;
using FamilyEdit.DTO;

namespace FamilyEdit.Business
{
	/// <summary>
	/// Has no instance fields, so every transition depends only on the arguments. One instance can
	/// serve several forms, provided each form keeps its own EditFamilyCtlState.
	/// </summary>
	public class EditFamilyStatesManager : IEditFamilyStates
	{
		/// <summary>
		/// Upper bound on the combined tile count of both families for a merge to be allowed.
		/// CanMergeFamilies compares the sum inclusively, so a total of exactly 18 still permits
		/// merging. As a public const, its value is compiled into any other assembly that reads it,
		/// so changing it means rebuilding those callers.
		/// </summary>
		public const int MAX_FAMILY_MEMBERS = 18;

		#region Interface Implementation

		/// <summary>
		/// Entry point for every UI event; only state is written. The handlers treat the counts as
		/// the form's current values after the event. For example, HandleF1_TS reads
		/// f1TilesSelected == 0 on a select event as the last selection being removed.
		/// hasOpenClaimsSelected is not passed to the two NF selection handlers.
		/// </summary>
		public IFormStatusDto EventChange(
			ref EditFamilyCtlState state,
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount,
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			// Dispatches on the current state only; each handler interprets the event itself.
			// FINAL has no case, so once FINAL is reached every later call takes the default
			// branch and the state stays FINAL.
			switch (state)
			{
				case EditFamilyCtlState.INITIAL:
					// INITIAL ignores the event and the counts, so the first call of any kind
					// moves the machine to F1.
					return (HandleINITIAL (ref state));

				case EditFamilyCtlState.F1:
					return (HandleF1 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS:
					return (HandleF1_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_NV1:
					// F1_TS_NV1 shares HandleF1_TS, so both states respond to the same events in
					// the same way.
					return (HandleF1_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2:
					return (HandleF1_F2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_NM:
					return (HandleF1_F2_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2:
					return (HandleF1_TS_F2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_NM:
					return (HandleF1_TS_F2_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_NV1:
					return (HandleF1_TS_F2_NV1 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_NM_NV1:
					return (HandleF1_TS_F2_NM_NV1 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_TS:
					return (HandleF1_F2_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_TS_NM:
					return (HandleF1_F2_TS_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_TS_NV2:
					return (HandleF1_F2_TS_NV2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_TS_NM_NV2:
					return (HandleF1_F2_TS_NM_NV2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D:
					return (HandleF1_F2_D (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D_NM:
					return (HandleF1_F2_D_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_D:
					return (HandleF1_TS_F2_D (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_D_NM:
					return (HandleF1_TS_F2_D_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_D_NV1:
					return (HandleF1_TS_F2_D_NV1 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_D_NM_NV1:
					return (HandleF1_TS_F2_D_NM_NV1 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D_TS:
					return (HandleF1_F2_D_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D_TS_NM:
					return (HandleF1_F2_D_TS_NM (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D_TS_NV2:
					return (HandleF1_F2_D_TS_NV2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_D_TS_NM_NV2:
					return (HandleF1_F2_D_TS_NM_NV2 (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_NF:
					return (HandleF1_F2_NF (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_TS_F2_NF:
				// Both NF selection states share one handler, which chooses between them again
				// from the openClaims argument on each F1 tile selection.
				case EditFamilyCtlState.F1_TS_F2_NF_NV1:
					return (HandleF1_TS_F2_NF (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, hasOpenClaimsSelected));

				case EditFamilyCtlState.F1_F2_NF_S_TS:
					// These two handlers take no open-claims argument, so hasOpenClaimsSelected
					// has no effect while the machine is in either of them.
					return (HandleF1_F2_NF_S_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected));

				case EditFamilyCtlState.F1_F2_NF_M_TS:
					return (HandleF1_F2_NF_M_TS (ref state, whatHappened, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected));

				default:
					// Unlisted states, including FINAL, leave st untouched and return a
					// FormStatusDto with none of its properties set here.
					return new FormStatusDto ();
			}
		}

		#endregion Implementation

		/// <summary>
		/// Takes only the state reference. Because it is public, calling it directly also restarts
		/// a form at F1 with the F1 DTO.
		/// </summary>
		public IFormStatusDto HandleINITIAL(ref EditFamilyCtlState st)
		{
			st = EditFamilyCtlState.F1;
			return (SetF1_State());
		}

		/// <summary>
		/// Only the first family is in play. Selecting an F1 tile goes to F1_TS or F1_TS_NV1,
		/// depending on open claims. Choosing a new second family hands off to SetMoveOrMerge with
		/// isDirty false, so the result is one of the clean two-family states. Any other event
		/// keeps F1 and returns a default DTO.
		/// </summary>
		public IFormStatusDto HandleF1 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect) { //Select First Family Tile
				if (hasOpenClaimsSelected) {
					st = EditFamilyCtlState.F1_TS_NV1;
				} else {
					st = EditFamilyCtlState.F1_TS;
				}
				// Both target states use the same DTO builder; only MoveTilesEnabled differs, and
				// it is off when open claims are selected.
				return (SetF1_TS_State (hasOpenClaimsSelected));

			} else if (whatHappened == EditFamilyCtlEvent.F2SelectNew) { //Select New Second Family
					// f2TileCount is whatever the caller reports for the newly chosen family. With
					// 10 tiles in F1 and 9 in the new family, the sum 19 exceeds 18, so
					// SetMoveOrMerge picks an NM state with merge disabled.
					return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// F1 with a selection. F1TileSelect and F1ClearSelected are treated alike, and the outcome
		/// depends only on f1TilesSelected. A clear event therefore leads back to F1 only when it
		/// arrives with a count of zero.
		/// </summary>
		public IFormStatusDto HandleF1_TS (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect || 
				whatHappened == EditFamilyCtlEvent.F1ClearSelected ) { //Select First Available Family Tile
					// No remaining selection drops back to plain F1. For example, deselecting the
					// only selected tile reports 0, and Move is disabled again.
					if (f1TilesSelected == 0) {
						st = EditFamilyCtlState.F1;
						return (SetF1_State());
					}					
					// Any positive count rebuilds the F1_TS DTO, recomputing MoveTilesEnabled from
					// the current open-claims flag.
					st = EditFamilyCtlState.F1_TS;
					return ( SetF1_TS_State(hasOpenClaimsSelected) );
			} 
			else if (whatHappened == EditFamilyCtlEvent.F2SelectNew) { //Select New Second Family
				// A second family chosen while F1 tiles are selected keeps that selection.
				// SetMoveOrMerge checks f1TilesSelected first, so it lands in an F1_TS_F2 variant.
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2) { //Move tiles to second family
				// Moving tiles with no second family chosen enters the NF states. Those are
				// handled only by the NF handlers further down and never pass through
				// SetMoveOrMerge.
				st = EditFamilyCtlState.F1_F2_NF;
				return (SetF1_F2_NF_State());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Both families are shown and nothing is selected or moved yet. Merge ends the machine.
		/// Every other event, including ones other states ignore, is re-evaluated by SetMoveOrMerge
		/// with isDirty false.
		/// </summary>
		public IFormStatusDto HandleF1_F2(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.Merge) { 
					st = EditFamilyCtlState.FINAL;
					// FINAL disables every button. Because EventChange has no FINAL case, no later
					// event changes the state.
					return ( SetFinalState() );
			}
			else { //All other transitions - let SetMoveOrMerge determine the target state
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
		}

		/// <summary>
		/// Has no Merge branch. Every event re-runs SetMoveOrMerge, so the state follows the
		/// current selections and counts. It leaves the NM states once the combined count is 18 or
		/// less.
		/// </summary>
		public IFormStatusDto HandleF1_F2_NM (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{			
			return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
		}

		/// <summary>
		/// F1 tiles selected with merging allowed. Selection changes are re-evaluated as clean
		/// (isDirty false), while a move marks the form dirty.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect || 
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { //Select First Available Family Tile
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2) { //Move tiles from selected family
				// The move goes straight to F1_F2_D without reading the counts. Passing true to
				// SetF1_F2_State turns ResetEnabled on.
				st = EditFamilyCtlState.F1_F2_D;
				return (SetF1_F2_State (true));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Like HandleF1_TS_F2 but merge-blocked, so Merge falls through to a default DTO. A move
		/// keeps the NM form by going to F1_F2_D_NM.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_NM (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect || 
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { //Select First Available Family Tile
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D_NM;
				return (SetF1_F2_NM_State(true));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Open claims are selected, so MoveToFamily2 is not handled; only selection changes and
		/// Merge move the machine.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_NV1 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect || 
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { //Select First Available Family Tile
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Both merge and move are unavailable here. Only selection changes move the machine,
		/// through SetMoveOrMerge with isDirty false.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_NM_NV1 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect || 
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { //Select First Available Family Tile
				return (SetMoveOrMerge (ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Mirror of HandleF1_TS_F2 for a selection in the second family: it accepts the F2
		/// selection events and MoveToFamily1.
		/// </summary>
		public IFormStatusDto HandleF1_F2_TS(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return( SetMoveOrMerge(ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected) );
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D;
				return (SetF1_F2_State (true));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Second-family selection with merge blocked. A move leads to F1_F2_D_NM, and Merge is not
		/// handled.
		/// </summary>
		public IFormStatusDto HandleF1_F2_TS_NM (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return( SetMoveOrMerge(ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected) );
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D_NM;
				return (SetF1_F2_NM_State(true));
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Second-family selection with open claims. MoveToFamily1 is not handled, matching
		/// MoveTilesEnabled false in SetF1_F2_TS_NV2_State.
		/// </summary>
		public IFormStatusDto HandleF1_F2_TS_NV2 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return( SetMoveOrMerge(ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected, false, hasOpenClaimsSelected) );
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Merge is blocked and open claims are selected, so only F2 selection changes are handled.
		/// </summary>
		public IFormStatusDto HandleF1_F2_TS_NM_NV2 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return( SetMoveOrMerge(ref st, f1TileCount, f1TilesSelected, f2TileCount, f2TilesSelected,false, hasOpenClaimsSelected ) );
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty two-family state with nothing selected. Tile selections in either family go to
		/// SetMoveOrMerge with isDirty true, so every state reached from here keeps Reset enabled
		/// until Reset or Merge.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F2TileSelect) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				// Reset depends on the event alone: the counts are not read, and the result is the
				// clean F1_F2 state with ResetEnabled false.
				st = EditFamilyCtlState.F1_F2;
				return (SetF1_F2_State (false));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty, merge-blocked, nothing selected. There is no Merge case, and Reset returns to
		/// F1_F2_NM, so merge stays disabled.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D_NM (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F2TileSelect) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected, 
					true,
					hasOpenClaimsSelected));
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2_NM;
				return (SetF1_F2_NM_State (false));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty state with an F1 selection. Selection changes stay dirty, a further move returns
		/// to F1_F2_D, and Reset returns to the clean F1_F2.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_D (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D;
				return (SetF1_F2_State (true));				
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2;
				return (SetF1_F2_State (false));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Merge-blocked counterpart of HandleF1_TS_F2_D. It has the same transitions except Merge,
		/// and its move and Reset targets are the NM states.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_D_NM (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D_NM;
				return (SetF1_F2_NM_State (true));				
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2_NM;
				return (SetF1_F2_NM_State (false));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty, F1 selection, open claims. No move event is handled, but Merge and Reset are.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_D_NV1 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2;
				return (SetF1_F2_State (false));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty, merge-blocked, with open claims: only F1 selection changes and Reset are handled.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_D_NM_NV1 (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect ||
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { 

				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2_NM;
				return (SetF1_F2_NM_State (false));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty state with an F2 selection. It has the same shape as HandleF1_TS_F2_D, using the
		/// F2 events and MoveToFamily1.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D_TS(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D;
				return (SetF1_F2_State (true));					
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2;
				return (SetF1_F2_State (false));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Merge-blocked version of HandleF1_F2_D_TS; its move and Reset land in NM states, and
		/// Merge is not handled.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D_TS_NM(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect ||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D_NM;
				return (SetF1_F2_NM_State (true));					
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2_NM;
				return (SetF1_F2_NM_State (false));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty, F2 selection, open claims. It handles selection changes, MoveToFamily1, Reset and
		/// Merge.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D_TS_NV2(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) { //Move tiles from selected family
				st = EditFamilyCtlState.F1_F2_D;
				return (SetF1_F2_State (true));					
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1_F2;
				return (SetF1_F2_State (false));
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Dirty, merge-blocked, open claims, F2 selection: only selection changes and Reset are
		/// handled.
		/// </summary>
		public IFormStatusDto HandleF1_F2_D_TS_NM_NV2(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaimsSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect ||
				whatHappened == EditFamilyCtlEvent.F2ClearSelected) { 
				return (SetMoveOrMerge( 
					ref st, 
					f1TileCount, 
					f1TilesSelected, 
					f2TileCount, 
					f2TilesSelected,
					true,
					hasOpenClaimsSelected ));
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				// Like the other NM resets, this one goes to F1_F2_NM, so merge stays disabled
				// after a reset from this state.
				st = EditFamilyCtlState.F1_F2_NM;
				return (SetF1_F2_NM_State (false));
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Entry of the NF states, reached by moving tiles from F1 before any second family is
		/// chosen. These handlers never call SetMoveOrMerge, so the member limit is not checked
		/// here. Every NF DTO has ResetEnabled true and MergeEnabled false.
		/// </summary>
		public IFormStatusDto HandleF1_F2_NF (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool hasOpenClaims)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect) { //Select First Available Family Tile
				// The state and the DTO both follow hasOpenClaims. With open claims the target is
				// F1_TS_F2_NF_NV1 and Move is disabled. The selection count is not read on this
				// first selection.
				st = hasOpenClaims ? EditFamilyCtlState.F1_TS_F2_NF_NV1 : EditFamilyCtlState.F1_TS_F2_NF;
				return (SetF1_TS_F2_NF_State(hasOpenClaims));

			} else if (whatHappened == EditFamilyCtlEvent.F2TileSelect ) { //Select First Available New Family Tile
				// Selecting a tile in the new family always goes to the single-selection state;
				// f2TilesSelected is not read on this first selection.
				st = EditFamilyCtlState.F1_F2_NF_S_TS;
				return (SetF1_F2_NF_S_TS_State());

			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				// Reset from the NF states goes back to F1, the state before the second family
				// existed, not to a two-family state.
				st = EditFamilyCtlState.F1;
				return (SetF1_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// F1 selection within the NF states. Here F1ClearSelected is grouped with MoveToFamily2
		/// rather than with F1TileSelect, and both return to F1_F2_NF without reading the counts.
		/// </summary>
		public IFormStatusDto HandleF1_TS_F2_NF (
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected,
			bool openClaims)
		{
			if (whatHappened == EditFamilyCtlEvent.F1TileSelect) { //Change First Family Tile selection
				// A select event that leaves zero selected, such as toggling off the last F1 tile,
				// falls back to F1_F2_NF.
				if (f1TilesSelected == 0) {
					st = EditFamilyCtlState.F1_F2_NF;
					return (SetF1_F2_NF_State());
				}
				st = openClaims ? EditFamilyCtlState.F1_TS_F2_NF_NV1 : EditFamilyCtlState.F1_TS_F2_NF;
				return (SetF1_TS_F2_NF_State(openClaims));
			} else if (whatHappened == EditFamilyCtlEvent.MoveToFamily2 ||
				whatHappened == EditFamilyCtlEvent.F1ClearSelected) { //Move tiles to second family
				st = EditFamilyCtlState.F1_F2_NF;
				return (SetF1_F2_NF_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1;
				return (SetF1_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Exactly one tile is selected in the new family. This is the only state whose DTO enables
		/// SetHofH. MoveToFamily1 and a clear both return to F1_F2_NF.
		/// </summary>
		public IFormStatusDto HandleF1_F2_NF_S_TS(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect) {
				// On F2TileSelect the next state follows the count: 0 returns to F1_F2_NF, and any
				// other count goes to F1_F2_NF_M_TS.
				if (f2TilesSelected == 0) {
					st = EditFamilyCtlState.F1_F2_NF;
					return (SetF1_F2_NF_State());
				} else {
					st = EditFamilyCtlState.F1_F2_NF_M_TS;
					return (SetF1_F2_NF_M_TS_State());
				}

			} else if (whatHappened == EditFamilyCtlEvent.F2ClearSelected) {
				st = EditFamilyCtlState.F1_F2_NF;
				return (SetF1_F2_NF_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1;
				return (SetF1_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}
			else if (whatHappened == EditFamilyCtlEvent.MoveToFamily1) {
				st = EditFamilyCtlState.F1_F2_NF;
				return (SetF1_F2_NF_State());
			}
			return new FormStatusDto ();
		}

		/// <summary>
		/// Several tiles are selected in the new family. F2TileSelect reclassifies by count:
		/// deselecting one of two leaves 1, returns to F1_F2_NF_S_TS and re-enables SetHofH.
		/// </summary>
		public IFormStatusDto HandleF1_F2_NF_M_TS(
			ref EditFamilyCtlState st, 
			EditFamilyCtlEvent whatHappened,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount, 
			int f2TilesSelected)
		{
			if (whatHappened == EditFamilyCtlEvent.F2TileSelect) {
				if (f2TilesSelected == 0) {
					st = EditFamilyCtlState.F1_F2_NF;
					return (SetF1_F2_NF_State());
				} else if (f2TilesSelected == 1) {
					st = EditFamilyCtlState.F1_F2_NF_S_TS;
					return (SetF1_F2_NF_S_TS_State());
				} else {
					st = EditFamilyCtlState.F1_F2_NF_M_TS;
					return (SetF1_F2_NF_M_TS_State());
				}

			} else if (whatHappened == EditFamilyCtlEvent.F2ClearSelected) {
				st = EditFamilyCtlState.F1_F2_NF;
				return (SetF1_F2_NF_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Reset) { //Reset
				st = EditFamilyCtlState.F1;
				return (SetF1_State());
			}
			else if (whatHappened == EditFamilyCtlEvent.Merge) {
				st = EditFamilyCtlState.FINAL;
				return (SetFinalState());
			}

			return new FormStatusDto ();
		}

		/// <summary>
		/// Chooses among the two-family states. The four branches cover every combination of
		/// canMerge and hasOpenClaims. Within a branch, f1TilesSelected is tested before
		/// f2TilesSelected, so when both are positive the F1 variant wins, and isDirty picks the D
		/// variant. It writes st and returns the matching DTO, passing isDirty through so
		/// ResetEnabled follows it.
		/// </summary>
		public IFormStatusDto SetMoveOrMerge(
			ref EditFamilyCtlState st,
			int f1TileCount,
			int f1TilesSelected, 
			int f2TileCount,
			int f2TilesSelected,
			bool isDirty,
			bool hasOpenClaims)
		{
			// Example: 12 tiles in F1 and 9 in F2 give 21, above 18, so canMerge is false. With no
			// open claims, isDirty true, f1TilesSelected 0 and f2TilesSelected 2, the result is
			// F1_F2_D_TS_NM, with Merge off, Move on and Reset on.
			bool canMerge = CanMergeFamilies (f1TileCount, f2TileCount);

			if (!canMerge && hasOpenClaims) { //Merge is disabled by too many members and possible error due to open claims
				if (f1TilesSelected > 0) {
					st = isDirty ? EditFamilyCtlState.F1_TS_F2_D_NM_NV1 : EditFamilyCtlState.F1_TS_F2_NM_NV1;
					return ( SetF1_TS_F2_NM_NV1_State (isDirty) );
				}
				else if (f2TilesSelected > 0) {
					st = isDirty ? EditFamilyCtlState.F1_F2_D_TS_NM_NV2 : EditFamilyCtlState.F1_F2_TS_NM_NV2;
					return ( SetF1_F2_TS_NM_NV2_State(isDirty) );
				} else {
					// With nothing selected, open claims have no visible effect: this case
					// produces the same state and DTO as the matching case of the next branch.
					st = isDirty ?  EditFamilyCtlState.F1_F2_D_NM :  EditFamilyCtlState.F1_F2_NM;
					return ( SetF1_F2_NM_State(isDirty) );
				}

			} else if (!canMerge && !hasOpenClaims) { //Merge is disabled by too many members
				if (f1TilesSelected > 0) {
					st = isDirty ?  EditFamilyCtlState.F1_TS_F2_D_NM : EditFamilyCtlState.F1_TS_F2_NM;
					return ( SetF1_TS_F2_NM_State(isDirty) );
				}
				else if (f2TilesSelected > 0) {
					st = isDirty ? EditFamilyCtlState.F1_F2_D_TS_NM :  EditFamilyCtlState.F1_F2_TS_NM;
					return ( SetF1_F2_TS_NM_State(isDirty) );
				} else {
					st = isDirty ?  EditFamilyCtlState.F1_F2_D_NM :  EditFamilyCtlState.F1_F2_NM;
					return ( SetF1_F2_NM_State(isDirty) );
				}
			} else if (canMerge && hasOpenClaims) {  //Error due to open claims 
				if (f1TilesSelected > 0) {
					st = isDirty ?  EditFamilyCtlState.F1_TS_F2_D_NV1 : EditFamilyCtlState.F1_TS_F2_NV1;
					return ( SetF1_TS_F2_NV1_State(isDirty) );
				}
				else if (f2TilesSelected > 0) {
					st = isDirty ?  EditFamilyCtlState.F1_F2_D_TS_NV2 : EditFamilyCtlState.F1_F2_TS_NV2;
					return ( SetF1_F2_TS_NV2_State(isDirty) );
				} else {
					// Open claims only affect moving tiles, so with nothing selected the result
					// equals the no-claims case below.
					st = isDirty ?  EditFamilyCtlState.F1_F2_D : EditFamilyCtlState.F1_F2;
					return ( SetF1_F2_State (isDirty) );
				}
			} else if (canMerge && !hasOpenClaims) {  
				if (f1TilesSelected > 0) {
					st = isDirty ?  EditFamilyCtlState.F1_TS_F2_D : EditFamilyCtlState.F1_TS_F2;
					return ( SetF1_TS_F2_State(isDirty) );
				}
				else if (f2TilesSelected > 0) {
					st = isDirty ?  EditFamilyCtlState.F1_F2_D_TS : EditFamilyCtlState.F1_F2_TS;
					// hasOpenClaims is false in this branch, so the DTO built here always has Move
					// enabled.
					return ( SetF1_F2_TS_State(isDirty, hasOpenClaims) );
				} else {
					st = isDirty ? EditFamilyCtlState.F1_F2_D : EditFamilyCtlState.F1_F2;
					return ( SetF1_F2_State (isDirty) );
				}
			} 

			return new FormStatusDto ();
		}

		/// <summary>
		/// Inclusive limit on the total: 9 + 9 = 18 allows merging, while 10 + 9 = 19 does not.
		/// Selection counts play no part.
		/// </summary>
		private bool CanMergeFamilies (int f1TileCount, int f2TileCount)
		{
			return (f1TileCount + f2TileCount) <= MAX_FAMILY_MEMBERS;
		}

		#region Private GUI Setters


		/// <summary>
		/// Each setter returns a new DTO and assigns the same ten properties, so no value carries
		/// over from the previous event. In F1 only first-panel selection and choosing a new second
		/// family are enabled.
		/// </summary>
		public IFormStatusDto SetF1_State()
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = false, 
				F2SelectNewFamilyEnabled = true, 
				MoveTilesEnabled = false, 
				MoveTilesText = "Move >>", 
				MergeEnabled = false, 
				ResetEnabled = false,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// MoveTilesEnabled is the only value that depends on open claims; the text reads "Move
		/// &gt;&gt;" for moves from F1 towards F2.
		/// </summary>
		private IFormStatusDto SetF1_TS_State(bool hasOpenClaims)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false, 
				F2SelectNewFamilyEnabled = true,
				MoveTilesEnabled = !hasOpenClaims,
				MoveTilesText = "Move >>",
				MergeEnabled = false, 
				ResetEnabled = false,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// Two-family rest state: Merge on, both panels selectable, Reset following isDirty.
		/// </summary>
		private IFormStatusDto SetF1_F2_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "Move >>",
				MergeEnabled = true,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// F1 selection with merge allowed. The F2 panel is locked while F1 tiles are selected, and
		/// Move is on because SetMoveOrMerge uses SetF1_TS_F2_NV1_State for the open-claims case.
		/// </summary>
		private IFormStatusDto SetF1_TS_F2_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = true,
				MoveTilesText = "Move >>",
				MergeEnabled = true,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// The text flips to "&lt;&lt; Move" because an F2 selection moves towards F1, and the F1
		/// panel is locked meanwhile.
		/// </summary>
		private IFormStatusDto SetF1_F2_TS_State(bool isDirty, bool hasOpenClaims)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = !hasOpenClaims,
				MoveTilesText = "<< Move",
				MergeEnabled = true,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Same as SetF1_F2_TS_State with no open claims, except that MergeEnabled is false.
		/// </summary>
		private IFormStatusDto SetF1_F2_TS_NM_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = true,
				MoveTilesText = "<< Move",
				MergeEnabled = false,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Merge-blocked rest state. Beyond panel selection, only Reset can be enabled, and only
		/// when the form is dirty.
		/// </summary>
		private IFormStatusDto SetF1_F2_NM_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false,  
				F2ClearAllEnabled = false, 
				F2SelectNewFamilyEnabled = false,  
				MoveTilesEnabled = false, 
				MoveTilesText = "Move >>", 
				MergeEnabled = false,  
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Open claims in the F2 selection: Move is off while Merge stays on.
		/// </summary>
		private IFormStatusDto SetF1_F2_TS_NV2_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "<< Move",
				MergeEnabled = true,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Open claims in the F1 selection: Move is off, Merge stays on and the F2 panel is locked.
		/// </summary>
		private IFormStatusDto SetF1_TS_F2_NV1_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "Move >>",
				MergeEnabled = true,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}



		/// <summary>
		/// F1 selection with merge blocked: Merge is off and Move is on.
		/// </summary>
		private IFormStatusDto SetF1_TS_F2_NM_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = true,
				MoveTilesText = "Move >>",
				MergeEnabled = false,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// Merge and Move are both off. Only clearing the F1 selection and, when dirty, Reset
		/// remain.
		/// </summary>
		private IFormStatusDto SetF1_TS_F2_NM_NV1_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "Move >>",
				MergeEnabled = false,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// F2 counterpart of SetF1_TS_F2_NM_NV1_State, with Merge and Move both off.
		/// </summary>
		private IFormStatusDto SetF1_F2_TS_NM_NV2_State(bool isDirty)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "<< Move",
				MergeEnabled = false,
				ResetEnabled = isDirty,
				SetHofHEnabled = false,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// NF rest state. Reset is always on, since the NF setters take no dirty flag.
		/// </summary>
		private static IFormStatusDto SetF1_F2_NF_State()
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = false, 
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false, 
				MoveTilesText = "Move >>",
				MergeEnabled = false, 
				ResetEnabled = true,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// MoveTilesEnabled follows the open-claims flag, as in SetF1_TS_State, and Reset is always
		/// on.
		/// </summary>
		private static IFormStatusDto SetF1_TS_F2_NF_State(bool openClaims)
		{
			return new FormStatusDto {
				F1ClearAllEnabled = true, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false, 
				MoveTilesEnabled = !openClaims, 
				MoveTilesText = "Move >>",
				MergeEnabled = false, 
				ResetEnabled = true,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = false
			};
		}

		/// <summary>
		/// The only setter that enables SetHofH; it is used while exactly one tile of the new
		/// family is selected.
		/// </summary>
		private static IFormStatusDto SetF1_F2_NF_S_TS_State()
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = true,
				MoveTilesText = "<< Move",
				MergeEnabled = false, 
				ResetEnabled = true,
				SetHofHEnabled = true,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Same as the single-selection DTO except that SetHofH is off.
		/// </summary>
		private static IFormStatusDto SetF1_F2_NF_M_TS_State()
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = true,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = true,
				MoveTilesText = "<< Move",
				MergeEnabled = false,
				ResetEnabled = true,
				SetHofHEnabled = false,
				F1PanelCanSelect = false,
				F2PanelCanSelect = true
			};
		}

		/// <summary>
		/// Every button is disabled, but both panels still report that they can be selected.
		/// </summary>
		private IFormStatusDto SetFinalState()
		{
			return new FormStatusDto {
				F1ClearAllEnabled = false, 
				F2ClearAllEnabled = false,
				F2SelectNewFamilyEnabled = false,
				MoveTilesEnabled = false,
				MoveTilesText = "Move >>", 
				MergeEnabled = false, 
				ResetEnabled = false,
				SetHofHEnabled = false,
				F1PanelCanSelect = true,
				F2PanelCanSelect = true
			}; 
		}
		#endregion Private GUI Setters
	}
}
