/*
 * Builds and clears the scene graphs of tooth and soft tissue meshes, and chooses, creates and
 * configures the Direct3D device they are drawn on. Device creation reads the windowed settings
 * that FindBestWindowedMode writes (ChooseInitialSettings runs it after enumeration), so those
 * settings must exist before InitializeGraphics runs. InitializeGraphics creates the device,
 * builds the arch and 3D views, optionally loads every model into shared lists, and then resets
 * the tooth positions. FillSceneGraph and FillMixedSceneGraph empty all three view graphs and
 * refill the graph for m_currentLevel from those shared lists, according to m_toothTypes.
 * RestoreDeviceObjects sets the camera, filtering and lights again after each device reset.
 */
using Rallato.Controls;
using System;
using Rallato.POAssist;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace Rallato.Chart.Engine3D
{
    public partial class World
    {
        #region Scene Graph(ChangeScene, etc)

        /// <summary>
        /// Fills the mixed scene graph.(Toggle between Mixed, Permanent and Primary)
        /// </summary>
        /// <param name="mouthFilter">The mouth filter.</param>
        private void FillMixedSceneGraph(Rallato.POAssist.Progress.Mouth.IChartMouthFilter mouthFilter)
        {
            // The mode is recorded first, so later calls that branch on m_toothTypes, such as
            // FillSceneGraph and LoadMovedTeeth, take the mixed path.
            m_toothTypes = EToothView.Mixed;
            // Clears the graphs of all three views, so only the graph for the current level is
            // filled again below; this sets SceneGraphIsEmpty to true, and the end of the method
            // sets it back to false.
            EmptySceneGraph();
            try
            {
                switch (m_currentLevel)
                {
                    case ELevel.ArchView:

                        //add the teeth
                        m_tg = new toothGroup(device);
                        // A group is added for every permanent slot, even one left empty, so
                        // position i in m_tg lines up with tooth i of the filter and of ArchMixed
                        // unless an exception stops the loop.
                        for(int i = 0; i < NUM_PERM_TEETH; i++)
                        {
                            MeshGroup mg = new MeshGroup(device, 6);
                            // ToPrimary maps the permanent slot to a primary tooth id; a negative
                            // result means the slot has no primary counterpart, which selects the
                            // hidden branch below.
                            int iPriIndex = ToothWindowIdConvert.ToPrimary((short)i);
                            // MeshObject is a reference type (FillSceneGraph sets Location on a
                            // foreach variable of that type, which C# allows only for classes), so
                            // these Location and Hide writes change the shared meshes stored in
                            // m_toothlist, not copies of them.
                            if (mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Permanent)
                            {
                                mg.Add(m_toothlist[i][0]);
                                mg.Add(m_toothlist[i][1]);

                                mg[0].Location = ArchMixed[i];
                                mg[1].Location = ArchMixed[i];

                                mg[0].Hide = false;
                                mg[1].Hide = false;
                            }
                            else if (iPriIndex < 0 && mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Primary)
                            {
                                mg.Add(m_toothlist[i][0]);
                                mg.Add(m_toothlist[i][1]);

                                mg[0].Location = ArchMixed[i];
                                mg[1].Location = ArchMixed[i];

                                mg[0].Hide = true;
                                mg[1].Hide = true;
                            }
                            else if (mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Primary)
                            {
                                // The index arithmetic takes primary ids to start right after the
                                // permanent range. For example, an id of NUM_PERM_TEETH + 1
                                // selects entry 0 of m_primarytoothlist, and NUM_PERM_TEETH + 3
                                // selects entry 2.
                                mg.Add(m_primarytoothlist[iPriIndex - NUM_PERM_TEETH - 1][0]);
                                mg.Add(m_primarytoothlist[iPriIndex - NUM_PERM_TEETH - 1][1]);

                                mg[0].Location = ArchMixed[i];
                                mg[1].Location = ArchMixed[i];

                                mg[0].Hide = false;
                                mg[1].Hide = false;
                            }
                            // When the dentition state is neither Permanent nor Primary, no branch
                            // runs and an empty group is added here, which keeps the slot
                            // numbering intact.
                            m_tg.Add(mg);
                        }
                        // The tooth group goes into slot 0 and the soft tissue group into slot 1,
                        // the layout that EmptySceneGraph and the implant check in FillSceneGraph
                        // both assume.
                        archView.m_sceneGraph.Add(m_tg);

                        //add the soft tissue
                        m_mgsT = new MeshGroup(device);
                        // Mixed soft tissue meshes keep the locations they already have; unlike
                        // the primary path in FillSceneGraph, none of them are repositioned.
                        foreach (MeshObject mgT in m_mixedSoftTissuelist)
                        {
                            m_mgsT.Add(mgT);
                        }
                        archView.m_sceneGraph.Add(m_mgsT);
                        break;

                    case ELevel.ThreeDView:

                        //add the teeth
                        m_tg = new toothGroup(device);
                        for(int i = 0; i < NUM_PERM_TEETH; i++)
                        {
                            MeshGroup mg = new MeshGroup(device, 6);
                            int iPriIndex = ToothWindowIdConvert.ToPrimary((short)i);

                            if (mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Permanent)
                            {
                                mg.Add(m_toothlist[i][0]);
                                mg.Add(m_toothlist[i][1]);

                                // Vector3 is a struct, so pos is a copy; lowering its Z shifts
                                // only these two meshes and leaves the ThreeDMixed table
                                // unchanged.
                                Vector3 pos = ThreeDMixed[i];
                                pos.Z -= PERM_ARCH_FROM3D_FUDGE;
                                mg[0].Location = pos;
                                mg[1].Location = pos;

                                mg[0].Hide = false;
                                mg[1].Hide = false;
                            }
                            else if (iPriIndex < 0 && mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Primary)
                            {
                                mg.Add(m_toothlist[i][0]);
                                mg.Add(m_toothlist[i][1]);

                                Vector3 pos = ThreeDMixed[i];
                                pos.Z -= PERM_ARCH_FROM3D_FUDGE;
                                mg[0].Location = pos;
                                mg[1].Location = pos;

                                mg[0].Hide = true;
                                mg[1].Hide = true;
                            }
                            else if (mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Primary)
                            {
                                mg.Add(m_primarytoothlist[iPriIndex - NUM_PERM_TEETH - 1][0]);
                                mg.Add(m_primarytoothlist[iPriIndex - NUM_PERM_TEETH - 1][1]);

                                Vector3 pos = ThreeDMixed[i];
                                pos.Z -= PERM_ARCH_FROM3D_FUDGE;
                                mg[0].Location = pos;
                                mg[1].Location = pos;

                                mg[0].Hide = false;
                                mg[1].Hide = false;
                            }
                            m_tg.Add(mg);
                        }
                        threeDview.m_sceneGraph.Add(m_tg);

                        //add the soft tissue
                        m_mgsT = new MeshGroup(device);
                        foreach (MeshObject mgT in m_mixedSoftTissuelist)
                        {
                            m_mgsT.Add(mgT);
                        }
                        threeDview.m_sceneGraph.Add(m_mgsT);
                        break;

                    // Linear view gets no meshes, but SceneGraphIsEmpty is still set to false at
                    // the end.
                    case ELevel.LinearView:

                        break;
                }
            }
            catch (Exception e)
            {
                // A failure, such as an index past the end of a table, is only written to the
                // console; m_tg may then be partly built and not yet added to any graph.
                System.Console.WriteLine(e.ToString());
            }

            // Set even after a caught exception or for LinearView, so the flag only records that a
            // fill was attempted.
            SceneGraphIsEmpty = false;
        }

        /// <summary>
        /// Fills the scene graph.(Toggle between Permanent and Primary)
        /// </summary>
        public void FillSceneGraph()
        {
            try
            {
                // Must be read before EmptySceneGraph wipes theView's graph. A tooth group holding
                // more than two meshes means extra meshes were attached beyond the base pair, so
                // the filter is reapplied after the rebuild. Slot 0 is assumed to be a toothGroup;
                // any other type makes the cast null, the foreach throws, and the outer catch
                // skips the whole rebuild.
                bool bAreImplantsLoadedAlready = false;
                if (theView.m_sceneGraph.Count > 0)
                {
                    foreach (MeshGroup mg in theView.m_sceneGraph[0] as toothGroup)
                    {
                        if (mg.getArray().Count > 2)
                        {
                            bAreImplantsLoadedAlready = true;
                            break;
                        }
                    }
                }

                EmptySceneGraph();
                // firstMove is a running index into the position table that runs parallel to the
                // order of the stored tooth list; the primary branches reset it and reuse it for
                // soft tissue.
                int firstMove = 0;
                if (m_toothTypes == EToothView.Permanent)
                {
                    switch (m_currentLevel)
                    {
                        case ELevel.LinearView:
                            break;

                        case ELevel.ArchView:

                            //add the teeth
                            m_tg = new toothGroup(device);
                            foreach (MeshGroup mgPerm in m_toothlist)
                            {
                                MeshGroup mg = new MeshGroup(device, 6);
						
                                // The k-th stored group gets ArchPerms[k], so ArchPerms needs at
                                // least as many entries as m_toothlist has groups.
                                mgPerm[0].Location = ArchPerms[firstMove];
                                mgPerm[1].Location = ArchPerms[firstMove];

                                mgPerm[0].Hide = false;
                                mgPerm[1].Hide = false;

                                // The stored group itself, not the one just created, goes into
                                // m_tg; the scene graph and m_toothlist therefore hold the same
                                // group objects.
                                mg = mgPerm;
                                firstMove++;
                                m_tg.Add(mg);
                            }
                            archView.m_sceneGraph.Add(m_tg);

                            //add the soft tissue
                            m_mgsT = new MeshGroup(device);
                            foreach (MeshObject mgT in m_softTissuelist)
                            {
                                m_mgsT.Add(mgT);
                            }
                            archView.m_sceneGraph.Add(m_mgsT);

                            // theView's graph is set to the arch view's graph, so later reads
                            // through theView, including the implant check at the top of this
                            // method, find the tooth group in slot 0.
                            theView.m_sceneGraph = archView.m_sceneGraph;
                            break;

                        case ELevel.ThreeDView:

                            //add the teeth
                            m_tg = new toothGroup(device);
                            foreach (MeshGroup mgPerm in m_toothlist)
                            {
                                MeshGroup mg = new MeshGroup(device, 6);
						
                                // The permanent 3D path places teeth at ThreeDPerms unchanged,
                                // with no Z offset.
                                mgPerm[0].Location = ThreeDPerms[firstMove];
                                mgPerm[1].Location = ThreeDPerms[firstMove];

                                mgPerm[0].Hide = false;
                                mgPerm[1].Hide = false;
                                mg = mgPerm;
                                firstMove++;
                                m_tg.Add(mg);
                            }
                            threeDview.m_sceneGraph.Add(m_tg);

                            //add the soft tissue
                            m_mgsT = new MeshGroup(device);
                            foreach (MeshObject mgT in m_softTissuelist)
                            {
                                m_mgsT.Add(mgT);
                            }
                            threeDview.m_sceneGraph.Add(m_mgsT);

                            // theView is pointed at the 3D view's graph, just as the arch branch
                            // does for the arch view.
                            theView.m_sceneGraph = threeDview.m_sceneGraph;
                            break;
                    }
                }
                else if (m_toothTypes == EToothView.Primary)
                {
                    switch (m_currentLevel)
                    {
                        case ELevel.LinearView:
                            break;

                        case ELevel.ArchView:

                            //add the teeth
                            m_tg = new toothGroup(device);
                            foreach (MeshGroup mgPrim in m_primarytoothlist)
                            {
                                MeshGroup mg = new MeshGroup(device, 6);
						
                                // ArchPrimarys is indexed the same way and needs at least as many
                                // entries as m_primarytoothlist.
                                mgPrim[0].Location = ArchPrimarys[firstMove];
                                mgPrim[1].Location = ArchPrimarys[firstMove];

                                mgPrim[0].Hide = false;
                                mgPrim[1].Hide = false;
                                mg = mgPrim;
                                firstMove++;
                                m_tg.Add(mg);
                            }
                            archView.m_sceneGraph.Add(m_tg);

                            //add the soft tissue
                            m_mgsT = new MeshGroup(device);
                            // The counter is reset and reused. Entries 0, 1 and 2 of the primary
                            // soft tissue list get the top gums, bottom gums and tongue locations,
                            // and any further entries keep the locations they have.
                            firstMove = 0;
                            foreach (MeshObject mgT in m_primarySoftTissuelist)
                            {
                                if (firstMove == 0)
                                {
                                    mgT.Location = m_topPrimaryGumsLoc;
                                }
                                else if (firstMove == 1)
                                {
                                    mgT.Location = m_bottomPrimaryGumsLoc;
                                }
                                else if (firstMove == 2)
                                {
                                    mgT.Location = m_primaryTongueLoc;
                                }
                                m_mgsT.Add(mgT);
                                firstMove++;
                            }
                            archView.m_sceneGraph.Add(m_mgsT);

                            theView.m_sceneGraph = archView.m_sceneGraph;
                            break;

                        case ELevel.ThreeDView:

                            #region Primary teeth
                            //add the teeth
                            m_tg = new toothGroup(device);
                            foreach (MeshGroup mgPrim in m_primarytoothlist)
                            {
                                MeshGroup mg = new MeshGroup(device, 6);
                                // pos is a struct copy, so subtracting PRIM_ARCH_FROM3D_FUDGE from
                                // Z moves only these meshes and leaves the ThreeDPrimarys table
                                // unchanged.
                                Vector3 pos = ThreeDPrimarys[firstMove];
                                pos.Z -= PRIM_ARCH_FROM3D_FUDGE;
                                mgPrim[0].Location = pos;
                                mgPrim[1].Location = pos;

                                mgPrim[0].Hide = false;
                                mgPrim[1].Hide = false;
                                mg = mgPrim;
                                firstMove++;
                                m_tg.Add(mg);
                            }
                            threeDview.m_sceneGraph.Add(m_tg);

                            //add the soft tissue
                            m_mgsT = new MeshGroup(device);
                            firstMove = 0;
                            // Uses the same ordered placement as the arch branch: top gums, bottom
                            // gums, then tongue.
                            foreach (MeshObject mgT in m_primarySoftTissuelist)
                            {
                                if (firstMove == 0)
                                {
                                    mgT.Location = m_topPrimaryGumsLoc;
                                }
                                else if (firstMove == 1)
                                {
                                    mgT.Location = m_bottomPrimaryGumsLoc;
                                }
                                else if (firstMove == 2)
                                {
                                    mgT.Location = m_primaryTongueLoc;
                                }
                                m_mgsT.Add(mgT);
                                firstMove++;
                            }
                            threeDview.m_sceneGraph.Add(m_mgsT);

                            #endregion
                            theView.m_sceneGraph = threeDview.m_sceneGraph;
                            break;
			
                    }
                }
                else if (m_toothTypes == EToothView.Mixed)
                {
                    // Mixed mode rebuilds through FillMixedSceneGraph, which empties the graphs a
                    // second time before filling the one for the current level.
                    FillMixedSceneGraph(m_mouthFilter);
                }

                if (bAreImplantsLoadedAlready)
                {
                    // After the rebuild, runs the mouth update again with the current filter,
                    // reported as FilterModified, but only when extra meshes were found before the
                    // graphs were emptied.
                    MouthUpdater(m_mouthFilter, new POAEventArgs(EInfoChangedReason.FilterModified));
                }


            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            // Set to false even when the rebuild threw or no branch matched m_toothTypes.
            SceneGraphIsEmpty = false;
        }

        /// <summary>
        /// Empties the scene graph.
        /// </summary>
        internal void EmptySceneGraph()
        {
            // Each graph is assumed to hold a toothGroup in slot 0 and MeshGroups after it. For
            // any other type the as cast gives null and the Clear call throws, and this method
            // does not catch that. Each group's inner array is cleared before the graph itself is
            // cleared.
            int i = theView.m_sceneGraph.Count;
            for (int j = 0; j < i; j++)
            {
                if (j == 0)//tooth array
                {
                    (theView.m_sceneGraph[j] as toothGroup).getArray().Clear();
                }
                else //mesh object data array
                {
                    (theView.m_sceneGraph[j] as MeshGroup).getArray().Clear();
                }
            }
            theView.m_sceneGraph.Clear();

            // If theView shares its graph with this view, as FillSceneGraph arranges, that graph
            // is already empty and the count here is zero.
            i = archView.m_sceneGraph.Count;
            for (int j = 0; j < i; j++)
            {
                if (j == 0)//tooth array
                {
                    (archView.m_sceneGraph[j] as toothGroup).getArray().Clear();
                }
                else //mesh object data array
                {
                    (archView.m_sceneGraph[j] as MeshGroup).getArray().Clear();
                }
            }
            archView.m_sceneGraph.Clear();

            i = threeDview.m_sceneGraph.Count;
            for (int j = 0; j < i; j++)
            {
                if (j == 0)//tooth array
                {
                    (threeDview.m_sceneGraph[j] as toothGroup).getArray().Clear();
                }
                else //mesh object data array
                {
                    (threeDview.m_sceneGraph[j] as MeshGroup).getArray().Clear();
                }
            }
            threeDview.m_sceneGraph.Clear();
            // Set only after all three graphs are empty; the fill methods set it back to false.
            SceneGraphIsEmpty = true;
        }
        #endregion

        #region DirectX Initialization of the SDK
		
        /// <summary>
        /// Chooses the initial settings. Shows a dialog if user has not
        /// already overridden from the command line
        /// </summary>
        /// <returns>Boolean</returns>
        public bool ChooseInitialSettings()
        {
            // The callback is registered before Enumerate runs, so the enumeration has
            // ConfirmDevice available when it walks the device combinations.
            enumerationSettings.ConfirmDeviceCallback = new D3DEnumeration.ConfirmDeviceCallbackType(ConfirmDevice);
            enumerationSettings.Enumerate();

            m_teethWinForm.Cursor = Cursors.Default;

            // Just Need to initialize desktop device settings
            // This way we will atleast have a desktop surface that can be resized
            // without worrying about device resets and etc.

            return FindBestWindowedMode(false, false);
        }
		
        /// <summary>
        /// Called during initial device initialization, this code checks the 
        /// device for some minimum set of capabilities
        /// </summary>
        /// <param name="caps"></param>
        /// <param name="vertexProcessingType"></param>
        /// <param name="adapterFormat"></param>
        /// <param name="backBufferFormat"></param>
        /// <returns>Boolean(True if device succeeds, False if it fails)</returns>
        protected bool ConfirmDevice(Caps caps, VertexProcessingType vertexProcessingType, Format adapterFormat, Format backBufferFormat)
        {
            // The back buffer format must be usable as a render target that supports blending
            // after the pixel shader, on this adapter and device type; otherwise the combination
            // is rejected before any other check.
            if (!Manager.CheckDeviceFormat(caps.AdapterOrdinal, caps.DeviceType, adapterFormat, Usage.RenderTarget | Usage.QueryPostPixelShaderBlending, ResourceType.Surface, backBufferFormat))
                return false;

            // A combination offering pure hardware vertex processing is refused whatever its
            // texture capabilities are.
            if (vertexProcessingType == VertexProcessingType.PureHardware)
                return false;

            // Accepted when textures support either an alpha palette or alpha; the order of these
            // two checks does not change the result.
            if (caps.TextureCaps.SupportsAlphaPalette)
                return true;

            if (caps.TextureCaps.SupportsAlpha)
                return true;

            // AlphaPalette and Alpha supports were not found
            return false;
        }
		
        /// <summary>
        /// Enumerates available Direct3D adapters, devices, modes, etc. and 
        /// chooses the "best" device as a starting point for the app.
        /// </summary>
        /// <param name="doesRequireHardware"></param>
        /// <param name="doesRequireReference"></param>
        /// <returns>Boolean</returns>
        public bool FindBestWindowedMode(bool doesRequireHardware, bool doesRequireReference)
        {
            // The desktop mode of the first adapter is the reference: only windowed combos whose
            // adapter format equals this mode's format qualify, even on other adapters.
            DisplayMode mode = Manager.Adapters[0].CurrentDisplayMode;

            GraphicsAdapterInfo bestAdapterInfo = null;
            GraphicsDeviceInfo bestDeviceInfo = null;
            DeviceCombo bestDeviceCombo = null;
            bool foundHal = false;

            foreach (GraphicsAdapterInfo adapterInfo in enumerationSettings.AdapterInfoList)
            {
                foreach (GraphicsDeviceInfo deviceInfo in adapterInfo.DeviceInfoList)
                {
                    // The two flags filter by device type; passing both as true excludes every
                    // device, because a device cannot be both Hardware and Reference, and the
                    // method then returns false.
                    if (doesRequireHardware && deviceInfo.DevType != DeviceType.Hardware)
                        continue;

                    if (doesRequireReference && deviceInfo.DevType != DeviceType.Reference)
                        continue;

                    foreach (DeviceCombo deviceCombo in deviceInfo.DeviceComboList)
                    {
                        // True when the back buffer format equals the adapter format; on a
                        // hardware combo this both wins the selection and ends the search.
                        bool bAdapterMatchesBB = (deviceCombo.BackBufferFormat == deviceCombo.AdapterFormat);
                        if (!deviceCombo.IsWindowed)
                            continue;

                        if (deviceCombo.AdapterFormat != mode.Format)
                            continue;

                        // If we haven't found a compatible DeviceCombo yet, or if this set
                        // is better (because it's a HAL), then save it
                        if ((bestDeviceCombo == null) ||
                            (bestDeviceCombo.DevType != DeviceType.Hardware && deviceInfo.DevType == DeviceType.Hardware) ||
                            ((deviceCombo.DevType == DeviceType.Hardware) && bAdapterMatchesBB))
                        {
                            // A combo becomes the current best when nothing is chosen yet, when it
                            // upgrades a non-hardware choice to hardware, or when it is a hardware
                            // combo with matching formats. For example, a hardware combo with an
                            // X8R8G8B8 adapter and an A8R8G8B8 back buffer is kept while the
                            // search goes on; a later hardware combo using X8R8G8B8 for both
                            // replaces it and stops the search.
                            bestAdapterInfo = adapterInfo;
                            bestDeviceInfo = deviceInfo;
                            bestDeviceCombo = deviceCombo;
                            // Only a hardware combo with matching formats stops the search;
                            // foundHal carries that stop out through the device loop and the
                            // adapter loop.
                            if (deviceInfo.DevType == DeviceType.Hardware && bAdapterMatchesBB)
                            {
                                foundHal = true;
                                break; // Found a HAL 
                            }
                        }
                    }
                    if (foundHal)
                        break;
                }
                if (foundHal)
                    break;
            }

            // When nothing qualified, the windowed settings are left unchanged and the caller gets
            // false.
            if (bestDeviceCombo == null)
                return false;

            graphicsSettings.WindowedAdapterInfo = bestAdapterInfo;
            graphicsSettings.WindowedDeviceInfo = bestDeviceInfo;
            graphicsSettings.WindowedDeviceCombo = bestDeviceCombo;
            graphicsSettings.IsWindowed = true;
            graphicsSettings.WindowedDisplayMode = mode;
            // Width and height come from the edges of the client rectangle; for example, Left 0
            // and Right 640 give a width of 640.
            graphicsSettings.WindowedWidth = m_teethWinForm.ClientRectangle.Right - m_teethWinForm.ClientRectangle.Left; ;
            graphicsSettings.WindowedHeight = m_teethWinForm.ClientRectangle.Bottom - m_teethWinForm.ClientRectangle.Top; ;
            if (enumerationSettings.AppUsesDepthBuffer)
            {
                // The depth format and the other per-combo choices all take entry 0 of their
                // enumerated lists, so each of those lists must be non-empty for the chosen combo.
                graphicsSettings.WindowedDepthStencilBufferFormat = (DepthFormat)bestDeviceCombo.DepthStencilFormatList[0];
            }
            graphicsSettings.WindowedMultisampleType = (MultiSampleType)bestDeviceCombo.MultiSampleTypeList[0];
            // Quality 0 is used whichever multisample type was chosen.
            graphicsSettings.WindowedMultisampleQuality = 0;
            graphicsSettings.WindowedVertexProcessingType = (VertexProcessingType)bestDeviceCombo.VertexProcessingTypeList[0];
            graphicsSettings.WindowedPresentInterval = (PresentInterval)bestDeviceCombo.PresentIntervalList[0];

            return true;
        }
		
        /// <summary>
        /// Builds presentation parameters.
        /// </summary>
        public void BuildPresentParamsFromSettings()
        {
            // Copies the chosen settings into presentParams; CreateDevice calls this first and
            // then overwrites the back buffer count, format and size.
            presentParams.Windowed = graphicsSettings.IsWindowed;	//windowed mode
            presentParams.BackBufferCount = 1;
            presentParams.MultiSample = graphicsSettings.MultisampleType;
            presentParams.MultiSampleQuality = graphicsSettings.MultisampleQuality;
            // With Discard, back buffer contents are not kept after a present, so every frame has
            // to be drawn in full.
            presentParams.SwapEffect = SwapEffect.Discard;

            presentParams.EnableAutoDepthStencil = enumerationSettings.AppUsesDepthBuffer;	//depth buffer

            presentParams.AutoDepthStencilFormat = graphicsSettings.DepthStencilBufferFormat;
            presentParams.PresentFlag = PresentFlag.None;
            // The size here is the client area; CreateDevice replaces it with the form's outer
            // Width and Height.
            presentParams.BackBufferWidth = m_teethWinForm.ClientRectangle.Right - m_teethWinForm.ClientRectangle.Left;
            presentParams.BackBufferHeight = m_teethWinForm.ClientRectangle.Bottom - m_teethWinForm.ClientRectangle.Top;
            presentParams.BackBufferFormat = graphicsSettings.DeviceCombo.BackBufferFormat;
            presentParams.FullScreenRefreshRateInHz = 0;	//The refresh rate of the display in hz
            // Immediate presents without waiting for the vertical retrace.
            presentParams.PresentationInterval = PresentInterval.Immediate;	//present immediately
            presentParams.DeviceWindow = m_teethWinForm;

        }
        #endregion

        #region Worldview(ToggleViews etc)

        /// <summary>
        /// Switches to the view for m_currentLevel, then loads the textures once. The two steps
        /// have separate try blocks, so a failed view switch still lets the textures load.
        /// m_TexturesLoaded is set only after all three loads succeed; if any of them throws, the
        /// next call repeats all three.
        /// </summary>
        public void SetupViews()
        {
            try
            {
                switch (m_currentLevel)
                {
                    case ELevel.ArchView:
                        SwitchToArchView();
                        break;
                    case ELevel.ThreeDView:
                        SwitchTo3DView();
                        break;
                    case ELevel.LinearView:
                        SwitchToLinearView();
                        break;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
            try
            {
                if (!m_TexturesLoaded)
                {
                    theView.LoadPermanentTextures(device);
                    theView.LoadPrimaryTextures(device);
                    theView.LoadAdornmentTextures(device);
                    m_TexturesLoaded = true;
                }
			
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }
        #endregion

        #region Direct3D Setup & Initialization
        /// <summary>
        /// Restores device parameters such as camera, lights and filtering.
        /// Called after the device is created and whenever it is reset.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RestoreDeviceObjects(object sender, EventArgs e)
        {
            // Called directly by InitializeEnvironment and again by the device's DeviceReset
            // event, because a reset discards the sampler, render and light state set here.
            active = true;
		
            //set up transform matrices
            float aspect = m_teethWinForm.Width / (float)(m_teethWinForm.Height);
            // The aspect ratio uses the form's outer size with float division; for example, 800 by
            // 600 gives about 1.333. It is recomputed on each reset, so a resized form gets a new
            // ratio.
            m_camera.SetupCamera(ref device,aspect);
		
            //set the sampler states
            if(device.DeviceCaps.TextureFilterCaps.SupportsMinifyAnisotropic)
            {
                // Minification prefers anisotropic filtering, then linear; if neither is supported
                // the sampler keeps its current filter. Magnification below follows the same rule.
                device.SamplerState[0].MinFilter = TextureFilter.Anisotropic;
            }
            else if(device.DeviceCaps.TextureFilterCaps.SupportsMinifyLinear)
            {
                device.SamplerState[0].MinFilter = TextureFilter.Linear;
            }

            if(device.DeviceCaps.TextureFilterCaps.SupportsMagnifyAnisotropic)
            {
                device.SamplerState[0].MagFilter = TextureFilter.Anisotropic;
            }
            else if(device.DeviceCaps.TextureFilterCaps.SupportsMagnifyLinear)
            {
                device.SamplerState[0].MagFilter = TextureFilter.Linear;
            }

            device.RenderState.ShadeMode = Microsoft.DirectX.Direct3D.ShadeMode.Gouraud;

            // Six lights are set up only when the device reports more than one active light, or
            // -1; otherwise the scene relies on a white ambient render state alone. Light 5 is
            // configured but left disabled.
            if(device.DeviceCaps.MaxActiveLights>1 || device.DeviceCaps.MaxActiveLights == -1)
            {

                device.Lights[0].Type = Microsoft.DirectX.Direct3D.LightType.Directional;
                device.Lights[0].Direction = new Vector3(8.6f, -24.1f, 32.5f);
                device.Lights[0].Position = new Vector3(11.6f, 0.2f, -210.1f);
                device.Lights[0].DiffuseColor = new ColorValue(150,150,150);
                device.Lights[0].AmbientColor = new ColorValue(150,150,150);
                device.Lights[0].Range = 300.0f;
                device.Lights[0].Attenuation0 = 2.5f;
                device.Lights[0].Attenuation1 = 0.0f;
                device.Lights[0].InnerConeAngle = 1.0f;
                device.Lights[0].OuterConeAngle = 1.5f;
                device.Lights[0].Enabled = true;

                device.Lights[1].Type = Microsoft.DirectX.Direct3D.LightType.Point;
                // Light 1 is placed on the view axis at the camera's BehindLookat depth, so its
                // position follows the camera values read at each reset.
                device.Lights[1].Position = new Vector3(0.0f, 0.0f, m_camera.BehindLookat + 0);
                device.Lights[1].Direction = new Vector3(0.0f, 0.0f, m_camera.CameraPos);
                device.Lights[1].DiffuseColor = new ColorValue(200,200,200);
                device.Lights[1].Range = 300.0f;
                device.Lights[1].Attenuation0 = 1.0f;
                device.Lights[1].Attenuation1 = 0.0f;
                device.Lights[1].Attenuation2 = 0.0f;
                device.Lights[1].InnerConeAngle = 5.0f;
                device.Lights[1].OuterConeAngle = 10.0f;
                device.Lights[1].Enabled = true;

                device.Lights[2].Type = Microsoft.DirectX.Direct3D.LightType.Point;
                device.Lights[2].DiffuseColor = new ColorValue(50,50,50);
                device.Lights[2].AmbientColor = new ColorValue(15,15,15);
                device.Lights[2].Range = 140.0f;
                device.Lights[2].Attenuation0 = 0.5f;
                device.Lights[2].Attenuation1 = 0.0f;
                device.Lights[2].InnerConeAngle = 1.0f;
                device.Lights[2].OuterConeAngle = 1.5f;
                device.Lights[2].Position = new Vector3(14.8f,23.6f,-120.4f); //top
                device.Lights[2].Enabled = true;


                device.Lights[3].Type = Microsoft.DirectX.Direct3D.LightType.Point;
                device.Lights[3].DiffuseColor = new ColorValue(100,100,100);
                device.Lights[3].AmbientColor = new ColorValue(15,15,15);
                device.Lights[3].Range = 200.0f;
                device.Lights[3].Attenuation0 = 1.0f;
                device.Lights[3].Attenuation1 = 0.0f;
                device.Lights[3].InnerConeAngle = 1.0f;
                device.Lights[3].OuterConeAngle = 1.5f;
                device.Lights[3].Position = new Vector3(10.4f,-4.8f,-150.2f); //bottom
                device.Lights[3].Enabled = true;

                //the lights in 3d positioning chart
                device.Lights[4].Type = Microsoft.DirectX.Direct3D.LightType.Point;
                device.Lights[4].DiffuseColor = new ColorValue(75,75,75);
                device.Lights[4].AmbientColor = new ColorValue(15,15,15);
                device.Lights[4].Range = 100.0f;
                device.Lights[4].Attenuation0 = 2.0f;
                device.Lights[4].Attenuation1 = 0.0f;
                device.Lights[4].InnerConeAngle = 1.0f;
                device.Lights[4].OuterConeAngle = 1.5f;
                device.Lights[4].Position = new Vector3(10.4f,16.0f,-80.1f); //right
                device.Lights[4].Enabled = true;


                device.Lights[5].Type = Microsoft.DirectX.Direct3D.LightType.Point;
                device.Lights[5].DiffuseColor = new ColorValue(50,50,50);
                device.Lights[5].AmbientColor = new ColorValue(15,15,15);
                device.Lights[5].Range = 200.0f;
                device.Lights[5].Attenuation0 = 0.5f;
                device.Lights[5].Attenuation1 = 0.0f;
                device.Lights[5].InnerConeAngle = 1.0f;
                device.Lights[5].OuterConeAngle = 1.5f;
                device.Lights[5].Position = new Vector3(14.8f,4.8f,-120.2f);
                device.Lights[5].Enabled = false;
            }
            else	
            {
                device.RenderState.Ambient = System.Drawing.Color.White;
            }
		
            // Invalidate requests a repaint, so the restored state is drawn.
            m_teethWinForm.Invalidate();
        }
		
        /// <summary>
        /// Creates the device with the currently chosen settings, and sets the
        /// DeviceReset and DeviceResizing function callbacks.
        /// </summary>
        private void CreateDevice()
        {
            // The present parameters are built from the settings first; the lines that follow
            // override the back buffer to a single A8R8G8B8 buffer the size of the whole form.
            BuildPresentParamsFromSettings();

            presentParams.BackBufferCount = 1;
            presentParams.BackBufferFormat = Format.A8R8G8B8;
            presentParams.BackBufferWidth = m_teethWinForm.Width;
            presentParams.BackBufferHeight = m_teethWinForm.Height;
            CreateFlags flags;

            // Set default settings
            if (graphicsSettings.VertexProcessingType == VertexProcessingType.Software)
            {
                // The chosen vertex processing type maps to creation flags; PureHardware adds
                // PureDevice, and any other value throws ApplicationException before a device is
                // created.
                flags = CreateFlags.SoftwareVertexProcessing;
            }
            else if (graphicsSettings.VertexProcessingType == VertexProcessingType.Mixed)
            {
                flags = CreateFlags.MixedVertexProcessing;
            }
            else if (graphicsSettings.VertexProcessingType == VertexProcessingType.Hardware)
            {
                flags = CreateFlags.HardwareVertexProcessing;
            }
            else if (graphicsSettings.VertexProcessingType == VertexProcessingType.PureHardware)
            {
                flags = CreateFlags.HardwareVertexProcessing | CreateFlags.PureDevice;
            }
            else
            {
                throw new System.ApplicationException();
            }

            if (isMultiThreaded)
            {
                // Multithreaded creation is added on top of the vertex processing flags when
                // isMultiThreaded is set.
                flags |= CreateFlags.MultiThreaded;
            }

            // The device uses the adapter ordinal and device type from the settings and is bound
            // to the form.
            device = new Microsoft.DirectX.Direct3D.Device(graphicsSettings.AdapterOrdinal, graphicsSettings.DevType, m_teethWinForm, flags, presentParams);

            active = true;
            ready = true;
            behavior = flags;

            BehaviorFlags tempBehavior = new BehaviorFlags(flags);
            {
                // DeviceReset reruns RestoreDeviceObjects, so the camera, filters and lights are
                // set again after a reset; DeviceResizing goes to EnvironmentResized.
                device.DeviceReset += new System.EventHandler(this.RestoreDeviceObjects);
                device.DeviceResizing += new System.ComponentModel.CancelEventHandler(this.EnvironmentResized);
            }
            renderState = device.RenderState;
        }

        /// <summary>
        /// Initializes the environment.
        /// </summary>
        public void InitializeEnvironment()
        {
            // The device info is read before the attempt, so the outer catch can test which device
            // type failed.
            GraphicsAdapterInfo graphicsAdapterInfo = graphicsSettings.AdapterInfo;
            GraphicsDeviceInfo graphicsDeviceInfo = graphicsSettings.DeviceInfo;

            try
            {
                // Device creation, caching of its state objects, view creation and the state
                // restore all run inside the same outer try.
                CreateDevice();
                renderState = device.RenderState;
                sampleState = device.SamplerState;
                textureStates = device.TextureState;
                graphicsCaps = device.DeviceCaps;

                try
                {
                    InitializeDeviceObjects();
                    RestoreDeviceObjects(null, null);
                    active = true;
                    return;
                }
                catch (System.Exception e)
                {
                    // A failure after the device exists disposes it and leaves device null.
                    // The exception is then passed on to the outer catch.
                    string exception = e.StackTrace;
                    System.Console.WriteLine(e.ToString());
                    device.Dispose();
                    device = null;
                    throw;
                }
            }
            catch
            {
                // A failed hardware device gets a fallback: FindBestWindowedMode(false, true)
                // accepts only Reference devices, and the method then recurses. If no reference
                // device qualifies, or the failing device was not Hardware, the exception is
                // rethrown to the caller.
                if (graphicsDeviceInfo.DevType == DeviceType.Hardware)
                {
                    if (FindBestWindowedMode(false, true))
                    {
                        this.InitializeEnvironment();
                        return;
                    }
                }
                throw;
            }				
			
			
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        protected void InitializeDeviceObjects()
        {
            // Both views are built again on the current device, replacing any earlier ones, so
            // their graphs start empty and must be filled again afterwards.
            archView = new ArchView(device);
            threeDview = new ThreeDView(device);

            //check the current views and thake action
            switch (m_currentLevel)
            {
                case ELevel.ArchView:
                    theView = archView;
                    break;
                case ELevel.ThreeDView:
                    theView = threeDview;
                    break;
                // For LinearView, theView is left as it was.
                case ELevel.LinearView:
                    break;
            }

            // Models load only when LoadModelsThisTime is set; that load also adds the tooth
            // position entries that LoadMovedTeeth writes into.
            if (LoadModelsThisTime)
            {
                Load3DModelsFromDisk();
            }
        }
		
        /// <summary>
        /// Initializes the graphics.
        /// </summary>
        public void InitializeGraphics()
        {
            // Order matters: InitializeEnvironment creates the device and may load the models, and
            // LoadMovedTeeth then writes into the m_toothPositions entries that loading added.
            Timer.StartTimer();
            InitializeEnvironment();
            LoadMovedTeeth();
		
        }

        //Loads moved the teeth
        private void LoadMovedTeeth()
        {
            // Resets each tooth to its arch position from the table for m_toothTypes, with the
            // identity rotation (0,0,0,1). m_toothPositions must already hold at least
            // NUM_PERM_TEETH entries (NUMBER_OF_PRIMARY_TEETH for primary), or indexing throws; an
            // entry that is not a toothPos gives null from the cast and also throws.
            if (m_toothTypes == EToothView.Permanent)
            {
                for (int i = 0; i < NUM_PERM_TEETH; i++)
                {
                    (m_toothPositions[i] as toothPos).Loc = ArchPerms[i];
                    (m_toothPositions[i] as toothPos).Rot = new Quaternion(0, 0, 0, 1);
                }
            }
            else if (m_toothTypes == EToothView.Mixed)
            {
                for (int i = 0; i < NUM_PERM_TEETH; i++)
                {
                    (m_toothPositions[i] as toothPos).Loc = ArchMixed[i];
                    (m_toothPositions[i] as toothPos).Rot = new Quaternion(0, 0, 0, 1);
                }
            }
            else if (m_toothTypes == EToothView.Primary)
            {
                for (int i = 0; i < NUMBER_OF_PRIMARY_TEETH; i++)
                {
                    (m_toothPositions[i] as toothPos).Loc = ArchPrimarys[i];
                    (m_toothPositions[i] as toothPos).Rot = new Quaternion(0, 0, 0, 1);
                }
            }
        }
        #endregion

        #region Loading 3D files

        /// <summary>
        /// Load models from memory map or disk
        /// </summary>
        internal void Load3DModelsFromDisk()
        {
            // Position entries are appended, not replaced: Permanent and Mixed add NUM_PERM_TEETH
            // entries, Primary adds NUMBER_OF_PRIMARY_TEETH, and each further call makes the list
            // longer.
            if (m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Mixed)
            {
                for (int i = 0; i < NUM_PERM_TEETH; i++)
                {
                    m_toothPositions.Add(new toothPos());
                }
            }
            else if (m_toothTypes == EToothView.Primary)
            {
                for (int i = 0; i < NUMBER_OF_PRIMARY_TEETH; i++)
                {
                    m_toothPositions.Add(new toothPos());
                }
            }

            // Every mesh list is recreated on the current device, so groups built for an earlier
            // device are dropped.
            m_toothlist = new toothGroup(device);
            m_primarytoothlist = new toothGroup(device);

            m_softTissuelist = new MeshGroup(device);
            m_primarySoftTissuelist = new MeshGroup(device);
            m_mixedSoftTissuelist = new MeshGroup(device);

            m_implantList = new MeshGroup(device, 4);
            m_bridgeList = new MeshGroup(device, 32);
            m_primaryBridgeList = new MeshGroup(device, NUMBER_OF_PRIMARY_TEETH);

            // The collections that the memory-map path fills are emptied first, so repeated loads
            // do not duplicate meshes.
            this.teethMeshList.Clear();
            this.tongueGums.Clear();
            this.pritongueGums.Clear();
            this.mixedtongueGums.Clear();
            this.toothAdornments.Clear();
            this.implants.Clear();
            this.newRoots.Clear();
            this.newCrowns.Clear();

            try
            {
                // MeshObject.MMF selects the memory-map source; otherwise each loader reads its
                // model from a file.
                if (MeshObject.MMF)
                {
                    Rallato._3DMemMap.MemMap.MMFactory3d instance = Rallato._3DMemMap.MemMap.MMFactory3d.Instance;
                    //always load mesh files first
                    if (instance.VertexDataLoaded)
                    {
                        // When the shared MMFactory3d instance already holds vertex data, meshes
                        // are built from it on this device and copied into the local collections;
                        // otherwise each collection is filled by its own memory-map loader.
                        instance.LoadMeshesFromVertexData(this.device);
                        this.tongueGums.AddRange(instance.GumsTongueMeshes);
                        this.pritongueGums.AddRange(instance.PriGumsTongueMeshes);
                        this.mixedtongueGums.AddRange(instance.MixedGumsTongueMeshes);
                        this.implants.AddRange(instance.ImplantMeshes);
                        this.toothAdornments.AddRange(instance.BridgeMeshes);
                        this.newRoots.AddRange(instance.NewRootMeshes);
                        this.newCrowns.AddRange(instance.NewCrownMeshes);
                    }
                    else
                    {				
                        instance.Load3DGumsTongueModelsFromMemoryMap(ref tongueGums, device);
                        instance.LoadPri3DGumsTongueModelsFromMemoryMap(ref pritongueGums, device);
                        instance.LoadMixed3DGumsTongueModelsFromMemoryMap(ref mixedtongueGums, this.device);
                        instance.LoadNewRootModelsFromMemoryMap(ref newRoots, device);
                        instance.LoadNewCrownModelsFromMemoryMap(ref newCrowns, device);
                        instance.LoadBridgeModelsFromMemoryMap(ref toothAdornments, this.device);
                        instance.LoadImplantModelsFromMemoryMap(ref implants, device);
                    }
				
                    // These loaders run after the collections above are filled, as the earlier
                    // comment requires. A failure in any loader skips the ones after it, and the
                    // catch only logs it, so the lists can be left partly filled.
                    LoadToothAdornmentsMMF();
                    LoadPermanentTeethMMF();
                    LoadPrimaryTeethMMF();
                    LoadPermanentSoftTissuesMMF();
                    LoadPrimarySoftTissuesMMF();
                    LoadMixedSoftTissuesMMF();
				
                }
                else
                {
				
                    LoadToothAdornments();
                    LoadPermanentTeeth();
                    LoadPrimaryTeeth();
                    LoadPermanentSoftTissues();
                    LoadPrimarySoftTissues();
                    LoadMixedSoftTissues();
				
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
			
        }

        /// <summary>
        /// Loads the permanent soft tissues.
        /// </summary>
        private void LoadPermanentSoftTissues()
        {
            try
            {
                // Adds the top gums, bottom gums and tongue, in that order, at their stored
                // locations; if a later file fails to load, the meshes already added stay in the
                // list and the error is only logged.
                m_softTissuelist.Add(new MeshObject("permanent_topgums.x", device, m_topGumsLocation, new Vector3(0,1,0), 0,1,1,1));
                m_softTissuelist.Add(new MeshObject("permanent_bottomgums.x", device, m_bottomGumsLocation, new Vector3(0,1,0), 0,1, 1,1));
                m_softTissuelist.Add(new MeshObject("permanent_tongue.x", device, m_tongueLocation));
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }
        #endregion
    }
}
