/*
 * Base class for the 3D chart views. It holds the Direct3D device, a scene graph list whose
 * entries subclasses render, and static texture arrays shared by every instance. The Load methods
 * fill those arrays from image files or from solid-color bitmaps built from chart appearance
 * settings. They catch and discard any exception, so a failure leaves the remaining slots null.
 * Render with a size only records the scene dimensions, and the other virtual members do nothing
 * here.
 */
using System;
using System.Collections;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Shared.Settings;
using ChartAppearance = Rallato.Shared.Settings.Chart.ChartAppearance;

namespace Rallato.Chart.Engine3D
{	
	public class View
	{
		#region Data Members
		/// <summary>
		/// These arrays are static, so textures loaded through one View are seen by all of them.
		/// The sizes 32 and 20 match the loop counts of the permanent and primary loaders.
		/// </summary>
		internal static Texture[]		m_textureArray = new Texture[32];
		internal static Texture[]		m_primaryTextureArray = new Texture[20];
        internal static Texture[]		m_adornmentTextureArray = new Texture[6];
		internal Device					device;
		internal ArrayList				m_sceneGraph;
		protected int m_teethRectWidth;
		protected int m_teethRectHeight;
		internal Texture	m_backImage;

		protected EToothView	m_VtoothTypes = EToothView.Permanent;

		internal void ClearScene()
		{
			m_sceneGraph.Clear();
		}

		internal bool GumsOn
		{
			get{ return m_gumsOn;}
			set{ m_gumsOn = value;}
		}

		internal int SceneWidth
		{
			get{ return m_teethRectWidth;}
			set{ m_teethRectWidth = value;}
		}

		internal int SceneHeight
		{
			get{ return m_teethRectHeight;}

			set{ m_teethRectHeight = value;}
		}

		internal EToothView ViewToothType
		{
			get{ return m_VtoothTypes;}
			set{ m_VtoothTypes = value;}
		}
		internal bool m_gumsOn = true;
		#endregion

		#region Constructors
		public View(Device dv)
		{
			m_sceneGraph = new ArrayList();
			device = dv;
		}
		#endregion

		#region Class Methods
		/// <summary>
		/// Assigns locations in enumeration order. Entry 0 must be a MeshGroup, and locations must
		/// have at least as many elements as it yields, or an index exception is thrown.
		/// </summary>
		internal virtual void SetTeethLocations(ref Vector3[] locations)
		{
			int index = 0;
			foreach(MeshObject t in (MeshGroup)m_sceneGraph[0])
			{
				t.Location = locations[index++];
			}
		}

		public virtual void Render(int Width,int Height)
		{
			m_teethRectWidth = Width;
			m_teethRectHeight = Height;
		}

		public virtual void Render(Vector3 axis , float Rotation, float transparency){}

		public virtual void Select(Ray r){}

        //Loads our Permanent Tooth textures at application startup
		internal void LoadPermanentTextures(Device dev)
		{
		   try
		   {
                for(int i = 0; i < 32; i++)
                {
                    // Every slot loads the same bitmap, which gives each tooth its own Texture
                    // object.
                    View.m_textureArray[i] = TextureLoader.FromFile(dev, @"toothcolor.bmp");
				}
		   }
		   catch(Exception ex) 
			{
                    ex.ToString();
			}
		}

		//Loads our Primary Tooth textures at application startup
		internal void LoadPrimaryTextures(Device dev)
		{
			try
			{
				for(int i = 0; i < 20; i++)
				{
					View.m_primaryTextureArray[i] = TextureLoader.FromFile(dev, @"toothcolor.bmp");
				}
			}
			catch(Exception ex) 
			{
				ex.ToString();
            }
		}

		internal Bitmap CreateColorTextureBitmap(Color cr)
		{
			// Returns a 128 by 128 bitmap filled with the color, and the caller owns it.
			Bitmap cb = new Bitmap(128, 128, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics cbGraphics = Graphics.FromImage(cb);
            SolidBrush sb = new SolidBrush(cr);
			cbGraphics.FillRectangle(sb, 0, 0, 128, 128);
			sb.Dispose();
			cbGraphics.Dispose();

			return cb;
		}

        //These are used to create the Color-Coded Tooth Textures
		internal void LoadAdornmentTextures(Device dev)
		{
			try
			{
				// With copy-to-video-memory support, slots 0 to 3 are solid textures in the
				// configured treatment plan, completed, existing and existing-other colors.
				// Otherwise they come from bitmap files: slot 0 from one file and slots 1 to 3
				// from another.
				if (dev.DeviceCaps.DriverCaps.SupportsCopyToVideoMemory)
				{
					View.m_adornmentTextureArray[0] = Texture.FromBitmap(dev, CreateColorTextureBitmap(ChartAppearance.TreatmentPlanColor), 0,
					  Pool.Managed);
					View.m_adornmentTextureArray[1] = Texture.FromBitmap(dev, CreateColorTextureBitmap(ChartAppearance.CompletedWorkColor), 0,
					  Pool.Managed);
					View.m_adornmentTextureArray[2] = Texture.FromBitmap(dev, CreateColorTextureBitmap(ChartAppearance.ExistingWorkColor), 0,
					  Pool.Managed);
					View.m_adornmentTextureArray[3] = Texture.FromBitmap(dev, CreateColorTextureBitmap(ChartAppearance.ExistingOtherWorkColor), 0,
					  Pool.Managed);
				}
                else
				{
                    View.m_adornmentTextureArray[0] = TextureLoader.FromFile(dev, @"bridgeR.bmp");
                    View.m_adornmentTextureArray[1] = TextureLoader.FromFile(dev, @"bridgeB.bmp");
                    View.m_adornmentTextureArray[2] = TextureLoader.FromFile(dev, @"bridgeB.bmp");
                    View.m_adornmentTextureArray[3] = TextureLoader.FromFile(dev, @"bridgeB.bmp");
				}

                View.m_adornmentTextureArray[4] = TextureLoader.FromFile(dev, @"screw.bmp");     //Screw Image
                View.m_adornmentTextureArray[5] = TextureLoader.FromFile(dev, @"blade.bmp");   //Blade Image
            }
			catch(Exception ex) 
			{
                ex.ToString();
            }
		}
		#endregion
	}
}
