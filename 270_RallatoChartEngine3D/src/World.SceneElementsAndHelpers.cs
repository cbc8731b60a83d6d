/*
 * Helpers on the World scene root keep the tooth scene graph in step with a mouth filter's teeth.
 * SelectTeethModels uses the dentition states to decide whether the chart is permanent, primary or
 * mixed. It records that choice in the shared static m_toothTypes and in theView, fills the scene
 * graph to match, and then restores default tooth rotations. ClearViewTreatments walks the same
 * teeth and resets the scene nodes of teeth that have no paint codes, using ToothWindowIdConvert
 * to turn a primary tooth's window number into a node index. The other helpers test paint codes,
 * reload models from the memory-map factory, and supply a surface flag mapping and a position
 * record.
 */
using System;
using System.Collections;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Rallato.Shared;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.Globals;

namespace Rallato.Chart.Engine3D
{
    /// <summary>
    /// This is the root node for the scene graph.
    /// </summary>
    public partial class World
    {
        #region InnerClasses
        /// <summary>
        /// Delegate type for a method that receives the Direct3D device.
        /// </summary>
        public delegate void AsyncDelegate(Device device);

        #endregion

        /// <summary>
        /// Static, so the tooth type chosen by SelectTeethModels is shared by every World instance;
        /// it stays Permanent until a mouth filter has been examined.
        /// </summary>
        internal static EToothView m_toothTypes = EToothView.Permanent;

