using System;
using System.Windows.Forms;
using System.Collections;

using Rallato.PORep.Records.Common;
using Rallato.Persist;
using Rallato.ObjectLib;   
using Rallato.PORep.Records.Treatment;   
using Rallato.PORep.Enum;   
using Rallato.PORep.Progress;   
using Rallato.POAssist;   
using Rallato.POAssist.Progress;   
using Rallato.POAssist.Progress.Mouth;  
using Rallato.Persist.Common.Metadata;  

using MathUtil;
using ImportBigFiles;
using PORep;
using Rallato.Shared;
using Rallato.Chart.Engine3D;
using Rallato.Controls;
using Rallato.Chart.Engine3D.PaintMini;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.Direct3DX;
using Infragistics;
using ClassLib3DMemMap;

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// World is facade to the 3tags.
	///	It keeps track of the objects in the 3D world.  It then 
	///  assigns actors to the models.  It moves the models and 
	///  actors to position in the world.
	/// Does geometric calculations....
	/// 
	/// as well as showing things
	/// 
	/// </summary>
	public partial class World
	{
		/// <summary>
		/// Static, so every World instance shares one current level; setting theLevel on any
		/// instance changes it for all of them.
		/// </summary>
		public static ELevel m_currentLevel;

        // For all classes in this library to use
        internal ArrayList m_toothPositions;
        internal EntityCollection<ToothPlacementRecord> m_toothMovements;

        //keeps track of the different movements that occured to the tooth
        //so that when the doctor undoes everything, it resets to how the starting tooth was set
        internal ArrayList m_positionHasChanged; //so if position changes then a change change, will indicate that the starting tooth and final tooth will not be the same.
        internal ArrayList m_rotationHasChanged; //same thing as comment above for rotation.
        internal ArrayList m_rotationRestored;//so if a tooth has been rotated then restored to the original value, this value will increase which means that the tooth was rotated
        //and then was restored.

        //start SaveTooth for undo and redo of saved teeth
        internal static toothGroup m_toothlist;
        internal static MeshGroup m_implantList;
        internal static MeshGroup m_bridgeList;
        internal static MeshGroup m_primaryBridgeList;
        internal static toothGroup m_primarytoothlist;
        internal static MeshGroup m_softTissuelist;
        internal static MeshGroup m_primarySoftTissuelist;
        internal static MeshGroup m_mixedSoftTissuelist;
        //end SaveTooth for undo and redo of saved teeth

        private const int NUM_TOOTH_ADORNMENTS = 6;
        private const int NUM_IMPLANT_MODELS = 4;
        private const int MAXILLARY_MAX_NUM = 16;
        private const int NUMBER_OF_PRIMARY_TEETH = 20;
        private const int NUM_PERM_TEETH = 32;
        /// <summary>
        /// Multiplier that scales 3D permanent-arch coordinates into 2D arch-view coordinates;
        /// FetchFudgeFactor always returns this value, whatever the current dentition.
        /// </summary>
        internal const float PERM_ARCH_FROM3D_FUDGE = 1.448647f;
        /// <summary>
        /// Same scaling for the primary arch. It is declared here but nothing in this file reads
        /// it, so callers that need the primary factor must reference it directly.
        /// </summary>
        internal const float PRIM_ARCH_FROM3D_FUDGE = 1.2f;
        private const int DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MANDIBLE = 8;
        private const int DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MAXILLA = 2;
        private const int MANDIBLE_FACTOR = 42;

        private Rallato.POAssist.Progress.Mouth.IChartMouthFilter m_mouthFilter = null;

        private Control m_teethWinForm;
        private int m_parentWidth;
        private int m_parentHeight;
        private readonly float m_transparency;
        private bool m_dentitionEventRegistered = false;
        private bool m_TexturesLoaded = false;

        private toothGroup m_tg;
        private MeshGroup m_mgsT;

        internal Camera m_camera;

        Vector3 eyePart; 

        internal int m_leftBound;		
        internal int m_topBound;		
        internal int m_rightBound;		
        internal int m_bottomBound;		

        protected RenderStateManager renderState;							// Renderstate manager used to preset the adapter, texture, and blending. Also the renderstates to be changed between preset

        protected SamplerStateManagerCollection sampleState;                 // Sampler state manager

        protected TextureStateManagerCollection textureStates;              // Texture state manager

        internal View theView;

        private ArchView archView;
        private ThreeDView threeDview;
        
        private Caps graphicsCaps;          // Caps for the device
        private CreateFlags behavior;  // Indicate sw or hw vertex processing
        private Device device;              // Rendering device

        /// <summary>
        /// While true the device cannot be reset yet, so rendering should wait until a reset
        /// succeeds.
        /// </summary>
        private bool deviceLost;            // Indicates that the device has been lost and cannot be reset at present

  

        protected bool active;              // Window is active?
        protected bool ready;               // App is done initializing?
        protected bool hasFocus;            // App has focus?
        protected bool frameMoving;         // Single-step frame?
        protected bool singleStep;          // Is app time presently paused?
        protected float appTime;            // Current time id seconds
        protected float elapsedTime;        // Time elapsed since last frame

        // Variables to store device settings
        private int minDepthBits;
        private int minStencilBits;
		
        // properties
        //-----------------------------------------------------------------------------
        protected Microsoft.DirectX.Direct3D.Caps Caps 
        { 
            get { return graphicsCaps; } 
        }				
                                                            // Max Sizes
        protected Microsoft.DirectX.Direct3D.BehaviorFlags BehaviorFlags 
        { 
            // Builds a new BehaviorFlags wrapper on every read, so changes to the returned object
            // do not alter the stored create flags.
            get { return new Microsoft.DirectX.Direct3D.BehaviorFlags( behavior) ; } 
        }	
                                                            // HW or SW vertex processing
        protected int MinDepthBits
        {
            get { return minDepthBits; }
            set
            { 
                minDepthBits=value;
                // Mirrors the value into the enumeration settings so device enumeration rejects
                // depth formats with fewer bits; setting only the field would not affect format
                // selection.
                enumerationSettings.AppMinDepthBits=value;
            }
        }		
                                                            // Min Number of depth/stencil bits
        protected int MinStencilBits 
        {
            get { return minStencilBits; } 
            set
            { 
                minStencilBits=value;
                // Same mirroring for stencil bits; both must be set before devices are enumerated
                // to take effect.
                enumerationSettings.AppMinStencilBits=value;
            }
        }			
		
		
		/// <summary>
		/// is there a patient loaded?
		/// </summary>
		public bool PatientLoaded { get; private set; }
		
		public  Device Dvice
		{
			get
			{
				return device;
			}
		}
		
		/// <summary>
		/// exposes the camera
		/// </summary>
		public  Camera theCamera
		{
			get
			{
				return m_camera;
			}
			set
			{
				m_camera = value;
			}
		}
		
		
		public  View TheView
		{
			get
			{
				return theView;
			}
		}
		
		/// <summary>
		/// the upper/lower, left/right, etc..
		/// </summary>
		public  ELevel theLevel
		{
			get
			{
				return  m_currentLevel;
			}
			set
			{
				m_currentLevel = value;
			}
		}
		
		/// <summary>
		/// are we opening the bite?
		/// </summary>
		public  bool OpeningMouth { get; set; }
		
		/// <summary>
		/// the 16 for perm, and 20 for primary
		/// </summary>
		public  EToothView Dentition
		{
			get
			{
				return m_toothTypes;
			}
		}
		
		/// <summary>
		/// Mirrors the window-active flag; the setter only stores the value and has no other
		/// effect.
		/// </summary>
		internal  bool IsActive
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}
		
		internal  void ToggleGums()
		{
			if (m_gumsOn) // turn off gums
			{
				m_gumsOn = false;
			}
			else // turn gums on
			{
				m_gumsOn = true;
			}
			
			// Let TView know we are updating GumsOn
			this.theView.GumsOn = m_gumsOn;
			
		}
		
		// Getter setter for DentitionType
		public static EToothView DentitionType
		{
			get { return m_toothTypes; }
			set { m_toothTypes = value; }
		}
        /// <summary>
        /// The fudge factor to convert from 3D coordinates to 
        /// 2D coordinates. For Permanent teeth 
        /// </summary>
        public float FetchFudgeFactor
        {
            // Returns the permanent factor even when Dentition is primary; use
            // PRIM_ARCH_FROM3D_FUDGE when converting a primary arch.
            get { return PERM_ARCH_FROM3D_FUDGE; }
        }
	}  // end of 3d engine class
}
