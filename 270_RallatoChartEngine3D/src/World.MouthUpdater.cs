/*
 * Handles mouth-change notifications for the chart's 3D world by copying the state of each
 * displayed tooth from the mouth filter onto the tooth nodes of the arch or 3D view, then
 * rendering. Each call first records whether a patient mouth is present and loads textures once,
 * then branches on the event reason: a dentition reset, a mouth-type refresh, a tooth-movement
 * reload or a new active region. Most branches walk the filter's AllTeeth with a running counter
 * and map each tooth to a slot in the first scene-graph node, a toothGroup whose slots are reached
 * as tooth models at indexes 0 and 1. For each slot they clear and set dentition, removal,
 * eruption and texture flags, then replay the tooth's paint codes through ApplyPaintTypes.
 * Movement branches first write stored rotations and locations into m_toothPositions, and every
 * path that does not throw ends in FullRender.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist;
using Rallato.Common.Progress;
using Rallato.Chart.Engine3D;
using Rallato.Common.Mouth;
using Rallato.PORep.Progress;
using Rallato.Persist.Common;

namespace Rallato.Chart.Engine3D
{
    /// <summary>
    /// Summary description for World.
    /// </summary>
    public partial class World
    {
        /// <summary>
        /// THis is when the Mouth gets updated.
        /// Calls FillSceneGraph() when e.Specifics is
        ///     EPOAEventSpecifics.DentitionUpArrow
        /// </summary>
        public void MouthUpdater(object mouth, POAEventArgs e)
        {
            #region PRE-METHOD-LOGIC
            // The sender is cast to IChartMouthFilter and kept in m_mouthFilter; a sender of any
            // other type makes this cast throw before anything else runs, so nothing is updated or
            // rendered. Every later step reads the mouth through this field: the patient checks,
            // the tooth loops, the paint lists and the SelectTeethModels calls. The field has to
            // be assigned before the reason switch.
            m_mouthFilter = (IChartMouthFilter)mouth;

            // A valid patient gives a patient-specific mouth and anything else a generic mouth.
            // These two fields are set on every call before the reason is examined. The
            // DentitionState branch overwrites them with the generic values again, and several
            // branches test Patient.IsValid themselves instead of reading PatientLoaded, so these
            // assignments alone do not decide which path a branch takes.
            if (m_mouthFilter.Patient.IsValid == true)	// Patient Specific Mouth
            {
                // create the patientLoaded flag and set it appropriately
                this.PatientLoaded = true;
                // The stored id is the filter's own patient id, read again here on every call, so
                // it follows the filter of the latest event.
                m_curPatID = m_mouthFilter.Patient.PatientId;
            }
            else		// Generic Mouth
            {
                this.PatientLoaded = false;
                // -1 stands for no patient. The DentitionState branch assigns the same pair of
                // values later in the same call, whatever the patient check found here.
                m_curPatID = -1;
            }

            // m_dentitionEventRegistered is set to true just below and never cleared in this
            // method, so the texture block is reached at most once through this handler. Later
            // calls go straight to the reason switch and rely on the textures already loaded.
            if (!m_dentitionEventRegistered)
            {
                m_dentitionEventRegistered = true;

                // Textures are loaded through theView onto device, so both must already exist when
                // the first notification arrives. The three sets load in a fixed order: permanent,
                // primary, then adornment. m_TexturesLoaded is set only after all three calls
                // return. If one of them throws, the exception leaves the handler with
                // m_TexturesLoaded still false while the registration flag above is already true,
                // so this handler does not try the load again.
                if (!m_TexturesLoaded)
                {
                    theView.LoadPermanentTextures(device);
                    theView.LoadPrimaryTextures(device);
                    theView.LoadAdornmentTextures(device);
                    m_TexturesLoaded = true;
                }
            }

            #endregion

            // The reason selects what is rebuilt. DentitionState resets every tooth without
            // paints; MouthTypes re-applies flags and paints in place; MovedTeeth empties the
            // graph and reloads stored placements; ActiveRegionChanged empties the graph and
            // patches either the listed teeth or all teeth. A reason with no case here only gets
            // the pre-logic above and the FullRender at the end.
            switch (e.Reason)
            {
                // Dentition reset: every tooth is set back to its dentition with removal,
                // eruption, treatments and texture state cleared. No paint codes are replayed in
                // this branch, and no level switch is made, so the writes go to whatever view
                // theView currently refers to.
                case EInfoChangedReason.DentitionState:
                    #region DENTITION_STATE
                    {
                        // mixedTooth tracks the position in AllTeeth. It grows by one per tooth on
                        // both the normal path and the skip path, so it always equals the index of
                        // the tooth being handled, and for non-permanent teeth it is also the slot
                        // number in the scene group.
                        int mixedTooth = 0;
                        // This branch treats the mouth as generic even when the pre-logic has just
                        // recorded a valid patient and its id.
                        this.PatientLoaded = false;
                        m_curPatID = -1;

                        // Both calls share one try block. If SelectTeethModels throws,
                        // LoadMovedTeeth does not run, the exception text goes to the console, and
                        // the reset loop below still runs on the models already in the scene.
                        try
                        {
                            SelectTeethModels(m_mouthFilter); // note this is called for every level of zoom on a tooth
                            LoadMovedTeeth();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.ToString());
                        }

                        // Permanent teeth are addressed by the converter result, used here
                        // unchanged as a zero-based slot; every other dentition state uses the
                        // running counter as its slot. Example: a permanent tooth for which the
                        // converter returns 7 resets slot 7, while a primary tooth at list index
                        // 20 resets slot 20.
                        foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                        {
                            // The running index is passed to the converter as a short. The result
                            // is adjusted only for primary teeth; the reset addresses non-permanent teeth by
                            // mixedTooth directly.
                            int toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                            // Example: if the converter returns NUM_PERM_TEETH + 4 for a primary
                            // tooth, the two steps below leave toothNum at 3. That value matters
                            // only for the -1 test, because the primary tooth is then written
                            // through the counter in the non-permanent path.
                            if (tr.DentitionState == EDentitionState.Primary)
                            {
                                // -1 means the primary tooth has no slot in this layout. The
                                // counter is still advanced before skipping, so later teeth keep
                                // their indexes.
                                if (toothNum == -1)
                                {
                                    mixedTooth++;
                                    continue;
                                }
                                toothNum--;
                                toothNum -= NUM_PERM_TEETH;
                            }
                            // Both models in the slot have their removal flag cleared, but
                            // treatments, dentition, eruption and texture state are set only on
                            // the first model. Treatments are cleared before SetDentition is
                            // applied, the same order used wherever both calls appear in this
                            // handler.
                            try
                            {
                                // refresh all teeth, remove any extraction, braces, etc. any thing that could have
                                // been associated with the previous dentition state information
                                // and set to it's dentition state

                                if (tr.DentitionState != EDentitionState.Permanent)
                                {
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                }
                                else
                                {
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = false;
                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                }
                            }
                            catch (Exception er)
                            {
                                // A failure for one tooth is printed and the rest of that tooth's
                                // writes are lost, but the loop goes on. Typical causes are a slot
                                // missing from the group, or an entry that is not a tooth, so the
                                // as cast yields null and the next member access throws.
                                Console.WriteLine(er.ToString());
                            }
                            // Reached after the try block whether or not the writes succeeded, so
                            // the counter stays aligned with the list index for the next tooth.
                            mixedTooth++;
                        }
                    }
                    #endregion
                    break;
                // Mouth-type refresh. For a patient mouth the nodes are patched in place for the
                // current level, with Hidden and Unerupted taken from the filter and every paint
                // replayed. For a generic mouth the nodes are not patched; the views are set up
                // again instead.
                case EInfoChangedReason.MouthTypes:
                    #region MOUTH_TYPES
                    if (m_mouthFilter.Patient.IsValid == true) // patient level mouth, don't do reset
                    {
                        this.PatientLoaded = true;
                        m_curPatID = m_mouthFilter.Patient.PatientId;
                        // SelectTeethModels is called before the level switch, so it runs at the
                        // linear level as well, where nothing else happens in this branch.
                        SelectTeethModels(m_mouthFilter);

                        // Only the arch and 3D levels change tooth nodes. The linear level relies
                        // on the final FullRender alone.
                        switch (m_currentLevel)
                        {
                            case ELevel.LinearView:
                                break;
                            case ELevel.ArchView:
                                // These locals are declared in this switch section and reused by
                                // the ThreeDView section. That section assigns them again, because
                                // the compiler treats them as unassigned there; only the
                                // declarations are shared between switch sections.
                                int mixedTooth = 0;
                                int toothNum;
                                bool tooth_extracted = false;

                                // theView is pointed at archView without calling SwitchToArchView,
                                // unlike the MovedTeeth branch, so every write in this section
                                // goes through theView to the arch graph.
                                theView = archView;
                                if (m_positionHasChanged.Count > 0)		// Move teeth to their changed positions.
                                {
                                    // Each entry is a 1-based tooth number, so num - 1 indexes
                                    // both the scene group and m_toothPositions. Example: num = 5
                                    // copies m_toothPositions[4].Loc onto both models in slot 4.
                                    // Locations are restored before the per-tooth pass, which
                                    // never touches Location.
                                    foreach (int num in m_positionHasChanged)
                                    {
                                        (theView.m_sceneGraph[0] as toothGroup)[(int)num - 1][0].Location = (m_toothPositions[((int)num) - 1] as toothPos).Loc;
                                        (theView.m_sceneGraph[0] as toothGroup)[(int)num - 1][1].Location = (m_toothPositions[((int)num) - 1] as toothPos).Loc;
                                    }
                                }
                                // Per-tooth pass: decide whether the tooth is drawn as extracted,
                                // map it to a slot, rewrite that slot's flags, then replay its
                                // paints. The counter grows once per tooth, skips included, so it
                                // keeps matching the list index.
                                foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                {
                                    // A tooth is drawn as extracted only when the filter says so
                                    // and none of its paints has status Existing, Completed or
                                    // ExistingOther. Example: an extracted tooth with one
                                    // Completed paint is treated as present, so its models are
                                    // reset and repainted instead of being flagged removed. This
                                    // pass has no second test on the paint count, unlike the
                                    // MovedTeeth and ActiveRegionChanged passes.
                                    tooth_extracted = tr.Extracted;
                                    PaintInformation[] paints = tr.PaintCodes;

                                    if (tooth_extracted)
                                    {
                                        // The scan runs past the first match. Later paints can
                                        // only confirm the false value, so the order of the paints
                                        // does not change the result, and an empty paint list
                                        // leaves the extracted flag as the filter gave it.
                                        foreach (PaintInformation pi in paints)
                                        {
                                            if (pi.ChartStatus == EChartStatus.Existing ||
                                                pi.ChartStatus == EChartStatus.Completed ||
                                                pi.ChartStatus == EChartStatus.ExistingOther)
                                            {
                                                tooth_extracted = false;
                                            }
                                        }
                                    }

                                    // The counter is passed to the converter as a short. A result
                                    // of -1 means the tooth has no slot in the current layout and
                                    // is tested below for the teeth that can be skipped.
                                    toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                    // In Mixed view a permanent tooth is placed by its own
                                    // ToothPosition; the converter result only decides whether it
                                    // is skipped. Example: ToothPosition 14 gives slot 13, and its
                                    // paints are applied as tooth 14. Non-permanent teeth keep
                                    // their list index as slot.
                                    if (m_toothTypes == EToothView.Mixed)
                                    {
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            if (toothNum == -1)
                                            {
                                                // Skipping advances the counter first, so the next
                                                // tooth still gets its own list index; the skipped
                                                // tooth gets no node writes and no paints.
                                                mixedTooth++;
                                                continue;
                                            }
                                            // ToothPosition is narrowed to a short before it is
                                            // widened back into toothNum, then made zero-based by
                                            // the decrement below.
                                            toothNum = (short)tr.ToothPosition;
                                            toothNum--;
                                        }

                                        // For a present tooth the first model has its treatments
                                        // cleared and its dentition set. Both models take Hidden
                                        // as their removal flag, and the first model also takes
                                        // Unerupted from the filter and has its texture marked
                                        // unset.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                // Non-permanent teeth write to slot mixedTooth and
                                                // permanent teeth to slot toothNum; apart from the
                                                // slot, the two groups of writes are the same.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                // A failed write is printed, and the tooth's paints
                                                // are still applied below, since they sit outside
                                                // the try block.
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else	// Tooth has been extracted so don't do this stuffs.
                                        {
                                            // An extracted tooth keeps its treatments and
                                            // dentition as they were. Both models are only flagged
                                            // as removed and the first model's texture is marked
                                            // unset. These writes have no try block, so an
                                            // exception here leaves the handler and FullRender is
                                            // not reached.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Paints are replayed whether the tooth is drawn as
                                        // extracted or not. Permanent teeth are numbered as slot
                                        // plus one, so slot 13 is painted as tooth 14.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            // CheckL5SRFlag reads the whole paint list once. Its
                                            // result goes to every ApplyPaintTypes call for this
                                            // tooth, so each single paint is applied knowing that
                                            // flag for the full set.
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                // Each call also receives the paint's ChartStatus
                                                // cast to short. An empty paint list makes no calls,
                                                // and the tooth keeps only the flags set above.
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                // Non-permanent teeth are numbered as list index
                                                // plus one: a tooth at index 20 is applied as tooth
                                                // 21.
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside the Mixed type, primary teeth use the
                                        // converter result: value K goes to slot K - 1 -
                                        // NUM_PERM_TEETH.
                                        if (tr.DentitionState == EDentitionState.Primary)
                                        {
                                            // Outside Mixed, a primary tooth with no slot is
                                            // skipped together with all of its paints.
                                            if (toothNum == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            toothNum--;
                                            toothNum -= NUM_PERM_TEETH;
                                        }
                                        // Outside Mixed the node writes match the Mixed path; only
                                        // toothNum differs. For a permanent tooth it is the
                                        // converter result used unchanged. Example: a result of 9
                                        // writes slot 9 and paints the tooth as 10.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                // As in the Mixed path, an error is printed and the
                                                // loop goes on with the camera setup and paints for
                                                // this tooth.
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Extracted teeth are only flagged removed on both
                                            // models; their treatments and dentition stay as they
                                            // were before this refresh.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Outside Mixed the camera is set up again for each tooth
                                        // that reaches this point. The aspect ratio is the form's
                                        // width over its height, both cast to float so the
                                        // division is not integer division: 800 by 600 gives about
                                        // 1.333. A zero height gives an infinite or NaN ratio
                                        // rather than an exception.
                                        float viewAspectRatio = (float)m_teethWinForm.Width / (float)m_teethWinForm.Height;
                                        // device is passed by reference, so SetupCamera may
                                        // replace the instance this World holds.
                                        m_camera.SetupCamera(ref device, viewAspectRatio);

                                        // Paints follow the camera setup and use the same
                                        // numbering as in the Mixed path: slot plus one for
                                        // permanent teeth, list index plus one otherwise.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            // One CheckL5SRFlag result per tooth, shared by all of
                                            // its paints.
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);
                                            // paint tooth in question
                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    // increment the dentection types
                                    mixedTooth++;
                                }
                                break;
                            // 3D level of the mouth-type refresh: the same per-tooth pass as the
                            // arch level, but without restoring changed positions and without any
                            // camera setup.
                            case ELevel.ThreeDView:
                                // Assigned again because values from the ArchView section do not
                                // carry over; only the declarations are shared between switch
                                // sections.
                                mixedTooth = 0;
                                tooth_extracted = false;

                                // SwitchTo3DView is called, but theView is not assigned in this
                                // section, so the writes below go to whatever theView refers to
                                // once that call returns.
                                SwitchTo3DView();

                                foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                {
                                    // Same extraction rule as the arch pass: extracted by the
                                    // filter and no paint with status Existing, Completed or
                                    // ExistingOther, with no test on the paint count.
                                    tooth_extracted = tr.Extracted;
                                    PaintInformation[] paints = tr.PaintCodes;

                                    if (tooth_extracted)
                                    {
                                        foreach (PaintInformation pi in paints)
                                        {
                                            if (pi.ChartStatus == EChartStatus.Existing ||
                                                pi.ChartStatus == EChartStatus.Completed ||
                                                pi.ChartStatus == EChartStatus.ExistingOther)
                                            {
                                                tooth_extracted = false;
                                            }
                                        }
                                    }

                                    // Converter result for the running counter. -1 is tested below
                                    // for permanent teeth in Mixed view and for primary teeth
                                    // otherwise.
                                    toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                    // Mixed view: permanent teeth use ToothPosition - 1 as their
                                    // slot, so ToothPosition 1 lands in slot 0 and is painted as
                                    // tooth 1.
                                    if (m_toothTypes == EToothView.Mixed)
                                    {
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            if (toothNum == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            toothNum = (short)tr.ToothPosition;
                                            toothNum--;
                                        }

                                        // Present teeth are reset and take Hidden and Unerupted
                                        // from the filter, inside a try block that prints failures
                                        // and lets the loop continue.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                // Printed only; the paints below still run for this
                                                // tooth.
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else	// Tooth has been extracted so don't do this stuffs.
                                        {
                                            // Extracted teeth are flagged removed on both models,
                                            // with no try block around the writes, so a failure
                                            // here ends the handler early.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Permanent teeth are painted as slot plus one and the
                                        // rest as list index plus one, with one CheckL5SRFlag
                                        // result shared by every paint of the tooth.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside Mixed a primary tooth with no slot is skipped.
                                        // Otherwise toothNum is reduced by one and by
                                        // NUM_PERM_TEETH, though the primary tooth is still
                                        // written and painted through the counter.
                                        if (tr.DentitionState == EDentitionState.Primary)
                                        {
                                            if (toothNum == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            toothNum--;
                                            toothNum -= NUM_PERM_TEETH;
                                        }
                                        // The present and extracted writes below repeat those of
                                        // the Mixed path for this view.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Unlike the arch pass outside Mixed, no camera setup
                                        // happens here before painting.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    // increment the dentection types
                                    mixedTooth++;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A generic mouth is not patched tooth by tooth; SetupViews is called
                        // instead. By this point the pre-logic has already recorded PatientLoaded
                        // as false and the id as -1.
                        SetupViews();
                    }
                    #endregion
                    break;
                // Tooth-movement reload. For a patient, stored placements are copied into
                // m_toothPositions and every tooth of the current level is patched after that view
                // is switched to. For a generic mouth each tooth's first model is reset and the
                // views are set up again.
                case EInfoChangedReason.MovedTeeth:
                    #region MOVED_TEETH
                    // Unless you fucking move these, you just recreate the archview memory shit, and the 3dview memory shit
                    // You do not have to recreate turds, gums, doors and root canals.. do it more effectively, don't
                    // cause a stack over flow, seriously, reduce, reduce reduce or simply unload and load more smartly.
                    // Problem is that the dentition state is changed to mixed mode, so we have to say, clear the old
                    // dentition state information. If the tooth is in MIXED mode, the dentition if blank for it,
                    // NOTE: This following caling of EmptySceneGraph() should not be required. If a patient mouth
                    // is loaded that has been modified (such as teeth movement, or extractions) the  the patient is
                    // unloaded, and then loaded, this will clean it. But not the mouthTypes, paintings, or anything else.
                    // If the mouth is then refreshed with respect to one of those, the view is then just shit.
                    // So. To properly reset the mouth, empty it, then if teeth movements have happened, set them back
                    // to default (so the desired position is as they should be), then the "refreshing of the scene mgraph"
                    // will reconstruct it properly, flawlessly. Bug # 18178
                    EmptySceneGraph();

                    // The reason is already MovedTeeth in this case, so only the patient test
                    // decides between the placement reload and the generic reset below.
                    if ((e.Reason == EInfoChangedReason.MovedTeeth) && m_mouthFilter.Patient.IsValid == true)
                    {
                        // Teeth Movement for a patient can originated from:
                        // 1. The patient getting activated (we have to read their toothPlacements table to update the
                        //	local positions.
                        // 2. Changing prices of a service transaction which moves a tooth.
                        // 3. Changing the number of units for a service transaction which moves a tooth.
                        if (m_mouthFilter.Patient.IsValid == true)	// Patient Specific Mouth
                        {
                            // create the patientLoaded flag and set it appropriately
                            this.PatientLoaded = true;
                            m_curPatID = m_mouthFilter.Patient.PatientId;
                            // Models are chosen and moved teeth loaded before the placement
                            // records are read. For every tooth named in a record, the values
                            // written below are therefore the last ones this branch puts into
                            // m_toothPositions.
                            SelectTeethModels(m_mouthFilter);
                            LoadMovedTeeth();

                            // The records are read for the current patient with a null connection
                            // argument. A null result leaves m_toothPositions as it is, and the
                            // level pass below still runs.
                            m_toothMovements = Rallato.PORep.Progress.ToothPlacementRecord.GetToothToothPlacementInfoForPatient((IConnection)null, m_mouthFilter.Patient.PatientId);

                            int moveCount = 0;
                            if (m_toothMovements != null)
                            {
                                foreach (ToothPlacementRecord r in m_toothMovements)
                                {
                                    // Each record overwrites one entry: four rotation components
                                    // from I, J, K and U and the location from X, Y and Z, every
                                    // double narrowed to float. Entries without a record keep
                                    // their previous values.
                                    int toothNum = (int)r.ToothNumber;

                                    // Numbers above NUM_PERM_TEETH are mapped on their own. This
                                    // mapping adds 2 or 8 after subtracting NUM_PERM_TEETH. Under
                                    // ActiveRegionChanged with MovedTeeth specifics, the same
                                    // record numbers are mapped the same way into m_toothPositions.
                                    if (toothNum > NUM_PERM_TEETH)
                                    {
                                        // Example: a number n above NUM_PERM_TEETH but not above
                                        // MANDIBLE_FACTOR gives index n - NUM_PERM_TEETH + 2, so
                                        // NUM_PERM_TEETH + 1 maps to 3. Above MANDIBLE_FACTOR the
                                        // offset is 8, so n maps to n - NUM_PERM_TEETH + 8.
                                        int offset = (toothNum > MANDIBLE_FACTOR) ? 8 : 2;
                                        toothNum = toothNum - NUM_PERM_TEETH;
                                        toothNum += offset;
                                    }
                                    else
                                    {
                                        // Numbers up to NUM_PERM_TEETH are 1-based: record 1
                                        // writes entry 0 and record NUM_PERM_TEETH writes entry
                                        // NUM_PERM_TEETH - 1.
                                        toothNum = toothNum - 1;
                                    }

                                    (m_toothPositions[(int)toothNum] as toothPos).m_rot.X = (float)r.I;
                                    (m_toothPositions[(int)toothNum] as toothPos).m_rot.Y = (float)r.J;
                                    (m_toothPositions[(int)toothNum] as toothPos).m_rot.Z = (float)r.K;
                                    (m_toothPositions[(int)toothNum] as toothPos).m_rot.W = (float)r.U;

                                    (m_toothPositions[(int)toothNum] as toothPos).m_loc.X = (float)r.X;
                                    (m_toothPositions[(int)toothNum] as toothPos).m_loc.Y = (float)r.Y;
                                    (m_toothPositions[(int)toothNum] as toothPos).m_loc.Z = (float)r.Z;

                                    moveCount++;
                                }
                            }
                        }
                        // The level switch runs only for patient mouths. The linear level does
                        // nothing here beyond the emptied graph and the reloaded placements.
                        switch (m_currentLevel)
                        {
                            case ELevel.LinearView:
                                break;
                            case ELevel.ArchView:
                                // Recreate all the models and stuff, yuk, shouldn't have to do this
                                int mixedTooth = 0;
                                // toothNum, tooth_extracted and mixedTooth declared here are
                                // reused by the ThreeDView section, which uses modelPos in place
                                // of toothNum.
                                int toothNum;
                                bool tooth_extracted = false;

                                // SwitchToArchView runs before theView is set to archView. The
                                // writes below name archView directly, so they go to the arch
                                // graph whatever theView refers to.
                                SwitchToArchView();
                                theView = archView;

                                // Full pass over all teeth in list order; the counter grows once
                                // per tooth, skips included.
                                foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                {
                                    tooth_extracted = tr.Extracted;
                                    PaintInformation[] paints = tr.PaintCodes;

                                    // First extraction rule: a paint with status Existing,
                                    // Completed or ExistingOther makes an extracted tooth count as
                                    // present.
                                    if (tooth_extracted)
                                    {
                                        foreach (PaintInformation pi in paints)
                                        {
                                            if (pi.ChartStatus == EChartStatus.Existing ||
                                                pi.ChartStatus == EChartStatus.Completed ||
                                                pi.ChartStatus == EChartStatus.ExistingOther)
                                            {
                                                tooth_extracted = false;
                                            }
                                        }
                                    }
                                    {
                                        // Second rule: any paint at all makes an extracted tooth
                                        // count as present. Together the two rules leave only an
                                        // extracted tooth with an empty paint list drawn as
                                        // extracted. Example: a tooth with one paint of some other
                                        // status passes the first rule still extracted and is made
                                        // present here.
                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }
                                    }


                                    // Converter result for the running counter, -1 meaning the
                                    // tooth has no slot.
                                    toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                    // Mixed view places permanent teeth at ToothPosition - 1; the
                                    // converter result only decides whether they are skipped.
                                    if (m_toothTypes == EToothView.Mixed)
                                    {
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            if (toothNum == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            toothNum = (short)tr.ToothPosition;
                                            toothNum--;
                                        }
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                // Present non-permanent tooth: reset in the
                                                // counter's slot, with Hidden and Unerupted taken
                                                // from the filter.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                    // tr.Extracted is read here, not tooth_extracted, so
                                                    // this covers teeth marked extracted that were drawn
                                                    // as present because they have paints. Example: an
                                                    // extracted tooth with a crown paint reaches this
                                                    // point. If its slot holds more than one model, both
                                                    // models are flagged removed, the first is unhidden
                                                    // and given type CROWN, and the second is hidden.
                                                    if (tr.Extracted)
                                                    {
                                                        // The crown change needs a slot with more than one
                                                        // model; with a single model the flags set just
                                                        // above stand.
                                                        if ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1)
                                                        {
                                                            // A crown is recognised by either IsPaintTypeCrown
                                                            // or IsPaintTypeCrown_ToothExtracted on the full
                                                            // paint list; one returning true is enough.
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                    // Same crown handling for a permanent tooth, applied
                                                    // in slot toothNum.
                                                    if (tr.Extracted)
                                                    {
                                                        if ((archView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                // Printed only; the paints below still run for this
                                                // tooth.
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // In this branch a tooth still drawn as extracted is
                                            // reset like a present one, taking Hidden and
                                            // Unerupted from the filter. There is no crown check
                                            // and no try block, so an error here leaves the
                                            // handler.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Paint numbering: slot plus one for permanent teeth and
                                        // list index plus one otherwise. Each paint gets the
                                        // shared CheckL5SRFlag result and its ChartStatus as a
                                        // short.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Non-Mixed primary teeth go to slot K - 1 -
                                        // NUM_PERM_TEETH, where K is the converter result.
                                        if (tr.DentitionState == EDentitionState.Primary)
                                        {
                                            // Outside Mixed, a primary tooth whose converter
                                            // result is -1 is skipped along with its paints.
                                            if (toothNum == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            // Permanent teeth keep the converter result as their
                                            // slot. Primary teeth have it reduced here, but they
                                            // are still written and painted through the counter.
                                            toothNum = toothNum - 1;
                                            toothNum -= NUM_PERM_TEETH;
                                        }
                                        // Present teeth outside Mixed get the same reset and crown
                                        // handling as in the Mixed path, with failures printed.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                    // Crown handling for an extracted non-permanent
                                                    // tooth that has paints, as in the Mixed path.
                                                    if (tr.Extracted)
                                                    {
                                                        if ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                    if (tr.Extracted)
                                                    {
                                                        if ((archView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                // Printed only; camera setup and paints still follow
                                                // for this tooth.
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Extracted teeth outside Mixed get the same reset as
                                            // present ones, without crown handling or error
                                            // capture.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                ((archView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                ((archView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // As in the mouth-type arch pass, the camera is set up
                                        // again for each tooth outside Mixed, using the form's
                                        // width over its height.
                                        float viewAspectRatio = (float)m_teethWinForm.Width / (float)m_teethWinForm.Height;
                                        m_camera.SetupCamera(ref device, viewAspectRatio);

                                        // Paints after the camera: slot plus one for permanent
                                        // teeth, list index plus one for the rest.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    // increment the dentection types
                                    mixedTooth++;
                                }
                                break;
                            // 3D level of the movement reload: the same pass as the arch level,
                            // written to threeDview, with modelPos as the slot and no camera
                            // setup.
                            case ELevel.ThreeDView:
                                // Recreate all the models and stuff, yuk, shouldn't have to do this
                                mixedTooth = 0;
                                // modelPos holds the slot for permanent teeth in this section;
                                // toothNum is not used here.
                                int modelPos;
                                tooth_extracted = false;

                                // SwitchTo3DView runs before theView is set to threeDview. The
                                // writes below name threeDview directly, so they go to the 3D
                                // graph whatever theView refers to.
                                SwitchTo3DView();
                                theView = threeDview;

                                foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                {
                                    // Both extraction rules apply, as in the arch pass: only an
                                    // extracted tooth with no paints is drawn as extracted.
                                    tooth_extracted = tr.Extracted;
                                    PaintInformation[] paints = tr.PaintCodes;

                                    if (tooth_extracted)
                                    {
                                        foreach (PaintInformation pi in paints)
                                        {
                                            if (pi.ChartStatus == EChartStatus.Existing ||
                                                pi.ChartStatus == EChartStatus.Completed ||
                                                pi.ChartStatus == EChartStatus.ExistingOther)
                                            {
                                                tooth_extracted = false;
                                            }
                                        }
                                    }
                                    {
                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }
                                    }

                                    // Converter result for the running counter, kept in modelPos.
                                    modelPos = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                    // Mixed view: permanent teeth go to ToothPosition - 1 and are
                                    // painted as ToothPosition, so ToothPosition 1 lands in slot
                                    // 0.
                                    if (m_toothTypes == EToothView.Mixed)
                                    {
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            if (modelPos == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            modelPos = (short)tr.ToothPosition;
                                            modelPos--;
                                        }
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                    // Crown handling on the 3D graph: both models
                                                    // removed, the first unhidden as CROWN, the second
                                                    // hidden, when the slot has more than one model.
                                                    if (tr.Extracted)
                                                    {
                                                        if ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ClearToothTreatments();
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).TextureSet = false;
                                                    if (tr.Extracted)
                                                    {
                                                        if ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Hide = false;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }

                                                }

                                            }
                                            catch (Exception er)
                                            {
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Teeth still drawn as extracted get the present-tooth
                                            // reset without crown handling or a try block.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ClearToothTreatments();
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).SetDentition(tr.DentitionState);
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Unerupted = tr.Unerupted;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Permanent teeth are painted as modelPos plus one, the
                                        // rest as the counter plus one.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, modelPos + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside Mixed this section tests for permanent teeth. A
                                        // result of -1 skips the tooth; otherwise modelPos becomes
                                        // the result minus one minus NUM_PERM_TEETH. Example: a
                                        // result of NUM_PERM_TEETH + 7 gives slot 6, painted as
                                        // tooth 7. Primary teeth are not adjusted and are written
                                        // through the counter.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            if (modelPos == -1)
                                            {
                                                mixedTooth++;
                                                continue;
                                            }
                                            modelPos = modelPos - 1;
                                            modelPos -= NUM_PERM_TEETH;
                                        }
                                        // Present-tooth writes on the 3D graph, with failures
                                        // printed and crown handling for extracted teeth that have
                                        // paints.
                                        if (tooth_extracted == false)
                                        {
                                            try
                                            {
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                    // Crown handling for an extracted non-permanent
                                                    // tooth in the counter's slot.
                                                    if (tr.Extracted)
                                                    {
                                                        if ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ClearToothTreatments();
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).TextureSet = false;
                                                    if (tr.Extracted)
                                                    {
                                                        if ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos].getArray().Count > 1)
                                                        {
                                                            if (IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))
                                                            {
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = true;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Hide = false;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }

                                                }

                                            }
                                            catch (Exception er)
                                            {
                                                Console.WriteLine(er.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Extracted teeth are reset like present ones, without
                                            // crown handling or error capture.
                                            if (tr.DentitionState != EDentitionState.Permanent)
                                            {
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                            }
                                            else
                                            {
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ClearToothTreatments();
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).SetDentition(tr.DentitionState);
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][1] as tooth).ToothRemoved = tr.Hidden;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).Unerupted = tr.Unerupted;
                                                ((threeDview.m_sceneGraph[0] as toothGroup)[modelPos][0] as tooth).TextureSet = false;
                                            }
                                        }

                                        // Paints use modelPos plus one for permanent teeth and the
                                        // counter plus one otherwise; no camera setup precedes
                                        // them.
                                        if (tr.DentitionState == EDentitionState.Permanent)
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, modelPos + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                        else
                                        {
                                            bool l5srSet = CheckL5SRFlag(paints);

                                            foreach (PaintInformation pt in paints)
                                            {
                                                ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                            }
                                        }
                                    }
                                    // increment the dentection types
                                    mixedTooth++;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Reset them 1 2 1 2 1 2 1 2 .. 1 to 32.
                        int mixedTooth = 0;

                        // Generic-mouth reset after the graph is emptied. Each tooth's first model
                        // has treatments cleared, dentition set and removal, eruption and texture
                        // flags cleared. Unlike the DentitionState reset, the second model's
                        // removal flag is not touched.
                        foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                        {
                            // Same slot rule as the DentitionState reset: converter result for
                            // permanent teeth, counter for the rest, and -1 skips a primary tooth.
                            int toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                            if (tr.DentitionState == EDentitionState.Primary)
                            {
                                if (toothNum == -1)
                                {
                                    mixedTooth++;
                                    continue;
                                }
                                toothNum--;
                                toothNum -= NUM_PERM_TEETH;
                            }
                            try
                            {
                                // refresh all teeth, remove any extraction, braces, etc. any thing that could have
                                // been associated with the previous dentition state information
                                // and set to it's dentition state
                                if (theView.m_sceneGraph.Count > 0)
                                {
                                    // The count test above skips every write when the current view
                                    // has no nodes, but the counter still advances so later teeth
                                    // keep their index.
                                    if (tr.DentitionState != EDentitionState.Permanent)
                                    {
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                    }
                                    else
                                    {
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                    }
                                }
                            }
                            catch (Exception er)
                            {
                                // A failure for one tooth is printed and the loop goes on.
                                Console.WriteLine(er.ToString());
                            }
                            // Advanced after each tooth, successful or not.
                            mixedTooth++;
                        }


                        // SetupViews runs once, after every tooth has been reset.
                        SetupViews();
                    }
                    #endregion
                    break;

                // New active region: the graph is emptied first. For a patient the models are
                // selected and either only the teeth named by the event are patched
                // (DentitionUpArrow), or all teeth are patched for the current level with an
                // optional placement reload. A generic mouth gets the same first-model reset and
                // SetupViews as the movement branch.
                case EInfoChangedReason.ActiveRegionChanged:
                    #region NEW_REGION_LOADED
                    // Emptying happens before any check, so it runs for generic and patient mouths
                    // alike.
                    EmptySceneGraph();

                    if ((e.Reason == EInfoChangedReason.MovedTeeth)
                        && m_mouthFilter.Patient.IsValid == true)
                    {
                        m_toothMovements = Rallato.PORep.Progress.ToothPlacementRecord.GetToothToothPlacementInfoForPatient((IConnection)null, m_mouthFilter.Patient.PatientId);

                        int moveCount = 0;
                        if (m_toothMovements != null)
                        {
                            foreach (ToothPlacementRecord r in m_toothMovements)
                            {
                                int toothNum = (int)r.ToothNumber;

                                if (toothNum > NUM_PERM_TEETH)
                                {
                                    toothNum -= 31;
                                }
                                else
                                {
                                    toothNum = toothNum - 1;
                                }

                                (m_toothPositions[(int)toothNum] as toothPos).m_rot.X = (float)r.I;
                                (m_toothPositions[(int)toothNum] as toothPos).m_rot.Y = (float)r.J;
                                (m_toothPositions[(int)toothNum] as toothPos).m_rot.Z = (float)r.K;
                                (m_toothPositions[(int)toothNum] as toothPos).m_rot.W = (float)r.U;

                                (m_toothPositions[(int)toothNum] as toothPos).m_loc.X = (float)r.X;
                                (m_toothPositions[(int)toothNum] as toothPos).m_loc.Y = (float)r.Y;
                                (m_toothPositions[(int)toothNum] as toothPos).m_loc.Z = (float)r.Z;

                                moveCount++;
                            }
                        }
                    }

                    // Repeats the patient bookkeeping from the pre-logic, then selects models
                    // before either sub-branch.
                    if (m_mouthFilter.Patient.IsValid == true)	// Patient Specific Mouth
                    {
                        // create the patientLoaded flag and set it appropriately
                        this.PatientLoaded = true;
                        m_curPatID = m_mouthFilter.Patient.PatientId;
                        SelectTeethModels(m_mouthFilter);

                        // DentitionUpArrow narrows the update to the teeth listed in
                        // e.ModifiedObjects and ends with FillSceneGraph. Any other specifics walk
                        // every tooth.
                        if (e.Specifics == EPOAEventSpecifics.DentitionUpArrow)
                        {
                            // The linear level makes no changes here.
                            switch (m_currentLevel)
                            {
                                case ELevel.LinearView:
                                    break;
                                case ELevel.ArchView:
                                    int mixedTooth = 0;
                                    int toothNum;
                                    bool tooth_extracted = false;

                                    // theView is set to archView and ClearViewTreatments runs
                                    // before the loop, so only the listed teeth are reset and
                                    // repainted afterwards.
                                    theView = archView;
                                    ClearViewTreatments();

                                    // ModifiedObjects must be an object array of boxed short
                                    // values; unboxing another type, such as a boxed int, throws.
                                    // Each value is a 1-based tooth number and sets the list
                                    // entry, the converter input and the slot. Example: 3 selects
                                    // AllTeeth[2], slot 2 for a non-permanent tooth, and paint
                                    // number 3.
                                    foreach (object modifiedTooth in (object[])e.ModifiedObjects)
                                    {
                                        mixedTooth = (short)modifiedTooth - 1;
                                        DisplayTooth tr = m_mouthFilter.AllTeeth[mixedTooth];
                                        // Extraction uses both rules of the full passes: a tooth
                                        // is present if any paint is Existing, Completed or
                                        // ExistingOther, or if it has any paint at all.
                                        tooth_extracted = tr.Extracted;
                                        PaintInformation[] paints = tr.PaintCodes;

                                        if (tooth_extracted)
                                        {
                                            foreach (PaintInformation pi in paints)
                                            {
                                                if (pi.ChartStatus == EChartStatus.Existing ||
                                                    pi.ChartStatus == EChartStatus.Completed ||
                                                    pi.ChartStatus == EChartStatus.ExistingOther)
                                                {
                                                    tooth_extracted = false;
                                                }
                                            }
                                        }

                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }

                                        // The converter receives the index taken from the event,
                                        // not a running count.
                                        toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                        if (m_toothTypes == EToothView.Mixed)
                                        {
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                // Skipping a permanent tooth only raises the
                                                // counter, which the next item of the array
                                                // replaces; each listed tooth is handled on its own.
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // The slot comes from ToothPosition - 1, which need
                                                // not equal the event's index. Example: a permanent
                                                // tooth listed as 3 with ToothPosition 14 writes
                                                // slot 13 and is painted as tooth 14.
                                                toothNum = (short)tr.ToothPosition;
                                                toothNum--;
                                            }
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    // Present non-permanent tooth: reset in the slot
                                                    // taken from the event, with Hidden and Unerupted
                                                    // from the filter.
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            // Here the slot-size test and the crown test are
                                                            // combined in one condition, which behaves the same
                                                            // as the nested form: both must hold for the crown
                                                            // change.
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        // Crown handling for a permanent tooth in slot
                                                        // toothNum.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    // Printed only; paints for the tooth still run
                                                    // below.
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // A tooth still drawn as extracted is reset like a
                                                // present one, without crown handling or a try
                                                // block.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paint numbering as in the full passes, based on the
                                            // slot for permanent teeth and on the event index
                                            // otherwise.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (tr.DentitionState == EDentitionState.Primary)
                                            {
                                                // A primary tooth with no slot is skipped. The
                                                // reduced toothNum below is not used to address it;
                                                // the event index is.
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // Outside Mixed, a modified primary tooth goes to
                                                // slot K - 1 - NUM_PERM_TEETH.
                                                toothNum = toothNum - 1;
                                                toothNum -= NUM_PERM_TEETH;
                                            }
                                            // Present-tooth writes outside Mixed, with printed
                                            // failures and crown handling.
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth with paints.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Extracted teeth get the present-tooth reset
                                                // without crown handling or error capture.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // The camera is set up again for each listed tooth
                                            // outside Mixed, from the form's width over height.
                                            float viewAspectRatio = (float)m_teethWinForm.Width / (float)m_teethWinForm.Height;
                                            m_camera.SetupCamera(ref device, viewAspectRatio);

                                            // Paints follow the camera setup, numbered as in the
                                            // Mixed path.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        // This increment is replaced by the next item of the event
                                        // array, so it does not change which tooth comes next.
                                        mixedTooth++;
                                    }
                                    // FillSceneGraph runs once, after all listed teeth are
                                    // patched, not once per tooth.
                                    FillSceneGraph();
                                    break;
                                // 3D level of the listed-teeth update; no camera setup happens
                                // here.
                                case ELevel.ThreeDView:
                                    mixedTooth = 0;
                                    tooth_extracted = false;

                                    // theView is set to threeDview, and ClearViewTreatments runs
                                    // before the listed teeth are reset.
                                    theView = threeDview;
                                    ClearViewTreatments();

                                    foreach (object modifiedTooth in (object[])e.ModifiedObjects)
                                    {
                                        // Same unboxing rule: each item must be a boxed short, and
                                        // its value minus one is the list index and, for
                                        // non-permanent teeth, the slot.
                                        mixedTooth = (short)modifiedTooth - 1;
                                        DisplayTooth tr = m_mouthFilter.AllTeeth[mixedTooth];
                                        tooth_extracted = tr.Extracted;
                                        PaintInformation[] paints = tr.PaintCodes;

                                        if (tooth_extracted)
                                        {
                                            foreach (PaintInformation pi in paints)
                                            {
                                                if (pi.ChartStatus == EChartStatus.Existing ||
                                                    pi.ChartStatus == EChartStatus.Completed ||
                                                    pi.ChartStatus == EChartStatus.ExistingOther)
                                                {
                                                    tooth_extracted = false;
                                                }
                                            }
                                        }

                                        // Second extraction rule: any paint makes an extracted
                                        // tooth count as present.
                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }

                                        // Converter result for the index taken from the event.
                                        toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                        if (m_toothTypes == EToothView.Mixed)
                                        {
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // Mixed view: permanent teeth use ToothPosition - 1
                                                // as their slot.
                                                toothNum = (short)tr.ToothPosition;
                                                toothNum--;
                                            }
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth, on the 3D graph.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Extracted teeth get the present-tooth reset
                                                // without crown handling or error capture.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paints use the slot plus one for permanent teeth and
                                            // the event index plus one otherwise.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Outside Mixed, a primary tooth with no slot is
                                            // skipped, paints included.
                                            if (tr.DentitionState == EDentitionState.Primary)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                toothNum = toothNum - 1;
                                                toothNum -= NUM_PERM_TEETH;
                                            }
                                            // Present-tooth writes with printed failures and crown
                                            // handling.
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth with paints.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Extracted teeth are reset like present ones,
                                                // without a try block.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paints without camera setup, numbered as in the
                                            // Mixed path.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        // Replaced by the next item of the event array, as in the
                                        // arch section.
                                        mixedTooth++;
                                    }
                                    // FillSceneGraph runs once after the listed teeth on the 3D
                                    // graph.
                                    FillSceneGraph();
                                    break;
                            }
                        }
                        else
                        {
                            // Any other specifics: every tooth is patched at the current level,
                            // with a placement reload first when the specifics are MovedTeeth.
                            switch (m_currentLevel)
                            {
                                case ELevel.LinearView:
                                    break;
                                case ELevel.ArchView:
                                    int mixedTooth = 0;
                                    int toothNum;
                                    bool tooth_extracted = false;

                                    // theView is set to archView without switching views, and all
                                    // writes go through theView.
                                    theView = archView;

                                    // Stored placements are reloaded only when the specifics say
                                    // MovedTeeth. Otherwise m_toothPositions keeps its current
                                    // entries and only flags and paints are refreshed.
                                    if (e.Specifics == EPOAEventSpecifics.MovedTeeth)
                                    {
                                        // set the positions for moved teeth
                                        LoadMovedTeeth();

                                        // LoadMovedTeeth runs first, so the records read here are
                                        // written after it. The null connection and null-result
                                        // handling are the same as in the movement branch.
                                        m_toothMovements = Rallato.PORep.Progress.ToothPlacementRecord.GetToothToothPlacementInfoForPatient((IConnection)null, m_mouthFilter.Patient.PatientId);

                                        if (m_toothMovements != null)
                                        {
                                            foreach (ToothPlacementRecord r in m_toothMovements)
                                            {
                                                int placedTooth = (int)r.ToothNumber;

                                                if (placedTooth > NUM_PERM_TEETH)
                                                {
                                                    // Numbers above NUM_PERM_TEETH use the same offset
                                                    // mapping as under the MovedTeeth reason. All other
                                                    // numbers are 1-based, so 1 writes entry 0.
                                                    int offset = (placedTooth > MANDIBLE_FACTOR) ? 8 : 2;
                                                    placedTooth = placedTooth - NUM_PERM_TEETH;
                                                    placedTooth += offset;
                                                }
                                                else
                                                {
                                                    // Example: record number 1 writes entry 0. The
                                                    // rotation and location fields are narrowed from
                                                    // double to float as in the movement branch.
                                                    placedTooth = placedTooth - 1;
                                                }

                                                (m_toothPositions[placedTooth] as toothPos).m_rot.X = (float)r.I;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.Y = (float)r.J;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.Z = (float)r.K;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.W = (float)r.U;

                                                (m_toothPositions[placedTooth] as toothPos).m_loc.X = (float)r.X;
                                                (m_toothPositions[placedTooth] as toothPos).m_loc.Y = (float)r.Y;
                                                (m_toothPositions[placedTooth] as toothPos).m_loc.Z = (float)r.Z;

                                                // Here the counter tallies the records. It is set
                                                // back to 0 before the tooth pass, so the tally is
                                                // not used further.
                                                mixedTooth++;
                                            }
                                        }
                                    }

                                    mixedTooth = 0;
                                    // Full pass over AllTeeth with the counter as list index,
                                    // using both extraction rules.
                                    foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                    {
                                        tooth_extracted = tr.Extracted;
                                        PaintInformation[] paints = tr.PaintCodes;

                                        if (tooth_extracted)
                                        {
                                            foreach (PaintInformation pi in paints)
                                            {
                                                if (pi.ChartStatus == EChartStatus.Existing ||
                                                    pi.ChartStatus == EChartStatus.Completed ||
                                                    pi.ChartStatus == EChartStatus.ExistingOther)
                                                {
                                                    tooth_extracted = false;
                                                }
                                            }
                                        }

                                        // Second rule: any paint makes an extracted tooth count as
                                        // present.
                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }

                                        // Converter result for the running counter; -1 skips a
                                        // permanent tooth in Mixed view and a primary tooth
                                        // otherwise.
                                        toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                        if (m_toothTypes == EToothView.Mixed)
                                        {
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // Mixed view: permanent teeth take slot
                                                // ToothPosition - 1.
                                                toothNum = (short)tr.ToothPosition;
                                                toothNum--;
                                            }
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth with paints.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Teeth still drawn as extracted get the
                                                // present-tooth reset without crown handling or a
                                                // try block.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paints: slot plus one for permanent teeth, list
                                            // index plus one for the rest.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A primary tooth with no slot is skipped along with
                                            // its paints.
                                            if (tr.DentitionState == EDentitionState.Primary)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // Outside Mixed, primary slot = converter result -
                                                // 1 - NUM_PERM_TEETH.
                                                toothNum = toothNum - 1;
                                                toothNum -= NUM_PERM_TEETH;
                                            }
                                            // Present-tooth writes outside Mixed, with printed
                                            // failures and crown handling.
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Extracted teeth are reset like present ones,
                                                // without error capture.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // The camera is set up again for each tooth outside
                                            // Mixed, from the form's width over height.
                                            float viewAspectRatio = (float)m_teethWinForm.Width / (float)m_teethWinForm.Height;
                                            m_camera.SetupCamera(ref device, viewAspectRatio);

                                            // Paints after the camera, numbered as in the Mixed
                                            // path.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        // increment the dentection types
                                        mixedTooth++;
                                    }
                                    break;
                                // 3D level for other specifics: the same as the arch level, but on
                                // threeDview and without camera setup.
                                case ELevel.ThreeDView:
                                    mixedTooth = 0;
                                    tooth_extracted = false;

                                    // theView is pointed at threeDview without calling
                                    // SwitchTo3DView, unlike the movement branch.
                                    theView = threeDview;

                                    // Placements are reloaded only for the MovedTeeth specifics,
                                    // after LoadMovedTeeth.
                                    if (e.Specifics == EPOAEventSpecifics.MovedTeeth)
                                    {
                                        // set the positions for moved teeth
                                        LoadMovedTeeth();

                                        m_toothMovements = Rallato.PORep.Progress.ToothPlacementRecord.GetToothToothPlacementInfoForPatient((IConnection)null, m_mouthFilter.Patient.PatientId);

                                        // The counter is cleared before the record loop and again
                                        // before the tooth pass, so neither loop sees the other's
                                        // count.
                                        mixedTooth = 0;
                                        if (m_toothMovements != null)
                                        {
                                            foreach (ToothPlacementRecord r in m_toothMovements)
                                            {
                                                int placedTooth = (int)r.ToothNumber;

                                                if (placedTooth > NUM_PERM_TEETH)
                                                {
                                                    // Same offset mapping as in the arch branch; numbers
                                                    // up to NUM_PERM_TEETH drop by one.
                                                    int offset = (placedTooth > MANDIBLE_FACTOR) ? 8 : 2;
                                                    placedTooth = placedTooth - NUM_PERM_TEETH;
                                                    placedTooth += offset;
                                                }
                                                else
                                                {
                                                    // Numbers up to NUM_PERM_TEETH are 1-based, so
                                                    // record 1 writes entry 0.
                                                    placedTooth = placedTooth - 1;
                                                }

                                                (m_toothPositions[placedTooth] as toothPos).m_rot.X = (float)r.I;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.Y = (float)r.J;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.Z = (float)r.K;
                                                (m_toothPositions[placedTooth] as toothPos).m_rot.W = (float)r.U;

                                                (m_toothPositions[placedTooth] as toothPos).m_loc.X = (float)r.X;
                                                (m_toothPositions[placedTooth] as toothPos).m_loc.Y = (float)r.Y;
                                                (m_toothPositions[placedTooth] as toothPos).m_loc.Z = (float)r.Z;

                                                // Counts records only; reset before the tooth pass.
                                                mixedTooth++;
                                            }
                                        }
                                    }

                                    mixedTooth = 0;
                                    // Full pass over AllTeeth with both extraction rules and the
                                    // counter as list index.
                                    foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                                    {
                                        tooth_extracted = tr.Extracted;
                                        PaintInformation[] paints = tr.PaintCodes;

                                        if (tooth_extracted)
                                        {
                                            foreach (PaintInformation pi in paints)
                                            {
                                                if (pi.ChartStatus == EChartStatus.Existing ||
                                                    pi.ChartStatus == EChartStatus.Completed ||
                                                    pi.ChartStatus == EChartStatus.ExistingOther)
                                                {
                                                    tooth_extracted = false;
                                                }
                                            }
                                        }

                                        // Second rule: any paint makes an extracted tooth present.
                                        if (tooth_extracted && paints.Length != 0)
                                        {
                                            tooth_extracted = false;
                                        }

                                        // Converter result for the running counter.
                                        toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                                        if (m_toothTypes == EToothView.Mixed)
                                        {
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                // Mixed view: permanent teeth take slot
                                                // ToothPosition - 1.
                                                toothNum = (short)tr.ToothPosition;
                                                toothNum--;
                                            }
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth on the 3D graph.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Teeth still drawn as extracted are reset like
                                                // present ones, without a try block.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paints: slot plus one for permanent teeth, list
                                            // index plus one otherwise.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A primary tooth with no slot is skipped with its
                                            // paints.
                                            if (tr.DentitionState == EDentitionState.Primary)
                                            {
                                                if (toothNum == -1)
                                                {
                                                    mixedTooth++;
                                                    continue;
                                                }
                                                toothNum = toothNum - 1;
                                                toothNum -= NUM_PERM_TEETH;
                                            }
                                            // Present-tooth writes with printed failures and crown
                                            // handling.
                                            if (tooth_extracted == false)
                                            {
                                                try
                                                {
                                                    if (tr.DentitionState != EDentitionState.Permanent)
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                        // Crown handling for an extracted non-permanent
                                                        // tooth with paints.
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth].getArray().Count > 1
                                                                && ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes))))
                                                            {
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = true;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Hide = false;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).Hide = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                        if (tr.Extracted)
                                                        {
                                                            if ((theView.m_sceneGraph[0] as toothGroup)[toothNum].getArray().Count > 1)
                                                            {
                                                                if ((IsPaintTypeCrown(tr.PaintCodes) || IsPaintTypeCrown_ToothExtracted(tr.PaintCodes)))
                                                                {
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = true;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Hide = false;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Type = Etooth_Adornments.CROWN;
                                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).Hide = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception er)
                                                {
                                                    Console.WriteLine(er.ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Extracted teeth get the present-tooth reset
                                                // without error capture.
                                                if (tr.DentitionState != EDentitionState.Permanent)
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                                }
                                                else
                                                {
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][1] as tooth).ToothRemoved = tr.Hidden;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = tr.Unerupted;
                                                    ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                                }
                                            }

                                            // Paints without camera setup.
                                            if (tr.DentitionState == EDentitionState.Permanent)
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, toothNum + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                            else
                                            {
                                                bool l5srSet = CheckL5SRFlag(paints);

                                                foreach (PaintInformation pt in paints)
                                                {
                                                    ApplyPaintTypes(tr, pt, mixedTooth + 1, l5srSet, (short)pt.ChartStatus);
                                                }
                                            }
                                        }
                                        // increment the dentection types
                                        mixedTooth++;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {

                        // Reset them 1 2 1 2 1 2 1 2 .. 1 to 32.
                        int mixedTooth = 0;

                        // Generic mouth on a new region: the same first-model reset as in the
                        // movement branch, followed by SetupViews.
                        foreach (DisplayTooth tr in (m_mouthFilter.AllTeeth))
                        {
                            // Slot rule: converter result for permanent teeth, counter for the
                            // rest, and -1 skips a primary tooth.
                            int toothNum = Rallato.Chart.Engine3D.ToothWindowIdConvert.To(tr.DentitionState, (short)mixedTooth);

                            if (tr.DentitionState == EDentitionState.Primary)
                            {
                                if (toothNum == -1)
                                {
                                    mixedTooth++;
                                    continue;
                                }
                                // Example: a converter result of NUM_PERM_TEETH + 2 leaves
                                // toothNum at 1, while the primary tooth itself is reset through
                                // the counter.
                                toothNum--;
                                toothNum -= NUM_PERM_TEETH;
                            }
                            try
                            {
                                // refresh all teeth, remove any extraction, braces, etc. any thing that could have
                                // been associated with the previous dentition state information
                                // and set to it's dentition state
                                if (theView.m_sceneGraph.Count > 0)
                                {
                                    // Writes are skipped when the current view has no nodes; only
                                    // the first model of each slot is reset.
                                    if (tr.DentitionState != EDentitionState.Permanent)
                                    {
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ClearToothTreatments();
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).SetDentition(tr.DentitionState);
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).ToothRemoved = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).Unerupted = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[mixedTooth][0] as tooth).TextureSet = false;
                                    }
                                    else
                                    {
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ClearToothTreatments();
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).SetDentition(tr.DentitionState);
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).ToothRemoved = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).Unerupted = false;
                                        ((theView.m_sceneGraph[0] as toothGroup)[toothNum][0] as tooth).TextureSet = false;
                                    }
                                }
                            }
                            catch (Exception er)
                            {
                                // A failure for one tooth is printed and the loop goes on.
                                Console.WriteLine(er.ToString());
                            }
                            // Advanced after each tooth so it stays equal to the list index.
                            mixedTooth++;
                        }

                        // SetupViews runs once, after all teeth are reset.
                        SetupViews();
                    }

                    #endregion
                    break;
            }

            // FullRender runs after every reason, including reasons without a case. It is skipped
            // only when an exception escapes one of the blocks above that have no try.
            FullRender();
        }
    }
}
