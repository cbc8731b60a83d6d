using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine3D
{
  /// <summary>
  /// Builds one texture per tooth number label at startup and draws a textured quad at a tooth
  /// position, turned by a fixed matrix computed for the default camera.
  /// </summary>
  public class NumberBillboards
  {
    private const int NUM_PERM_TEETH = 32;
    private const int NUM_PRIMARY_TEETH = 20;
    private const int BITMAP_SIZE = 10;
    private const float CAMERA_POS = -36.5f;
    private const int BILLBOARD_POLY_SIZE = 2;

    readonly Device m_device;

    /// <summary>
    /// Index 0 to 31 holds the labels for teeth 1 to 32.
    /// </summary>
    private readonly ArrayList m_PermNumberArray = new ArrayList(NUM_PERM_TEETH);
    /// <summary>
    /// Index 0 to 19 holds the labels for teeth 33 to 52.
    /// </summary>
    private readonly ArrayList m_PrimaryNumberArray = new ArrayList(NUM_PRIMARY_TEETH);

    private VertexBuffer m_pntBBoardPolys;
    internal CustomVertex.PositionNormalTextured[] m_billboardpoly;

    internal Matrix billboardMatrix;

    private Vector3 tempEyePos;
    private Vector3 tempLookAt;

    public NumberBillboards(Device device)
    {
      m_device = device;

      //perm numbers
      var tBitmap = new Bitmap(NUM_PRIMARY_TEETH, NUM_PRIMARY_TEETH, PixelFormat.Format32bppArgb);
      // The bitmap is 20 by 20 pixels because NUM_PRIMARY_TEETH is reused as the size; BITMAP_SIZE
      // is not used here.
      var G = Graphics.FromImage(tBitmap);
      var p = new Pen(Color.White, 1.5F) { DashStyle = System.Drawing.Drawing2D.DashStyle.Solid };
      var R = new Rectangle(new Point(0, 0), new Size(NUM_PRIMARY_TEETH, NUM_PRIMARY_TEETH));
      G.Clear(Color.FromArgb(0, 0, 0, 0));
      var f = new Font("Arial Black", 7, FontStyle.Regular);
      //start by instantiating a font.
      //has problems, if a font is smaller that 5 then it defaults to 8x5 default font, even though font_s.wide is set
      if (f == null)
      {
        f = new Font("Arial", 7, FontStyle.Bold); //the arial is a backup, some computers don't have it for some reason
      }

      //Create permanent number billboards
      for (short tooth = 1; tooth <= NUM_PERM_TEETH; tooth++)
      {
        // Label text comes from the numbering system setting at construction time, so changing the
        // setting later does not change these textures.
        string temp = ((ERallatoToothNumber)tooth).StringValue(Rallato.Shared.Settings.Chart.ChartAppearance.NumberSystem);
        G.DrawString(temp, f, Brushes.White, R, StringFormat.GenericDefault);
        // Each texture copies the bitmap as it is now, so the bitmap must be cleared after every
        // copy or the next label would draw over the last one.
        m_PermNumberArray.Add(Texture.FromBitmap(device, tBitmap, Usage.None, Pool.Managed));
        G.Clear(Color.FromArgb(0, 0, 0, 0));
      }
      // Pool.Default buffers are lost on device reset; DrawNumber recreates the buffer only when
      // the field is null.
      m_pntBBoardPolys = new VertexBuffer(typeof(CustomVertex.PositionNormalTextured), 4, device,
                                        Usage.WriteOnly,
                                        CustomVertex.PositionNormalTextured.Format,
                                        Pool.Default);
      f.Dispose();
      p.Dispose();
      tBitmap.Dispose();
      G.Dispose();

      // Primary labels reuse m_device, which must already be set above.
      CreatePrimaryNumberBillboards();

      //Set up a billboard polygon
      m_billboardpoly = new CustomVertex.PositionNormalTextured[4];
      SetupNumberBillboardPNT(ref m_billboardpoly, BILLBOARD_POLY_SIZE);

      // The eye sits on the negative Z axis looking at the origin, so the look vector is (0, 0,
      // 36.5) and its X is 0.
      tempEyePos = new Vector3(0, 0, CAMERA_POS); //(Default camera position is z = -36).  These are used for the calculation for the billboards.
      tempLookAt = new Vector3(0, 0, 0);
      var vUnitLookAtVector = Vector3.Subtract(tempLookAt, tempEyePos);
      // With X equal to 0 this takes the else branch; Z / X is positive infinity, Atan gives pi/2,
      // and the angle is -pi/2 - pi/2 = -pi.
      if (vUnitLookAtVector.X > 0) //Determine the matrix for the front half of the arch
      {
        billboardMatrix = Matrix.RotationY((float)(-Math.Atan(vUnitLookAtVector.Z / vUnitLookAtVector.X) + Math.PI / 2)); //get the matrix that will be used to rotate to for the billboards
      }
      else //Determine the matrix for the back half of the arch
      {
        billboardMatrix = Matrix.RotationY((float)(-Math.Atan(vUnitLookAtVector.Z / vUnitLookAtVector.X) - Math.PI / 2)); //get the matrix that will be used to rotate to for the billboards
      }
    }

    /// <summary>
    /// The finalizer may run on another thread after the device is gone; any exception is caught
    /// and written to the console so it cannot escape the finalizer.
    /// </summary>
    ~NumberBillboards()
    {
      try
      {
        if (m_pntBBoardPolys != null)
          m_pntBBoardPolys.Dispose();
      }
      catch (Exception crapException) { Console.Write(crapException.ToString()); }
    }

    public void DrawNumber(int toothNumber, Vector3 position)
    {
      if (m_pntBBoardPolys == null)
      {
        m_pntBBoardPolys = new VertexBuffer(typeof(CustomVertex.PositionNormalTextured), 4, m_device,
                                        Usage.WriteOnly,
                                        CustomVertex.PositionNormalTextured.Format,
                                        Pool.Default);
      }
      // The four quad vertices are copied into the buffer again on every call.
      m_pntBBoardPolys.SetData(m_billboardpoly, 0, LockFlags.None);

      // Turn on alpha blending
      m_device.RenderState.AlphaBlendEnable = true;
      // Set Alpha blending to lerp between by pixel alpha
      m_device.RenderState.SourceBlend = Blend.SourceAlpha; // BlendStates.SrcAlpha;
      m_device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
      Material Mtrl = new Material();
      Mtrl.AmbientColor = new ColorValue(255, 255, 255);
      Mtrl.DiffuseColor = new ColorValue(255, 255, 255);

      // Numbers 1 to 32 select a permanent label and 33 to 52 a primary one; 0 or anything above
      // 52 throws on the index.
      Texture t = toothNumber <= NUM_PERM_TEETH ? (Texture)m_PermNumberArray[toothNumber - 1] : (Texture)m_PrimaryNumberArray[toothNumber - NUM_PERM_TEETH - 1];
      m_device.SetTexture(0, t);
      m_device.SetStreamSource(0, m_pntBBoardPolys, 0);
      m_device.VertexFormat = CustomVertex.PositionNormalTextured.Format;

      //this makes the billboard always face the viewer (makes it rotate)
      Vector3 tempPos = OffsetPosition(position, posModifier(toothNumber));
      // Only the translation row is overwritten, so the rotation computed in the constructor is
      // kept and the label sits at the offset position.
      billboardMatrix.M41 = tempPos.X;
      billboardMatrix.M42 = tempPos.Y;
      billboardMatrix.M43 = tempPos.Z;
      m_device.Transform.World = billboardMatrix;
      //Blt a single quad
      m_device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, BILLBOARD_POLY_SIZE);

      // Restores the identity world transform and turns blending off so later draws are not
      // blended or moved by this label.
      m_device.Transform.World = Matrix.Identity;
      m_device.RenderState.AlphaTestEnable = false;
      m_device.RenderState.AlphaBlendEnable = false;
    }

    private void CreatePrimaryNumberBillboards()
    {
      //primary numbers
      var tBitmap = new Bitmap(NUM_PRIMARY_TEETH, NUM_PRIMARY_TEETH, PixelFormat.Format32bppArgb);
      var G = Graphics.FromImage(tBitmap);
      var p = new Pen(Color.White, 1.5F) { DashStyle = System.Drawing.Drawing2D.DashStyle.Solid };
      var R = new Rectangle(new Point(0, 0), new Size(NUM_PRIMARY_TEETH, NUM_PRIMARY_TEETH));
      G.Clear(Color.FromArgb(0, 0, 0, 0));
      var f = new Font("Arial Black", 5, FontStyle.Regular);
      //start by instantiating a font.
      //has problems, if a font is smaller that 5 then it defaults to 8x5 default font, even though font_s.wide is set
      if (f == null)
      {
        f = new Font("Arial", 5, FontStyle.Bold); //the arial is a backup, some computers don't have it for some reason
      }
      //Create primary number billboards
      for (short tooth = 33; tooth <= NUM_PERM_TEETH + NUM_PRIMARY_TEETH; tooth++)
      {
        string temp = ((ERallatoToothNumber)tooth).StringValue(Rallato.Shared.Settings.Chart.ChartAppearance.NumberSystem);
        G.DrawString(temp, f, Brushes.White, R, StringFormat.GenericDefault);
        m_PrimaryNumberArray.Add(Texture.FromBitmap(m_device, tBitmap, Usage.None, Pool.Managed));
        G.Clear(Color.FromArgb(0, 0, 0, 0));
      }
      //free memory
      f.Dispose();
      p.Dispose();
      tBitmap.Dispose();
      G.Dispose();
    }

    /// <summary>
    /// Builds a size by size quad in the XY plane for a triangle strip, with normals along +Z. U
    /// runs from 1 to 0 as X grows and V from 1 to 0 as Y grows, so the texture is flipped on both
    /// axes to read correctly after the rotation.
    /// </summary>
    private void SetupNumberBillboardPNT(ref CustomVertex.PositionNormalTextured[] billboardPoly, int size)
    {
      billboardPoly[0].X = 0;
      billboardPoly[0].Y = 0;
      billboardPoly[0].Z = 0;
      billboardPoly[0].Tu = 1;
      billboardPoly[0].Tv = 1;
      billboardPoly[0].Nx = 0;
      billboardPoly[0].Ny = 0;
      billboardPoly[0].Nz = 1;

      billboardPoly[1].X = size;
      billboardPoly[1].Y = 0;
      billboardPoly[1].Z = 0;
      billboardPoly[1].Tu = 0;
      billboardPoly[1].Tv = 1;
      billboardPoly[1].Nx = 0;
      billboardPoly[1].Ny = 0;
      billboardPoly[1].Nz = 1;

      billboardPoly[2].X = 0;
      billboardPoly[2].Y = size;
      billboardPoly[2].Z = 0;
      billboardPoly[2].Tu = 1;
      billboardPoly[2].Tv = 0;
      billboardPoly[2].Nx = 0;
      billboardPoly[2].Ny = 0;
      billboardPoly[2].Nz = 1;

      billboardPoly[3].X = size;
      billboardPoly[3].Y = size;
      billboardPoly[3].Z = 0;
      billboardPoly[3].Tu = 0;
      billboardPoly[3].Tv = 0;
      billboardPoly[3].Nx = 0;
      billboardPoly[3].Ny = 0;
      billboardPoly[3].Nz = 1;
    }

    /// <summary>
    /// Moves the label away from the tooth by a fixed amount for each direction, with some amounts
    /// tuned separately for primary dentition. An unlisted direction leaves the position unchanged.
    /// </summary>
    private Vector3 OffsetPosition(Vector3 pos, eCardinalPoints posModifier)
    {
      var tmpPos = new Vector3();

      tmpPos = pos;

      switch (posModifier)
      {
        case eCardinalPoints.N:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y += 1; //increments tooth number pos
            tmpPos.X += 1.3F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y += 1.2F; //increments tooth number pos
            tmpPos.X += 1.3F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.NNE:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.X += 3.5F; //increments tooth number pos
          }
          else
          {
            tmpPos.X += 3.0F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.NNNE:
          tmpPos.Y += .8F; //increments tooth number pos
          tmpPos.X += 2.5F; //increments tooth number pos
          break;
        case eCardinalPoints.NE:
          tmpPos.Y += -.5F; //decrements tooth number pos
          tmpPos.X += 3.5F; //increments tooth number pos
          break;
        case eCardinalPoints.ENE:
          tmpPos.Y += -.8F; //decrements tooth number pos
          tmpPos.X += 3.3F; //increments tooth number pos
          break;
        case eCardinalPoints.E:
          tmpPos.X += 3.5F; //increments tooth number pos
          tmpPos.Y += -1.3F; //decrements tooth number pos
          break;
        case eCardinalPoints.ESE:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 1.8F; //decrements tooth number pos
            tmpPos.X += 3.3F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 1.8F; //decrements tooth number pos
            tmpPos.X += 3.4F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SE:
          tmpPos.Y -= 2.0F; //decrements tooth number pos
          tmpPos.X += 3.2F; //increments tooth number pos
          break;
        case eCardinalPoints.SSE:
          tmpPos.Y -= 2.6F; //decrements tooth number pos
          tmpPos.X += 2.5F; //increments tooth number pos
          break;
        case eCardinalPoints.SSSE:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 2.0F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 2.3F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SSSSE:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 1.8F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.3F; //decrements tooth number pos
            tmpPos.X += 1.8F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SL:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 1.4F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.5F; //decrements tooth number pos
            tmpPos.X += 0.9F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SR:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 1.6F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.5F; //decrements tooth number pos
            tmpPos.X += 1.3F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SSSSW:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 0.7F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.3F; //decrements tooth number pos
            tmpPos.X += 0.2F; //increments tooth number pos
          }
          break;
        case eCardinalPoints.SSSW:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X += 0.7F; //increments tooth number pos
          }
          else
          {
            tmpPos.Y -= 3.0F; //decrements tooth number pos
            tmpPos.X -= 0.1F; //decrements tooth number pos
          }
          break;
        case eCardinalPoints.SSW:
          tmpPos.Y -= 2.5F; //decrements tooth number pos
          tmpPos.X -= 0.4F; //decrements tooth number pos
          break;
        case eCardinalPoints.SW:
          tmpPos.Y -= 2.0F; //decrements tooth number pos
          tmpPos.X -= 1.0F; //decrements tooth number pos
          break;
        case eCardinalPoints.WSW:
          if (World.m_toothTypes == EToothView.Primary)
          {
            tmpPos.Y -= 1.8F; //decrements tooth number pos
            tmpPos.X -= 1.1F; //decrements tooth number pos
          }
          else
          {
            tmpPos.Y -= 1.5F; //decrements tooth number pos
            tmpPos.X -= 1.2F; //decrements tooth number pos
          }
          break;
        case eCardinalPoints.W:
          tmpPos.X -= 1.0F; //decrements tooth number pos
          tmpPos.Y -= 1.3F; //decrements tooth number pos
          break;
        case eCardinalPoints.WNW:
          tmpPos.Y -= .9F; //decrements tooth number pos
          tmpPos.X -= .9F; //decrements tooth number pos
          break;
        case eCardinalPoints.NW:
          tmpPos.Y -= .3F; //decrements tooth number pos
          tmpPos.X -= .9F; //decrements tooth number pos
          break;
        case eCardinalPoints.NNW:
          tmpPos.Y += .5F; //increments tooth number pos
          tmpPos.X -= .5F; //decrements tooth number pos
          break;
        case eCardinalPoints.NNNW:
          tmpPos.Y += .8F; //increments tooth number pos
          tmpPos.X += .2F; //increments tooth number pos
          break;

      }//switch
      return tmpPos;
    }

    /// <summary>
    /// Chooses the direction the label is pushed for each tooth number. Several primary numbers
    /// depend on dentition type and fall through to N when it is neither Mixed nor Primary, and
    /// unlisted numbers also give N.
    /// </summary>
    private eCardinalPoints posModifier(int toothNumber)
    {
      switch (toothNumber)
      {

        case 1:
        case 2:
        case 31:
        case 32:
          return eCardinalPoints.W;
        case 33:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.W;
          }
          break;
        case 34:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NW;
          }
          break;
        case 3:
          return eCardinalPoints.WNW;
        case 35:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NNW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NNW;
          }
          break;
        case 36:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NNNW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NNNW;
          }
          break;
        case 4:
        case 5:
          return eCardinalPoints.NW;
        case 6:
          return eCardinalPoints.NNW;
        case 7:
          return eCardinalPoints.NNNW;
        case 8:
        case 9:
        case 37:
        case 38:
          return eCardinalPoints.N;
        case 10:
          return eCardinalPoints.NNNE;
        case 11:
          return eCardinalPoints.NNE;
        case 12:
        case 13:
          return eCardinalPoints.NE;
        case 39:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NNNE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NNNE;
          }
          break;
        case 40:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NNE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NNE;
          }
          break;
        case 14:
          return eCardinalPoints.ENE;
        case 15:
        case 16:
        case 17:
        case 18:
          return eCardinalPoints.E;
        case 19:
          return eCardinalPoints.ESE;
        case 41:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.NE;
          }
          break;
        case 42:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.NE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.E;
          }
          break;
        case 43:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.E;
          }
          break;
        case 20:
          return eCardinalPoints.SE;
        case 21:
          return eCardinalPoints.SSE;
        case 22:
          return eCardinalPoints.SSSE;
        case 23:
          return eCardinalPoints.SSSSE;
        case 44:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.ESE;
          }
          break;
        case 45:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SSE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.SSE;
          }
          break;
        case 46:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SSSE;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.SSSE;
          }
          break;
        case 24:
          return eCardinalPoints.SR;
        case 25:
          return eCardinalPoints.SL;
        case 47:
          return eCardinalPoints.SR;
        case 48:
          return eCardinalPoints.SL;
        case 26:
          return eCardinalPoints.SSSSW;
        case 27:
          return eCardinalPoints.SSSW;
        case 28:
          return eCardinalPoints.SSW;
        case 29:
          return eCardinalPoints.SW;
        case 49:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SSSW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.SSSW;
          }
          break;
        case 50:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SSW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.SSW;
          }
          break;
        case 51:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.SW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.WSW;
          }
          break;
        case 52:
          if (World.m_toothTypes == EToothView.Mixed)
          {
            return eCardinalPoints.WSW;
          }
          else if (World.m_toothTypes == EToothView.Primary)
          {
            return eCardinalPoints.W;
          }
          break;
        case 30:
          return eCardinalPoints.WSW;
        default:
          return eCardinalPoints.N;
      }
      return eCardinalPoints.N;
    }
  }
}