        #region manage Scene render elements
        /// <summary>
        /// Resets the nodes in theView's first scene group for each tooth that has no paint codes:
        /// treatments cleared, dentition set from the tooth, removed flags cleared, and unerupted
        /// and texture flags cleared; teeth that have paint codes keep their state.
        /// </summary>
        private void ClearViewTreatments()
        {
            // id is the tooth's position in AllTeeth; it is also the window number passed to the
            // converter and the node index for non-primary teeth.
            int id = 0;  // primary or permanent tooth id
            int nViewNumber = 0;  // window id (1-32) NOT (-1)
            foreach(Rallato.POAssist.Progress.Mouth.DisplayTooth tooth in m_mouthFilter.AllTeeth)
            {
                // For permanent teeth this returns id unchanged; for primary teeth it looks id up
                // in the primary table, which gives -1 where a window holds no primary tooth; any
                // other dentition state gives -1.
                nViewNumber = ToothWindowIdConvert.To(tooth.DentitionState, (short)id);
                
                if(tooth.DentitionState == EDentitionState.Primary)
                {
                    // A primary tooth whose window has no primary mapping has no node to reset, so
                    // it is skipped, but id must still advance to stay aligned with AllTeeth.
                    if(nViewNumber == -1)
                    {
                        id++;
                        continue;
                    }
                    else
                    {
                        // Turns the table's primary number into a node index by subtracting one
                        // and then NUM_PERM_TEETH: window 3 maps to 33, which gives 32 minus
                        // NUM_PERM_TEETH.
                        nViewNumber--;
                        nViewNumber = nViewNumber - NUM_PERM_TEETH;
                    }
                }
                try
                { 
                    // Non-primary teeth, including any state the converter maps to -1, use id
                    // directly as the node index.
                    if(tooth.DentitionState != Rallato.Common.Mouth.EDentitionState.Primary)
                    {
                        // Only a tooth with no paint codes is reset: element 0 of its group gets
                        // the full reset, while element 1 only has ToothRemoved cleared.
                        if(tooth.PaintCodes.Length == 0)
                        {
                            (theView.m_sceneGraph[0] as toothGroup)[id][0].ClearToothTreatments();
                            (theView.m_sceneGraph[0] as toothGroup)[id][0].SetDentition(tooth.DentitionState);
                            (theView.m_sceneGraph[0] as toothGroup)[id][0].ToothRemoved = false;
                            (theView.m_sceneGraph[0] as toothGroup)[id][1].ToothRemoved = false;

                            (theView.m_sceneGraph[0] as toothGroup)[id][0].Unerupted = false;
                            (theView.m_sceneGraph[0] as toothGroup)[id][0].TextureSet = false;
                        }
                    }
                    else
                    {
                        // The same reset as the non-primary branch, but addressed by the converted
                        // primary node index instead of id.
                        if(tooth.PaintCodes.Length == 0)
                        {
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][0].ClearToothTreatments();
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][0].SetDentition(tooth.DentitionState);
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][0].ToothRemoved = false;
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][1].ToothRemoved = false;
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][0].Unerupted = false;
                            (theView.m_sceneGraph[0] as toothGroup)[nViewNumber][0].TextureSet = false;

                        }
                    }
                }
                catch(Exception e)
                {
                    // An exception while resetting one tooth is written to the console and the
                    // loop goes on, so the remaining teeth are still processed.
                    Console.WriteLine(e.ToString());
                }

                // Advanced on every path that does not skip early, so id keeps matching the
                // tooth's position in AllTeeth.
                id++;
            }
        }

        /// <summary>
        /// Restores the default tooth orientation to all teeth in the current view.
        /// </summary>
        private void SetDefaultRotations()
        {
            // xcount runs alongside the foreach so that each group in the view can be addressed by
            // its position.
            int		xcount = 0;

            // Only the 3D and arch views are handled; for the linear view the method does nothing.
            if(theLevel == ELevel.ThreeDView)
            {
                foreach(object a in threeDview.m_sceneGraph[0] as toothGroup)
                {
                    MeshGroup	ThisGrp = (MeshGroup)a;
                    (threeDview.m_sceneGraph[0] as toothGroup)[xcount][0].RestoreDefaultRotation();
                    xcount ++;
                }
            }
            else if(theLevel == ELevel.ArchView)
            {
                foreach(object a in archView.m_sceneGraph[0] as toothGroup)
                {
                    MeshGroup	ThisGrp = (MeshGroup)a;
                    (archView.m_sceneGraph[0] as toothGroup)[xcount][0].RestoreDefaultRotation();
                    xcount ++;
                }
            }
        }

        /// <summary>
        /// Classifies the filter's teeth as permanent, primary or mixed, stores the result in
        /// theView.ViewToothType and m_toothTypes, rebuilds the scene graph with the matching fill
        /// method, and returns true when no permanent tooth was found.
        /// </summary>
        private bool SelectTeethModels(Rallato.POAssist.Progress.Mouth.IChartMouthFilter mouthFilter)
        {
            bool bExistPermanentTooth = false;
            bool bExistPrimaryTooth = false;
            int nIndex = 0;
            // Counts the teeth ahead of the first permanent tooth; nIndex ends as that tooth's
            // position, or as the total count if there is no permanent tooth.
            foreach(Rallato.POAssist.Progress.Mouth.DisplayTooth t in mouthFilter.AllTeeth)
            {
                if(t.DentitionState == Rallato.Common.Mouth.EDentitionState.Permanent)
                {
                    bExistPermanentTooth = true;
                    break;
                }
                nIndex++;
            }
            // Any tooth before the first permanent one is taken to mean that primary teeth are
            // present, whatever its own state: for example, a non-permanent tooth at position 0
            // followed by a permanent one gives nIndex 1.
            if(nIndex > 0)
            {
                bExistPrimaryTooth = true;
            }
            else
            {
                // Reached only when nIndex is 0; scans the first NUM_PERM_TEETH entries for a
                // primary tooth, and a single hit marks the chart mixed.
                for(int i = nIndex; i < NUM_PERM_TEETH; i++)
                {
                    if(mouthFilter.AllTeeth[i].DentitionState == Rallato.Common.Mouth.EDentitionState.Primary)
                    {
                        bExistPrimaryTooth = true;
                        m_toothTypes = EToothView.Mixed;
                        break;
                    }
                }
            }
            // No permanent tooth at all means a primary-only chart, even when bExistPrimaryTooth
            // was never set.
            if(!bExistPermanentTooth)
            {
                theView.ViewToothType = EToothView.Primary;
                m_toothTypes = EToothView.Primary;
                FillSceneGraph();			
            }
            else if((bExistPermanentTooth) && (bExistPrimaryTooth))
            {
                theView.ViewToothType = EToothView.Mixed;				
                m_toothTypes = EToothView.Mixed;
                FillMixedSceneGraph(mouthFilter);
            }
            else if(bExistPermanentTooth)
            {
                theView.ViewToothType = EToothView.Permanent;
                m_toothTypes = EToothView.Permanent;
                FillSceneGraph();
            }
            // Default rotations are applied only after the new scene graph has content.
            if(!SceneGraphIsEmpty)
            {
                SetDefaultRotations();
            }

            // True for a primary-only chart and false whenever a permanent tooth exists.
            return bExistPermanentTooth ? false : true;
        }

        /// <summary>
        /// Returns true as soon as any paint code is one of the six whole, three-quarter or post
        /// crown types; an empty array gives false.
        /// </summary>
        private bool IsPaintTypeCrown(Rallato.POAssist.Progress.Mouth.PaintInformation[] paintCodes)
        {
            for(int i = 0; i < paintCodes.Length; i++)
            {
                if ((paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Crown3_4) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown3_4) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown3_4_5S) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Crown_Whole) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown_Whole) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Crown3_4_5S))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any paint code is one of the three post-crown types with an extracted
        /// tooth or passes IsPaintTypeBridgePonticType; an empty array gives false.
        /// </summary>
        private bool IsPaintTypeCrown_ToothExtracted(Rallato.POAssist.Progress.Mouth.PaintInformation[] paintCodes)
        {
            for(int i = 0; i < paintCodes.Length; i++)
            {
                if((paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown3_4_5S_ToothExtracted) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown3_4_ToothExtracted) || 
                    (paintCodes[i].PaintType == Rallato.Common.Mouth.EPaintType.Post_Crown_Whole_ToothExtracted) || 
                    (IsPaintTypeBridgePonticType(paintCodes[i].PaintType)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the permanent, primary and mixed gum and tongue models, the root and crown
        /// models, the bridge adornments and the implants from the factory singleton, writing each
        /// into its field by reference together with the current device.
        /// </summary>
        private void ResetMemoryMapFactory()
        {
            Rallato._3DMemMap.MemMap.MMFactory3d thisFactory = Rallato._3DMemMap.MemMap.MMFactory3d.Instance;
            thisFactory.Load3DGumsTongueModelsFromMemoryMap(ref tongueGums, device);
            thisFactory.LoadPri3DGumsTongueModelsFromMemoryMap(ref pritongueGums, device);
            thisFactory.LoadMixed3DGumsTongueModelsFromMemoryMap(ref mixedtongueGums, device);
            thisFactory.LoadNewRootModelsFromMemoryMap(ref newRoots, device);
            thisFactory.LoadNewCrownModelsFromMemoryMap(ref newCrowns, device);
            thisFactory.LoadBridgeModelsFromMemoryMap(ref toothAdornments, device);
            thisFactory.LoadImplantModelsFromMemoryMap(ref implants, device);
        }

        /// <summary>
        /// Any paint code that meets the first test also meets the second, so the method returns
        /// true exactly when at least one code has mesial, occlusal, distal, lingual and class five
        /// all set; an empty array gives false.
        /// </summary>
        private  bool CheckL5SRFlag(Rallato.POAssist.Progress.Mouth.PaintInformation[] paintCodes)
        {
            bool bSpecialisL5SR = false;
            bool bSpecialisLC5 = false;
            for(int i = 0; i < paintCodes.Length; i++)
            {
                if(paintCodes[i].Mesial && paintCodes[i].Occulsal && paintCodes[i].Distal && paintCodes[i].Lingual && paintCodes[i].Classfive)
                {
                    bSpecialisL5SR = true;
                }
                if(paintCodes[i].Lingual && paintCodes[i].Classfive)
                {
                    bSpecialisLC5 = true;
                }
            }
            if(bSpecialisL5SR && bSpecialisLC5)
                return true;
            else
                return false;
        }

        #endregion
    }

    /// <summary>
    /// Pairs one surface restoration flag with the 2D paint surface mask flag for the same surface.
    /// </summary>
    internal class SurfaceRestorationMappingElement
    {
        public Rallato.Common.Progress.ESurfaceRestorationFlags m_SRFlag;
        public Rallato.Common.Mouth.EPaint2DSurfMaskFlags m_PaintSurfMaskFlag;

        public SurfaceRestorationMappingElement(Rallato.Common.Progress.ESurfaceRestorationFlags SRFlag, Rallato.Common.Mouth.EPaint2DSurfMaskFlags PaintSurfMaskFlag)
        {
            m_SRFlag         = SRFlag;
            m_PaintSurfMaskFlag = PaintSurfMaskFlag;
        }
    }

    /// <summary>
    /// A fixed lookup between restoration flags and paint surface mask flags, filled once by the
    /// static constructor with ten pairs.
    /// </summary>
    internal class SurfaceRestorationMapping
    {
        /// <summary>
        /// Holds the entries in the order they are added; readonly fixes the reference, not the
        /// contents.
        /// </summary>
        static readonly private ArrayList m_Mappings; //of SurfaceRestorationMappingElement

        static SurfaceRestorationMapping()
        {
            m_Mappings = new ArrayList();
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.LabialSurface , 
                                                                   EPaint2DSurfMaskFlags.LabialSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.LingualSurface , 
                                                                   EPaint2DSurfMaskFlags.LingualSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.DistalSurface , 
                                                                   EPaint2DSurfMaskFlags.DistalSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.MesialSurface , 
                                                                   EPaint2DSurfMaskFlags.MesialSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.OcclusalSurface , 
                                                                   EPaint2DSurfMaskFlags.OcclusalSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.DistoLingualSurface , 
                                                                   EPaint2DSurfMaskFlags.DistoLingualSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.MesiaLingualSurface , 
                                                                   EPaint2DSurfMaskFlags.MesiaLingualSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.DistoLabialSurface , 
                                                                   EPaint2DSurfMaskFlags.DistoLabialSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.MesioLabialSurface , 
                                                                   EPaint2DSurfMaskFlags.MesioLabialSurface  ));
            m_Mappings.Add( new SurfaceRestorationMappingElement(  ESurfaceRestorationFlags.FacialSurface , 
                                                                   EPaint2DSurfMaskFlags.FacialSurface  ));
        }

        /// <summary>
        /// Returns the shared list itself, so a caller that adds or removes entries changes the
        /// table for every later caller.
        /// </summary>
        static public ArrayList GetMappings()
        {
            return m_Mappings;
        }
    }

    /// <summary>
    /// This class is used to hold a tooths position either in arch or 3D space.  
    /// </summary>
    internal class toothPos
    {
        internal Quaternion		m_rot;
        internal Vector3		m_loc;


        public Quaternion Rot
        {
            get
            {
                return m_rot;
            }
            set
            {
                m_rot = value;
            }
        }

        public Vector3 Loc
        {
            get
            {
                return m_loc;
            }
            set
            {
                m_loc = value;
            }
        }


        /// <summary>
        /// Starts at the identity rotation (x, y and z zero, w one), which means no rotation,
        /// placed at the origin.
        /// </summary>
        public toothPos()
        {
            m_rot = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
            m_loc = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Converts a tooth window number into a tooth number for a given dentition state; it has only
    /// static members and a private constructor.
    /// </summary>
    internal class ToothWindowIdConvert
    {
        /// <summary>
        /// Indexed by window number 0 to 31: windows 3 to 12 give primary numbers 33 to 42, windows
        /// 19 to 25 give 43 to 49, windows 26 to 28 give 50 to 52, and the other twelve windows
        /// give -1.
        /// </summary>
        static readonly int[] ToothWindowToPrimaryToothNumberMapping = new int[]
        {
            -1, -1,-1, 
            33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 
            -1,-1,-1,-1,-1,-1, 
            43, 44, 45, 46, 47, 48, 49, 
            50, 51, 52, 
            -1, -1, -1
        };

        private ToothWindowIdConvert()
        {
        }

        /// <summary>
        /// Permanent window numbers are used as tooth numbers unchanged.
        /// </summary>
        public static int ToPermanent(short ToothWinNumber)
        {
            return ToothWinNumber;
        }

        public static int ToPrimary(short ToothWinNumber)
        {
            // Window numbers at or above the table length of 32 return -1 instead of indexing past
            // the end.
            if (ToothWinNumber < ToothWindowToPrimaryToothNumberMapping.Length)
            {
                return ToothWindowToPrimaryToothNumberMapping[ToothWinNumber];
            }
            else
            {
                return -1;
            }
        }

        public static int To(EDentitionState dentition, short ToothWinNumber)
        {
            // Any dentition state other than permanent or primary yields -1.
            switch (dentition)
            {
                case EDentitionState.Permanent: return ToPermanent(ToothWinNumber);
                case EDentitionState.Primary: return ToPrimary(ToothWinNumber);
                default: return -1;
            }
        }
    }
}
