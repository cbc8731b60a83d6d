/*
 * Builds the mesh groups that draw a bridge or implant on a tooth, maps canvas paint types to the
 * types kept by persistence and to fill styles, and saves teeth the user moved or rotated.
 * AddToothAdornment takes the crown and root meshes of a tooth from theView's scene graph, adds
 * bridge and implant meshes from m_bridgeList and m_implantList, places them for the current
 * level, and stores the group in the arch or 3D view's scene graph. GetTreatmentFillType runs the
 * IsPaintType predicates in a fixed order. WriteRotMoveRecord reads the change lists and
 * m_toothPositions, inserts or updates a ToothPlacementRecord per tooth by asking
 * ToothRotationRecordExists, then clears the lists and calls SetDefaultToothPos_Rots.
 */
using System;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Rallato.SaveBehaviors;
using Rallato.Chart.Paint;
using Rallato.Persist;

using Rallato.PORep.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine3D
{
	public partial class World
	{
		/// <summary>
		/// Draws an object on the tooth.
		/// </summary>
		/// <param name="toothNumber">tooth number to add object to on screen graph</param>
		/// <param name="type">whether object is Crown, Root, Bridge, IMPLANT_SCREW, or IMPLANT_BLADE</param>
		/// <param name="device">ptr to direct3d device</param>
		/// <param name="arch">not necessary, can determine from tooth number</param>
		/// <param name="status">overall chart status (completed, tp, pending, etc.)</param>
		internal void AddToothAdornment(int toothNumber, Etooth_Adornments type, Microsoft.DirectX.Direct3D.Device device, EArch arch, Rallato.Common.Progress.EChartStatus status)
		{
			// Every case adds the tooth's crown and root first, so indexes 0 and 1 always hold
			// those two meshes and later indexes follow the order of the Add calls below; an index
			// is only valid after that many Add calls.
			MeshGroup meshgroup = new MeshGroup(device, 6);

			switch( type )
			{
				// A bridge group holds crown, root and, in a Permanent or Mixed view, one bridge
				// mesh built from m_bridgeList at index 2.
				case Etooth_Adornments.BRIDGE:
					// Tooth numbers are 1-based while scene graph slots are 0-based, so tooth 7
					// reads slot 6; element 0 of the slot is the crown and element 1 the root.
					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][0]);
					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][1]);
					if (m_toothTypes == EToothView.Permanent ||
						 m_toothTypes == EToothView.Mixed)
					{
						// Teeth below MAXILLARY_MAX_NUM use bridge index toothNumber-1; the teeth
						// equal to NUM_PERM_TEETH/2 and NUM_PERM_TEETH get no bridge mesh; any
						// other tooth uses toothNumber-2, one slot lower than its own number.
						if (toothNumber < MAXILLARY_MAX_NUM)
							meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-1]));
						else if (toothNumber == (NUM_PERM_TEETH/2) ||
							toothNumber == NUM_PERM_TEETH)
						{}  // do nothing...
						else
							meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-2]));
					}

					// The bridge location follows the same index rule as the Add above, read from
					// Bridge3DPerms in the 3D level or BridgeArchPerms in the arch level; any
					// other level leaves the new bridge mesh where it was built.
					if (m_currentLevel == ELevel.ThreeDView)
					{
						if (m_toothTypes == EToothView.Permanent ||
							 m_toothTypes == EToothView.Mixed)
						{
							if (toothNumber < MAXILLARY_MAX_NUM)
								meshgroup[2].Location = Bridge3DPerms[toothNumber-1];
							else if (toothNumber == (NUM_PERM_TEETH/2) ||
								toothNumber == NUM_PERM_TEETH)
							{}  //do nothing...
							else
								meshgroup[2].Location = Bridge3DPerms[toothNumber-2];
						}
					}
					else if (m_currentLevel == ELevel.ArchView)
					{
						if (m_toothTypes == EToothView.Permanent ||
							 m_toothTypes == EToothView.Mixed)
						{
							if (toothNumber < MAXILLARY_MAX_NUM)
								meshgroup[2].Location = BridgeArchPerms[toothNumber-1];
							else if (toothNumber == (NUM_PERM_TEETH/2) ||
								toothNumber == NUM_PERM_TEETH)
							{}  // do nothing...
							else
								meshgroup[2].Location = BridgeArchPerms[toothNumber-2];
						}
					}

					// Index 2 is touched only for teeth other than MAXILLARY_MAX_NUM and
					// NUM_PERM_TEETH; for those two the crown, root and bridge types are not set
					// here.
					if (toothNumber != MAXILLARY_MAX_NUM &&
						 toothNumber != NUM_PERM_TEETH)
					{
						meshgroup[2].Hide = false;
						meshgroup[2].ToothRemoved = false;
						meshgroup[0].Type = Etooth_Adornments.CROWN;
						meshgroup[1].Type = Etooth_Adornments.ROOT;
						meshgroup[2].Type = Etooth_Adornments.BRIDGE;
						// Only the bridge mesh takes the chart status passed in; the crown and
						// root are left with whatever status they already carry.
						meshgroup[2].TP_or_Completed = status;
					}

					break;
				
				// A screw implant group ends as crown, root, bridge and screw at indexes 0 to 3,
				// with only the screw drawn.
				case  Etooth_Adornments.IMPLANT_SCREW:

					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][0]);
					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][1]);
					// Same bridge index rule with literal bounds: tooth 5 uses m_bridgeList[4],
					// tooth 16 uses [14], tooth 20 uses [18], and tooth 32 uses [29].
					if (toothNumber < 16)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-1]));
					else if (toothNumber < 32)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-2]));
					else if (toothNumber == 32)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber - 3]));
					// The screw comes from m_implantList slot 0 for the top arch and slot 1 for
					// the bottom; it lands at index 3 only because the bridge was added before it.
					if (arch == EArch.TOP)
						meshgroup.Add(new MeshObject(m_implantList[0]));
					else if (arch == EArch.BOTTOM)
						meshgroup.Add(new MeshObject(m_implantList[1]));

					// Crown, root and bridge are hidden so only the implant shows; ToothRemoved is
					// cleared on the screw so it is drawn as present.
					meshgroup[0].Hide = true;
					meshgroup[1].Hide = true;
					meshgroup[2].Hide = true;
					meshgroup[3].ToothRemoved = false;
					meshgroup[3].Hide = false;

					if (m_currentLevel == ELevel.ThreeDView)
					{
						// Tooth 20 takes Bridge3DPerms[18]; teeth 16 and 32 keep the bridge mesh's
						// own location, and the bridge stays hidden either way.
						if (toothNumber < 16)
							meshgroup[2].Location = Bridge3DPerms[toothNumber-1];
						else if (toothNumber == 16 || toothNumber == 32)
						{}  // do nothing...
						else
							meshgroup[2].Location = Bridge3DPerms[toothNumber-2];
						// In the 3D level a Permanent view puts the screw at the tooth's
						// ThreeDPerms point, a Mixed view uses ThreeDMixed shifted on Z, and any
						// other view type leaves the screw location unset.
						if (m_toothTypes == EToothView.Permanent)
							meshgroup[3].Location = ThreeDPerms[toothNumber-1];
						else if (m_toothTypes == EToothView.Mixed)
						{
							// Vector3 is a value type, so lowering Z on this local value leaves
							// the ThreeDMixed entry itself unchanged.
							Vector3 v3Temp = ThreeDMixed[toothNumber-1];
							v3Temp.Z -= PERM_ARCH_FROM3D_FUDGE;
							meshgroup[3].Location = v3Temp;
						}
					}
					else if (m_currentLevel == ELevel.ArchView)
					{
						if (toothNumber < 16)
							meshgroup[2].Location = BridgeArchPerms[toothNumber-1];
						else if (toothNumber == 16 || toothNumber == 32)
						{}  // do nothing...
						else
							meshgroup[2].Location = BridgeArchPerms[toothNumber-2];
						// The arch level places the screw at the tooth's ArchPerms point whatever
						// the view type.
						meshgroup[3].Location = ArchPerms[toothNumber-1];
					}

					// Types are set by index, so the member at index 3 is tagged as the screw
					// regardless of which arch slot its mesh came from.
					meshgroup[0].Type = Etooth_Adornments.CROWN;
					meshgroup[1].Type = Etooth_Adornments.ROOT;
					meshgroup[2].Type = Etooth_Adornments.BRIDGE;
					meshgroup[3].Type = Etooth_Adornments.IMPLANT_SCREW;

					break;
				
				// A blade implant group holds five members: crown, root, bridge, screw and blade,
				// with only the blade drawn.
				case Etooth_Adornments.IMPLANT_BLADE:

					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][0]);
					meshgroup.Add((theView.m_sceneGraph[0] as toothGroup)[toothNumber-1][1]);
					if (toothNumber < 16)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-1]));
					else if (toothNumber < 32)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber-2]));
					else if (toothNumber == 32)
						meshgroup.Add(new MeshObject(m_bridgeList[toothNumber - 3]));
				
					// The screw is still added, from slot 0 or 1, so the blade falls at index 4;
					// the blade itself comes from slot 2 for the top arch and slot 3 for the
					// bottom.
					if (arch == EArch.TOP)
						meshgroup.Add(new MeshObject(m_implantList[0]));
					else if (arch == EArch.BOTTOM)
						meshgroup.Add(new MeshObject(m_implantList[1]));
					if (arch == EArch.TOP)
						meshgroup.Add(new MeshObject(m_implantList[2]));
					else if (arch == EArch.BOTTOM)
						meshgroup.Add(new MeshObject(m_implantList[3]));

					// The screw is hidden along with crown, root and bridge, yet it is still
					// placed below, so the screw and the blade share one location.
					meshgroup[0].Hide = true;
					meshgroup[1].Hide = true;
					meshgroup[2].Hide = true;
					meshgroup[3].Hide = true;
					meshgroup[4].Hide = false;
					meshgroup[4].ToothRemoved = false;

					if (m_currentLevel == ELevel.ThreeDView)
					{
						if (toothNumber < 16)
							meshgroup[2].Location = Bridge3DPerms[toothNumber-1];
						else if (toothNumber == 16 || toothNumber == 32)
						{}  // do nothing...
						else
							meshgroup[2].Location = Bridge3DPerms[toothNumber-2];
						// Both implant members take the same point, ThreeDPerms for Permanent and
						// the Z-shifted ThreeDMixed value for Mixed; other view types leave both
						// unset.
						if (m_toothTypes == EToothView.Permanent)
						{
							meshgroup[3].Location = ThreeDPerms[toothNumber-1];
							meshgroup[4].Location = ThreeDPerms[toothNumber-1];
						}
						else if (m_toothTypes == EToothView.Mixed)
						{
							Vector3 v3Temp = ThreeDMixed[toothNumber-1];
							v3Temp.Z -= PERM_ARCH_FROM3D_FUDGE;
							meshgroup[3].Location = v3Temp;
							meshgroup[4].Location = v3Temp;
						}
					}
					else if (m_currentLevel == ELevel.ArchView)
					{
						if (toothNumber < 16)
							meshgroup[2].Location = BridgeArchPerms[toothNumber-1];
						else if (toothNumber == 16 || toothNumber == 32)
						{}  // do nothing...
						else
							meshgroup[2].Location = BridgeArchPerms[toothNumber-2];
						// In the arch level both implant members sit at ArchPerms for the tooth.
						meshgroup[3].Location = ArchPerms[toothNumber-1];
						meshgroup[4].Location = ArchPerms[toothNumber-1];
					}

					meshgroup[0].Type = Etooth_Adornments.CROWN;
					meshgroup[1].Type = Etooth_Adornments.ROOT;
					meshgroup[2].Type = Etooth_Adornments.BRIDGE;
					meshgroup[3].Type = Etooth_Adornments.IMPLANT_SCREW;
					meshgroup[4].Type = Etooth_Adornments.IMPLANT_BLADE;
				
					break;
			}

			// Every member takes the tooth number held by the crown at index 0, so the bridge and
			// implant meshes built from the shared lists report the same tooth as the crown they
			// sit on.
			for( int i = 0; i < meshgroup.m_group.Count; ++i)
				meshgroup[i].m_toothNumber = meshgroup[0].m_toothNumber;

			// The finished group replaces this tooth's slot in the scene graph of the view for the
			// current level; at any other level the group is built but not stored.
			if (m_currentLevel == ELevel.ArchView)
				(this.archView.m_sceneGraph[0] as toothGroup)[toothNumber-1] = meshgroup;
			else if (m_currentLevel == ELevel.ThreeDView)
				(this.threeDview.m_sceneGraph[0] as toothGroup)[toothNumber-1] = meshgroup;
		}

		/// <summary>
		/// Converts the PaintType of a canvas item into a PaintType compatible with Persist.
		/// </summary>
		/// <param name="paintType">The canvas item PaintType to convert.</param>
		/// <returns>The converted PaintType, or the current PaintType if not applicable.</returns>
		private Rallato.Common.Mouth.EPaintType MapPaintTypeToDBPaintType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// Every case below assigns newPaintType, so its starting value is never returned.
			Rallato.Common.Mouth.EPaintType newPaintType = new Rallato.Common.Mouth.EPaintType();
            
			switch (paintType)
			{
				// All canvas extraction marks, the X, the line and the optional one, are stored as
				// the single DISCOVERED_EXTRACTION type.
				case Rallato.Common.Mouth.EPaintType.PaintX:
				case Rallato.Common.Mouth.EPaintType.EXTRACTION_LINE:
				case Rallato.Common.Mouth.EPaintType.EXTRACTION_OPTIONAL:
					newPaintType = Rallato.Common.Mouth.EPaintType.DISCOVERED_EXTRACTION;
					break;

				// Types persistence keeps as they are are listed case by case, though the default
				// branch would return them unchanged too.
				case Rallato.Common.Mouth.EPaintType.PaintArtificialCrown:
					newPaintType = Rallato.Common.Mouth.EPaintType.PaintArtificialCrown;
					break;

				case Rallato.Common.Mouth.EPaintType.FULLCROWN_OUTLINE:
					newPaintType = Rallato.Common.Mouth.EPaintType.FULLCROWN_OUTLINE;
					break;

				case Rallato.Common.Mouth.EPaintType.FULLCROWN_HATCHED:
					newPaintType = Rallato.Common.Mouth.EPaintType.FULLCROWN_HATCHED;
					break;

				// Every bridge pontic and retainer variant, hatched or outline, is stored as a
				// plain artificial crown, so the saved type no longer tells pontic from retainer
				// or which fill was drawn.
				case Rallato.Common.Mouth.EPaintType.PaintBridgePontic:
				case Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_HATCHED:
				case Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_OUTLINE:
				case Rallato.Common.Mouth.EPaintType.PaintBridgeRetainerBox:
				case Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_HATCHED:
				case Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_OUTLINE:
					newPaintType = Rallato.Common.Mouth.EPaintType.PaintArtificialCrown;
					break;

				case Rallato.Common.Mouth.EPaintType.ROOT_CANAL_OUTLINE:
					newPaintType = Rallato.Common.Mouth.EPaintType.ROOT_CANAL_OUTLINE;
					break;
				
				case Rallato.Common.Mouth.EPaintType.ROOT_CANAL_HATCHED:
					newPaintType = Rallato.Common.Mouth.EPaintType.ROOT_CANAL_HATCHED;
					break;
				
				case Rallato.Common.Mouth.EPaintType.ROOT_CANAL:
					newPaintType = Rallato.Common.Mouth.EPaintType.ROOT_CANAL;
					break;
				
				// A plain strip crown becomes an artificial crown, while its hatched and outline
				// variants map to the full crown equivalents, so for those two the fill style
				// survives.
				case Rallato.Common.Mouth.EPaintType.STRIP_CROWN:
					newPaintType = Rallato.Common.Mouth.EPaintType.PaintArtificialCrown;
					break;

				case Rallato.Common.Mouth.EPaintType.STRIP_CROWN_HATCHED:
					newPaintType = Rallato.Common.Mouth.EPaintType.FULLCROWN_HATCHED;
					break;

				case Rallato.Common.Mouth.EPaintType.STRIP_CROWN_OUTLINE:
					newPaintType = Rallato.Common.Mouth.EPaintType.FULLCROWN_OUTLINE;
					break;

				// Translucent and unerupted types are all stored as NEUTRAL.
				case Rallato.Common.Mouth.EPaintType.TRANSLUCENT:
				case Rallato.Common.Mouth.EPaintType.PaintUnErupted:
				case Rallato.Common.Mouth.EPaintType.MAXILLARY_UNERUPTED:
					newPaintType = Rallato.Common.Mouth.EPaintType.NEUTRAL;
					break;

				// Any type not listed, such as the implant types or MISSING, passes through
				// unchanged.
				default:
					newPaintType = paintType;
					break;
			} //switch

			return newPaintType;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Bridge Pontic.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Bridge Pontic; false, otherwise.</returns>
		private bool IsPaintTypeBridgePonticType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// Matches the two maxillary pontic fills and the plain canvas pontic; the retainer
			// check below has the same shape for the retainer types.
			if (paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_OUTLINE ||
				paintType == Rallato.Common.Mouth.EPaintType.PaintBridgePontic)
				return true;

			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Bridge Retainer.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Bridge Retainer; false, otherwise.</returns>
		private bool IsPaintTypeBridgeRetainerType(Rallato.Common.Mouth.EPaintType paintType)
		{
			if (paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_OUTLINE ||
				paintType == Rallato.Common.Mouth.EPaintType.PaintBridgeRetainerBox)
				return true;

			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals an Outlined Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals an Outlined Type; false, otherwise.</returns>
		private bool IsPaintTypeOutlinedType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// Five outline variants count here: full crown, root canal, both maxillary bridge
			// parts and strip crown.
			if (paintType == Rallato.Common.Mouth.EPaintType.FULLCROWN_OUTLINE ||
				paintType == Rallato.Common.Mouth.EPaintType.ROOT_CANAL_OUTLINE ||
				paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_OUTLINE ||
				paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_OUTLINE||
				paintType == Rallato.Common.Mouth.EPaintType.STRIP_CROWN_OUTLINE)
				return true;
			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Hatched Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Hatched Type; false, otherwise.</returns>
		private bool IsPaintTypeHatchedType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// EXTRACTION_LINE is in this set as well, so GetTreatmentFillType returns Hatched for
			// it, as it does for the five hatched crown, bridge and root canal types.
			if (paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_PONTIC_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.MAXILLARY_BRIDGE_RETAINER_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.ROOT_CANAL_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.FULLCROWN_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.STRIP_CROWN_HATCHED ||
				paintType == Rallato.Common.Mouth.EPaintType.EXTRACTION_LINE)
				return true;

			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Dotted Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Dotted Type; false, otherwise.</returns>
		private bool IsPaintTypeDottedType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// Only the optional extraction is dotted, so GetTreatmentFillType returns Dotted for
			// nothing else.
			if (paintType == Rallato.Common.Mouth.EPaintType.EXTRACTION_OPTIONAL)
				return true;
			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Hollow Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Hollow Type; false, otherwise.</returns>
		private bool IsPaintTypeHollowType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// MISSING and PERM_ERUPTED both map to no fill at all.
			if (paintType == Rallato.Common.Mouth.EPaintType.MISSING ||
				paintType == Rallato.Common.Mouth.EPaintType.PERM_ERUPTED )
				return true;

			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals a Translucent Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals a Translucent Type; false, otherwise.</returns>
		private bool IsPaintTypeTranslucentType(Rallato.Common.Mouth.EPaintType paintType)
		{
			if (paintType == Rallato.Common.Mouth.EPaintType.TRANSLUCENT)
				return true;
			return false;
		}

		/// <summary>
		/// Verifies if a PaintType equals an Implant Type.
		/// </summary>
		/// <param name="paintType">The PaintType to check.</param>
		/// <returns>True if the PaintType equals an Implant Type; false, otherwise.</returns>
		private bool IsPaintTypeImplantType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// True for both the screw and the blade implant types and for nothing else.
			if ((paintType == Rallato.Common.Mouth.EPaintType.IMPLANT_BLADE) ||
				(paintType == Rallato.Common.Mouth.EPaintType.IMPLANT_SCREW))
				return true;
			return false;
		}

		/// <summary>
		/// Returns a TreatmentFillType based on the PaintType of a Canvas item.
		/// </summary>
		/// <param name="paintType">The PaintType of a Canvas item.</param>
		/// <returns>The appropriate TreatmentFillType.</returns>
		private TreatmentFillType GetTreatmentFillType(Rallato.Common.Mouth.EPaintType paintType)
		{
			// Checks run in this order and the first match wins; the sets as written share no
			// type, so the order only matters if a type is later added to two of them. For example
			// STRIP_CROWN_OUTLINE gives Outlined and EXTRACTION_OPTIONAL gives Dotted.
			if (IsPaintTypeOutlinedType(paintType))
				return TreatmentFillType.Outlined;
			
			if (IsPaintTypeHatchedType(paintType))
				return TreatmentFillType.Hatched;
			
			if (IsPaintTypeDottedType(paintType))
				return TreatmentFillType.Dotted;

			// Hollow types give None rather than a fill.
			if (IsPaintTypeHollowType(paintType))
				return TreatmentFillType.None;

			if (IsPaintTypeTranslucentType(paintType))
				return TreatmentFillType.SolidTranslucent;

			// Any type in none of the sets, such as IMPLANT_SCREW or PaintArtificialCrown, falls
			// through to Solid.
			return TreatmentFillType.Solid;

		}

		/// <summary>
		/// Sets all positions/rotations to their default values.
		/// </summary>
		internal void SetDefaultToothPos_Rots()
		{
			// Only Permanent and Mixed views are reset; in a Primary view m_toothPositions keep
			// their values.
			if (m_toothTypes == EToothView.Permanent)
			{
				// The quaternion (0,0,0,1) is the identity rotation, so every tooth ends unrotated
				// at its default arch location; Quaternion is a value type, so each tooth gets its
				// own value.
				Quaternion temp = new Quaternion(0f, 0f, 0f, 1f);
				// The loop covers NUM_PERM_TEETH entries and assumes m_toothPositions and
				// ArchPerms hold at least that many.
				for (int i = 0; i < NUM_PERM_TEETH; i++)
				{
					(this.m_toothPositions[i] as toothPos).Loc = this.ArchPerms[i];
					(this.m_toothPositions[i] as toothPos).Rot = temp;
				}
			}
			else if (m_toothTypes == EToothView.Mixed)
			{
				// Same reset as above but from ArchMixed, again over NUM_PERM_TEETH entries.
				Quaternion temp = new Quaternion(0f, 0f, 0f, 1f);
				for (int i = 0; i < NUM_PERM_TEETH; i++)
				{
					(this.m_toothPositions[i] as toothPos).Loc = this.ArchMixed[i];
					(this.m_toothPositions[i] as toothPos).Rot = temp;
				}
			}

		}

		/// <summary>
		/// This method checked whether a record already exists for the passed IN perm tooth number
		/// and returns a boolean accordingly.  The reason of this methoid is to verify whether
		/// something needs to be updated versus inserted into database
		/// </summary>
		/// <param name="eToothNumber">perma tooth number to be checked for existing record...</param>
		internal bool ToothRotationRecordExists(ERallatoToothNumber eToothNumber)
		{
			// Searches m_toothMovements by tooth number; a null list is treated as holding no
			// record, which makes the caller insert.
			bool recordExists = false;
			if (this.m_toothMovements != null)
			{
				foreach (ToothPlacementRecord trigger in this.m_toothMovements)
				{
					if (trigger.ToothNumber == eToothNumber)
					{						
						recordExists = true;
						// The first match settles the answer, so repeated entries for a tooth do
						// not change the result.
						break;//short-circuit the rest
					}
				}
			}

			//finally something was found
			return (recordExists);
		}

		/// <summary>
		/// Saves each moved or rotated tooth as a ToothPlacementRecord for PatID, choosing Insert
		/// or Update per tooth through ToothRotationRecordExists. Position changes are written
		/// first, then rotation changes; restored teeth are written only when no rotation change is
		/// pending. It must run before SetDefaultToothPos_Rots, which it calls at the end, because
		/// it reads the current poses from m_toothPositions.
		/// </summary>
		internal void WriteRotMoveRecord(int PatID)
		{
			// One record object is reused for every write; each branch below assigns all seven
			// pose fields, PatientId and ToothNumber before the record is written.
			ToothPlacementRecord record = new ToothPlacementRecord();
			bool dupExists = false;

			// Each entry of m_positionHasChanged is a chart tooth number whose position the user
			// changed.
			if (this.m_positionHasChanged.Count > 0) //user moved tooth 
			{				
				// The inner scan only ever sets dupExists to true, so it is cleared again after
				// each tooth further down.
				foreach (int temp in this.m_positionHasChanged)
				{
					//Check to see if ordinals of arrays are repeated????
					foreach (int cpy in m_rotationHasChanged)
					{
						if (temp == cpy)
							dupExists = true;
					}

					// Both branches copy location and rotation alike, so a moved tooth is saved
					// with its full current pose whether or not it was also rotated.
					if (dupExists) //update record with both pos/rot
					{
						if (m_toothTypes == EToothView.Permanent ||
							m_toothTypes == EToothView.Mixed)
						{
							// Tooth numbers up to NUM_PERM_TEETH are 1-based and read slot temp-1,
							// so tooth 7 reads m_toothPositions[6].
							if (temp <= NUM_PERM_TEETH) 
							{
								record.X = (this.m_toothPositions[temp-1] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-1] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-1] as toothPos).Loc.Z;

								record.I = (this.m_toothPositions[temp-1] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-1] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-1] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-1] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-1].PelneroToothNumber;
							}
							else if (temp > NUM_PERM_TEETH) 
							{
								// A number above NUM_PERM_TEETH reads slot temp - NUM_PERM_TEETH +
								// 2, or + 8 once temp is past MANDIBLE_FACTOR, fitting those
								// numbers into the same position array.
								int iOffset = (temp > MANDIBLE_FACTOR) ? 8 : 2 ;
								record.X = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Z;

								record.I = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-33].PelneroToothNumber;
							}
							
						}
						else if (m_toothTypes == EToothView.Primary)
						{
							// In a Primary view tooth number 33 reads slot 0 and tooth 40 reads
							// slot 7.
							record.X = (this.m_toothPositions[temp-33] as toothPos).Loc.X;
							record.Y = (this.m_toothPositions[temp-33] as toothPos).Loc.Y;
							record.Z = (this.m_toothPositions[temp-33] as toothPos).Loc.Z;

							record.I = (this.m_toothPositions[temp-33] as toothPos).Rot.X;
							record.J = (this.m_toothPositions[temp-33] as toothPos).Rot.Y;
							record.K = (this.m_toothPositions[temp-33] as toothPos).Rot.Z;
							record.U = (this.m_toothPositions[temp-33] as toothPos).Rot.W;

							record.PatientId = PatID;
							// The chart number itself is cast to the stored tooth number, with no
							// lookup in m_mouthFilter.
							record.ToothNumber = (ERallatoToothNumber)((short)temp);
						}

					} //dupExists end
					else  //update record with only pos 
					{
						if (m_toothTypes == EToothView.Permanent ||
							m_toothTypes == EToothView.Mixed)
						{
							if (temp <= NUM_PERM_TEETH) 
							{
								record.X = (this.m_toothPositions[temp-1] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-1] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-1] as toothPos).Loc.Z;

								// A position-only change keeps the rotation the tooth holds (the
								// identity (0,0,0,1) unless one was loaded for the patient).
								record.I = (this.m_toothPositions[temp-1] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-1] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-1] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-1] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-1].PelneroToothNumber;
							}
							else if (temp > NUM_PERM_TEETH) 
							{
								int iOffset = (temp > MANDIBLE_FACTOR) ? 8 : 2 ;
								record.X = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Z;

								record.I = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp- NUM_PERM_TEETH +iOffset].PelneroToothNumber;
							}
					
						}
						else if (m_toothTypes == EToothView.Primary)
						{
							record.X = (this.m_toothPositions[temp-33] as toothPos).Loc.X;
							record.Y = (this.m_toothPositions[temp-33] as toothPos).Loc.Y;
							record.Z = (this.m_toothPositions[temp-33] as toothPos).Loc.Z;

							record.I = (this.m_toothPositions[temp-33] as toothPos).Rot.X;
							record.J = (this.m_toothPositions[temp-33] as toothPos).Rot.Y;
							record.K = (this.m_toothPositions[temp-33] as toothPos).Rot.Z;
							record.U = (this.m_toothPositions[temp-33] as toothPos).Rot.W;

							record.PatientId = PatID;
							record.ToothNumber = (ERallatoToothNumber)((short)temp);
						}
					} //else end
					
					// Cleared here so the next moved tooth starts its duplicate scan afresh.
					dupExists = false;
					
					// Insert when m_toothMovements has no record for this tooth number; otherwise
					// Update.
					if (!this.ToothRotationRecordExists(record.ToothNumber))
					{
						record.Insert();
					}
					else
					{
						record.Update();
					}
				}
			}
			// Each entry of m_rotationHasChanged is a chart tooth number the user rotated.
			if (this.m_rotationHasChanged.Count > 0) //user rotated tooth
			{
				foreach (int temp in this.m_rotationHasChanged)
				{
					// Cleared at the start of each tooth because the scan below only sets it.
					dupExists = false;

					//Check to see if ordinals of arrays are repeated????
					foreach (int cpy in this.m_positionHasChanged)
					{
						if (temp == cpy)
							dupExists = true;
					}

					// Writing happens only in the rotation-only branch further down, so a tooth
					// found in both lists is written once, by the position loop above.
					if (dupExists) //update record with both pos/rot
					{
						//see if pos & rot both changed ....
						if (m_toothTypes == EToothView.Permanent ||
							m_toothTypes == EToothView.Mixed)
						{
							if (temp <= NUM_PERM_TEETH) 
							{
								record.X = (this.m_toothPositions[temp-1] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-1] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-1] as toothPos).Loc.Z;

								record.I = (this.m_toothPositions[temp-1] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-1] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-1] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-1] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-1].PelneroToothNumber;
							}
							else if (temp > NUM_PERM_TEETH)
							{
								int iOffset = (temp > MANDIBLE_FACTOR) ? 8 : 2 ;
								record.X = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Z;

								record.I = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.W;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-NUM_PERM_TEETH +3].PelneroToothNumber;
							}
						}
						else if (m_toothTypes == EToothView.Primary)
						{
							record.X = (this.m_toothPositions[temp-33] as toothPos).Loc.X;
							record.Y = (this.m_toothPositions[temp-33] as toothPos).Loc.Y;
							record.Z = (this.m_toothPositions[temp-33] as toothPos).Loc.Z;

							record.I = (this.m_toothPositions[temp-33] as toothPos).Rot.X;
							record.J = (this.m_toothPositions[temp-33] as toothPos).Rot.Y;
							record.K = (this.m_toothPositions[temp-33] as toothPos).Rot.Z;
							record.U = (this.m_toothPositions[temp-33] as toothPos).Rot.W;

							record.PatientId = PatID;
							record.ToothNumber = (ERallatoToothNumber)((short)temp-1);
						}
					}
					else //update record with only rot
					{
						// Even for a rotation-only change the record carries the tooth's current
						// location as well, so the saved row always holds the full pose.
						if (m_toothTypes == EToothView.Permanent ||
							m_toothTypes == EToothView.Mixed)
						{
							if (temp <= NUM_PERM_TEETH) 
							{
								// Same slot rule as the position loop: tooth 7 reads slot 6.
								record.I = (this.m_toothPositions[temp-1] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-1] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-1] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-1] as toothPos).Rot.W;

								record.X = (this.m_toothPositions[temp-1] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-1] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-1] as toothPos).Loc.Z;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-1].PelneroToothNumber;
							}
							else if (temp > NUM_PERM_TEETH) 
							{
								// Same offset rule as before: temp - NUM_PERM_TEETH plus 2, or
								// plus 8 past MANDIBLE_FACTOR.
								int iOffset = (temp > MANDIBLE_FACTOR) ? 8 : 2 ;
								record.I = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.X;
								record.J = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Y;
								record.K = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.Z;
								record.U = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Rot.W;

								record.X = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.X;
								record.Y = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Y;
								record.Z = (this.m_toothPositions[temp-NUM_PERM_TEETH +iOffset] as toothPos).Loc.Z;

								record.PatientId = PatID;
								record.ToothNumber = m_mouthFilter.AllTeeth[temp-33].PelneroToothNumber;
							}
						}
						else if (m_toothTypes == EToothView.Primary)
						{
							// In a Primary view temp 33 reads slot 0.
							record.I = (this.m_toothPositions[temp-33] as toothPos).Rot.X;
							record.J = (this.m_toothPositions[temp-33] as toothPos).Rot.Y;
							record.K = (this.m_toothPositions[temp-33] as toothPos).Rot.Z;
							record.U = (this.m_toothPositions[temp-33] as toothPos).Rot.W;

							record.X = (this.m_toothPositions[temp-33] as toothPos).Loc.X;
							record.Y = (this.m_toothPositions[temp-33] as toothPos).Loc.Y;
							record.Z = (this.m_toothPositions[temp-33] as toothPos).Loc.Z;

							record.PatientId = PatID;
							record.ToothNumber = (ERallatoToothNumber)((short)temp);
						}

						dupExists = false;

						// Insert or Update is again chosen by whether m_toothMovements already
						// holds this tooth.
						if (!this.ToothRotationRecordExists(record.ToothNumber))
						{
							record.Insert();
						}
						else
						{
							record.Update();
						}
					}
				}
			}
			else if (m_rotationRestored.Count > 0)
			{
				// Reached only when no rotation changed in this call; each restored tooth is saved
				// at a default arch location with the identity rotation.
				foreach (int i in m_rotationRestored)
				{
					if (m_toothTypes == EToothView.Permanent ||
						m_toothTypes == EToothView.Mixed)
					{
						// Numbers up to NUM_PERM_TEETH take their default point from ArchPerms;
						// higher numbers take it from ArchMixed.
						if (i <= NUM_PERM_TEETH) //restore to default pos/rot
						{
							record.X = ArchPerms[i].X;
							record.Y = ArchPerms[i].Y;
							record.Z = ArchPerms[i].Z;

							// I, J, K, U hold the quaternion's X, Y, Z, W, so (0,0,0,1) stores the
							// identity rotation.
							record.I = 0.0; record.J = 0.0; record.K = 0.0; record.U=1.0;

							record.PatientId = PatID;
							record.ToothNumber = m_mouthFilter.AllTeeth[i-1].PelneroToothNumber;
						}
						else if (i > NUM_PERM_TEETH) //restore to default pos/rot
						{
							record.X = ArchMixed[i].X;
							record.Y = ArchMixed[i].Y;
							record.Z = ArchMixed[i].Z;

							record.I = 0.0; record.J = 0.0; record.K = 0.0; record.U=1.0;

							record.PatientId = PatID;
							record.ToothNumber = m_mouthFilter.AllTeeth[i-33].PelneroToothNumber;
						}
					}
					else if (m_toothTypes == EToothView.Primary)
					{
						// A Primary view reads ArchPrimarys at i-33, so tooth 33 takes entry 0 and
						// tooth 40 takes entry 7.
						record.X = ArchPrimarys[i-33].X;
						record.Y = ArchPrimarys[i-33].Y;
						record.Z = ArchPrimarys[i-33].Z;

						record.I = 0.0; record.J = 0.0; record.K = 0.0; record.U=1.0;

						record.PatientId = PatID;
						record.ToothNumber = (ERallatoToothNumber)((short)i);
					}

					// Restored teeth use the same Insert-or-Update choice as the change loops.
					if (!this.ToothRotationRecordExists(record.ToothNumber))
					{
						record.Insert();
					}
					else
					{
						record.Update();
					}
				}
			}
			//reset for new notifications
			dupExists = false; this.m_rotationHasChanged.Clear(); this.m_positionHasChanged.Clear(); this.m_rotationRestored.Clear();

			// Reset the state of all of the Teeth...
			this.SetDefaultToothPos_Rots();
		}
	}
}
