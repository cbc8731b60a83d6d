/*
 * Drives the Direct3D render loop for the tooth chart and switches the scene between a 3D layout
 * and an arch layout. Render3DEnvironment is the per-frame entry: it recovers a lost device
 * through Reset3DEnvironment and OnDeviceLost, runs FrameMove to push the camera view into the
 * device, renders and presents. SwitchTo3DView and SwitchToArchView point theView at threeDview or
 * archView, fill an empty scene graph, place the tooth meshes from m_toothPositions and rebuild
 * the camera. ApplyPaintTypes turns one PaintInformation into Paint3dRecord treatments and
 * adornments on the first mesh of a tooth group. The methods share the device, camera, theView and
 * the frame flags deviceLost, frameMoving and singleStep.
 */
namespace Rallato.Chart.Engine3D
{
	using System;
	using System.Windows.Forms;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using Rallato.POAssist;
	using Rallato.POAssist.Progress;
        using Rallato.POAssist.Progress.Mouth;
	using Rallato.Shared;
        using Rallato.Shared.Nondb;
        using Rallato.Shared.Nondb.PaintType;
        using Rallato.Common.Mouth;
        using Rallato.Common.Progress;
	using Rallato.POAssist.Utilities;

	public partial class World
	{
		/// <summary>
		/// Rebuilds all device-dependent state, but only when e is null; any non-null EventArgs,
		/// EventArgs.Empty included, returns without effect. The steps run in a fixed order: device
		/// reset and recreation, device objects, scene graph, restored objects, then the three
		/// texture sets. This way the textures load onto the freshly created device and scene.
		/// </summary>
		private void OnDeviceLost(object sender, EventArgs e)
		{
			if (e == null)
			{
				device.Reset(new PresentParameters[]{presentParams});
				CreateDevice();
				LoadModelsThisTime = true;
				ResetMemoryMapFactory();
				InitializeDeviceObjects();
				FillSceneGraph();
				RestoreDeviceObjects(this, e);
				// The rebuilt view takes the stored gum setting before its permanent, primary and
				// adornment textures load; m_TexturesLoaded is raised only after all three.
				theView.GumsOn = m_gumsOn;
				theView.LoadPermanentTextures(device);
				theView.LoadPrimaryTextures(device);
				theView.LoadAdornmentTextures(device);
				m_TexturesLoaded = true;
				// With a valid patient the mouth data go back through MouthUpdater with reason
				// MouthTypes and the method returns, so LoadMovedTeeth runs only when the patient
				// is not valid.
				if (m_mouthFilter.Patient.IsValid)
				{
					MouthUpdater(m_mouthFilter, new POAEventArgs(EInfoChangedReason.MouthTypes));
					return;
				}
				LoadMovedTeeth();
			}
		}

		/// <summary>
		/// Resets the existing device with presentParams and throws InvalidOperationException when
		/// there is no device; deviceLost is cleared only when Reset succeeds.
		/// </summary>
		public void Reset3DEnvironment()
		{
			if (device == null)
			{
				throw new System.InvalidOperationException(
						"The device should not be null.");
			}
			// Reset the device to allow the device to draw after
			// becoming lost.
			try
			{
				device.Reset(new PresentParameters[]{presentParams});
				deviceLost = false;
			}
			catch(Exception ex)
			{
				// On failure OnDeviceLost is called, then the exception is rethrown unless it is a
				// DeviceLostException, which is swallowed so the method returns normally.
				OnDeviceLost(null, EventArgs.Empty);
				if (!(ex is DeviceLostException))
				{
					throw ;
				}
			}

		}

		/// <summary>
		/// This function resets the device if it has been lost.
		/// It also renders all the components.
		/// </summary>
		private	void Render3DEnvironment()
		{
			float newTime, newElapsedTime;

			// Recovery runs only while deviceLost is set; a false CheckCooperativeLevel result
			// leads to Reset3DEnvironment.
			if(deviceLost)
			{
				try
				{
					//determine the new state of the device
					int cooperativeLevel;
					if(device.CheckCooperativeLevel(out cooperativeLevel) == false)
					{
						//reset the device
						Reset3DEnvironment();
					}
				}
				catch (DeviceLostException ex)
				{
					// A device that is still lost marks the window inactive and skips the whole
					// frame; returning here keeps deviceLost true, so the check repeats on the
					// next call.
					isWindowActive = false;
					return;
				}
				catch(DeviceNotResetException ex)
				{
					// A device that can be reset is reset with its own current presentation
					// parameters, and EnvironmentResized then rebuilds the camera projection for
					// the form's current aspect ratio.
					device.Reset(new PresentParameters[]{device.PresentationParameters});
					// Reset the device to allow it to draw again
					EnvironmentResized(device, new System.ComponentModel.CancelEventArgs());
				}
				// Reached after a passing check, a reset, or the not-reset recovery; any other
				// exception from the check leaves the method before this point.
				deviceLost = false;
			}

			// Update the scene stats
			newTime = (float)Timer.GetElapsedTime();
			// Timer.GetElapsedTime is read twice in a row; the first reading becomes appTime and
			// the second elapsedTime.
			newElapsedTime = (float)Timer.GetElapsedTime();
			// CompareTo(0f) == 0 holds only for an exact 0.0 reading; with frameMoving on, such a
			// frame returns before FrameMove, Render or Present.
			if(newElapsedTime.CompareTo(0f) == 0 && frameMoving)
				return;

			// Update the scene by calling
			// FrameMove
			// Store the elapsed time between calculation
			if(frameMoving || singleStep)
			{
				// FrameMove runs every frame while animating, or once when singleStep is set;
				// clearing singleStep afterwards limits a paused scene to a single update per
				// request, as EnvironmentResized makes.
				appTime = newTime;
				elapsedTime = newElapsedTime;
				FrameMove();
				singleStep = false;
			}

			// Render the scene as normal
			Render(m_rightBound - m_leftBound , m_bottomBound - m_topBound);

			// Render above receives width m_rightBound - m_leftBound and height m_bottomBound -
			// m_topBound. Present can throw DeviceLostException; deviceLost is then set for the
			// next frame's recovery and OnDeviceLost gets a null EventArgs, the one value that
			// makes it rebuild.
			try
			{
				device.Present();
			}
			catch(DeviceLostException)
			{
				deviceLost = true;
				OnDeviceLost(this, null);
			}
		}

		/// <summary>
		/// Copies the camera's view matrix into the device view transform, skipped when the device
		/// or camera is null; any exception is written to the console and swallowed, so a failed
		/// update does not stop the render loop.
		/// </summary>
		protected void FrameMove()
		{
			try
			{
				if ((this.device != null) && (m_camera != null))
				{
					device.Transform.View = m_camera.View;
				}
			}
			catch(System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Projects a point through the camera's world, view and projection matrices and maps it to
		/// window pixels. TransformCoordinate divides by w, giving normalized coordinates in -1..1
		/// for visible points; X runs left to right and Y is flipped because screen rows grow
		/// downward. Example on an 800 by 600 form: normalized (0.5, 0.5) gives X = 400 + 0.5 * 400
		/// = 600 and Y = 600 - (0.5 * 300 + 300) = 150. Z is set to 0 and the method always returns
		/// true.
		/// </summary>
		public bool Camera2Screen( Vector3 threeDpos, out Vector3 screenPos )
		{
			Matrix world, view, proj;
			world   = m_camera.World;
			view    = m_camera.View;
			proj    = m_camera.Projection;

			Matrix worldToScreenMat = world * view * proj;

			Vector3 newPos = Vector3.TransformCoordinate( threeDpos, worldToScreenMat );

			int screenheight = graphicsSettings.WindowedHeight;
			// Both dimensions come from m_teethWinForm; the graphicsSettings height is replaced
			// before use.
			screenheight = m_teethWinForm.Height;

			int screenwidth = m_teethWinForm.Width;

			Vector3 scrPos = new Vector3();
			float halfwidth = (float)screenwidth / 2.0f;
			float bleh = (newPos.X * halfwidth );
			scrPos.X = halfwidth + bleh;

			float halfheight = (float)screenheight / 2.0f;
			float halfheightplus = newPos.Y * halfheight + halfheight;
			scrPos.Y = (screenheight - halfheightplus);

			scrPos.Z = 0.0f;

			screenPos = scrPos;

			return true;
		}
		/// <summary>
		/// Recomputes the camera projection for the teeth form's width-to-height ratio, for example
		/// 800 by 600 gives about 1.333. The Disposing check only sets e.Cancel, so the camera
		/// setup below still runs, and e.Cancel ends up true on every path.
		/// </summary>
		public void EnvironmentResized(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Update the projection matrix to fit the new aspect ratio
			if (m_teethWinForm.Disposing)
				e.Cancel = true;

			// The cast requires m_teethWinForm to be a Teeth3DControl; its parent form is used
			// only for the minimized test.
			Form informationForm = ((Teeth3DControl)m_teethWinForm).getParent();
			float fAspect = ((float)m_teethWinForm.Width)/m_teethWinForm.Height;
			m_camera.SetupCamera(ref device, fAspect);

			e.Cancel = true;
			if(informationForm.WindowState == FormWindowState.Minimized)
				e.Cancel = true;                                  // Ignore new size if the app is minimized

			if(false == isWindowActive)
				e.Cancel = true;

			// When animation is off, singleStep is set and the timer stopped so the next
			// Render3DEnvironment performs exactly one FrameMove with the new projection.
			if( !frameMoving )
			{
				singleStep = true;
				Rallato.Chart.Engine3D.Timer.StopTimer();
			}
		}

		public void	SwitchToLinearView()
		{
		}
		/// <summary>
		/// Makes threeDview the active view and converts each tooth's arch-layout position from
		/// m_toothPositions into a 3D placement. An empty scene graph is filled first; outside
		/// mixed mode threeDview.m_sceneGraph is assigned from the current view's when that has
		/// nodes. The position list and the ThreeD and Bridge3D tables are indexed by counter, in
		/// the order of the groups in the first scene-graph node.
		/// </summary>
		public void	SwitchTo3DView()
		{
			m_currentLevel = ELevel.ThreeDView;
			int counter = 0;

			if(threeDview.m_sceneGraph.Count == 0)
			{
				if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Primary)
					FillSceneGraph();
				else if(m_toothTypes == EToothView.Mixed)
					FillMixedSceneGraph(m_mouthFilter);
			}

			if(m_toothTypes != EToothView.Mixed)
			{
				if(theView.m_sceneGraph.Count > 0)
					threeDview.m_sceneGraph = theView.m_sceneGraph;
			}

			theView = threeDview;

			m_tg = new toothGroup(device);
			Vector3 pos = new Vector3(0, 0, 0);
			// Each MeshGroup is one tooth. For each handled group meshes 0 and 1 take the tooth's
			// position and rotation, mesh 2 takes a bridge location, and any further meshes follow
			// the tooth.
			foreach(MeshGroup span in theView.m_sceneGraph[0] as toothGroup)
			{
				int iCount = span.getArray().Count;    // how many meshobjects does this meshgroup have? (banana / crown etc.)
				if(m_toothTypes == EToothView.Permanent)
				{
					pos = (m_toothPositions[counter] as toothPos).Loc;

					float fudgeFactor = 0.0f;
					// (int)pos.Z truncates toward zero, so only an absolute Z of at least 1 yields
					// a fudge of Z/10, negated when Y is not positive. Example: Z = 3.7 and Y = 5
					// add 0.37 to the 3D height; Z = 0.8 adds nothing.
					if(((int)pos.Z)*100 != 0)
					{
						if(pos.Y > 0)
							fudgeFactor = pos.Z / 10;
						else
							fudgeFactor = -pos.Z/ 10;
					}
					// converting from arch to 3d
					if(pos.Y > 0)
						pos.Z = (-(pos.Y + PERM_ARCH_FROM3D_FUDGE));
					else
						pos.Z = ((pos.Y - PERM_ARCH_FROM3D_FUDGE));

					// Both branches above give Z = -(|Y| + PERM_ARCH_FROM3D_FUDGE), so the arch's
					// vertical spread becomes depth: Y = 5 and Y = -5 with a constant of 2 both
					// give Z = -7. The height then comes from ThreeDPerms plus the fudge.
					pos.Y = ThreeDPerms[counter].Y + fudgeFactor;

					span[0].Location = pos;
					span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					span[1].Location = pos;
					span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					if(iCount > 1)
					{
						for (int i = 2; i < iCount; i++)
						{
							if (i == 2)
							{

								// Upper-arch teeth, counter below MAXILLARY_MAX_NUM, read
								// Bridge3DPerms at their own index; lower-arch teeth read the
								// previous entry, and counters 16, 31 and NUM_PERM_TEETH leave
								// mesh 2 where it was.
								if(counter < MAXILLARY_MAX_NUM)
									span[i].Location = Bridge3DPerms[counter];  // lower -->top left corner
								else
								{
									switch(counter)
									{
										case 16:
										case 31:
											break;
										default:
											if (counter != NUM_PERM_TEETH)
												span[i].Location = Bridge3DPerms[counter-1];  // lower -->top left corner
											break;
									}
								}
							}
							else
							{
								// Meshes after the bridge mesh share the tooth's position and
								// rotation.
								span[i].Location = pos;
								span[i].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES
							}
						}
					}

					// counter advances only inside a handled branch, keeping it in step with the
					// position list.
					counter++;
				}

				else if(m_toothTypes == EToothView.Primary && counter < NUMBER_OF_PRIMARY_TEETH)
				{
					// Primary teeth use the same conversion with PRIM_ARCH_FROM3D_FUDGE and the
					// ThreeDPrimarys and Bridge3DPrimarys tables. Once counter reaches
					// NUMBER_OF_PRIMARY_TEETH later groups match no branch, counter stops and
					// those groups keep their earlier placement.
					pos = (m_toothPositions[counter] as toothPos).Loc;

					float fudgeFactor = 0.0f;
					if(((int)pos.Z)*100 != 0)
					{
						if(pos.Y > 0)
							fudgeFactor = pos.Z / 10;
						else
							fudgeFactor = -pos.Z/ 10;
					}
					// converting from arch to 3d
					if(pos.Y > 0)
						pos.Z = (-(pos.Y + PRIM_ARCH_FROM3D_FUDGE));
					else
						pos.Z = ((pos.Y - PRIM_ARCH_FROM3D_FUDGE));

					pos.Y = ThreeDPrimarys[counter].Y + fudgeFactor;

					span[0].Location = pos;
					span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					span[1].Location = pos;
					span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					if(iCount > 1)
					{
						for (int i = 2; i < iCount; i++)
						{
							if (i == 2)
							{

								if(counter < MAXILLARY_MAX_NUM)
									span[i].Location = Bridge3DPrimarys[counter];  // lower -->top left corner
								else
								{
									// In the primary lower arch, counters 10 and 19 skip the
									// bridge placement.
									switch(counter)
									{
										case 10:
										case 19:
											break;
										default:
											if (counter != NUMBER_OF_PRIMARY_TEETH)
												span[i].Location = Bridge3DPrimarys[counter-1];  // lower -->top left corner
											break;
									}
								}
							}
							else
							{
								span[i].Location = pos;
								span[i].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES
							}
						}
					}

					counter++;
				}
				else if(m_toothTypes == EToothView.Mixed)
				{
					// Mixed mode converts with the permanent constant and permanent bridge table
					// but takes heights from ThreeDMixed. Its lower-arch skip counters are 16 and
					// 32, and meshes past the bridge mesh move to the ThreeDMixed entry with no
					// rotation set.
					pos = (m_toothPositions[counter] as toothPos).Loc;

					float fudgeFactor = 0.0f;
					if(((int)pos.Z)*100 != 0)
					{
						if(pos.Y > 0)
							fudgeFactor = pos.Z / 10;
						else
							fudgeFactor = -pos.Z/ 10;
					}
					// converting from arch to 3d
					if(pos.Y > 0)
						pos.Z = (-(pos.Y + PERM_ARCH_FROM3D_FUDGE));
					else
						pos.Z = ((pos.Y - PERM_ARCH_FROM3D_FUDGE));

					pos.Y = ThreeDMixed[counter].Y + fudgeFactor;

					span[0].Location = pos;
					span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					span[1].Location = pos;
					span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

					if(iCount > 1)
					{
						for (int i = 2; i < iCount; i++)
						{
							if (i == 2)
							{

								if(counter < MAXILLARY_MAX_NUM)
									span[i].Location = Bridge3DPerms[counter];  // lower -->top left corner
								else
								{
									switch(counter)
									{
										case 16:
										case 32:
											break;
										default:
											span[i].Location = Bridge3DPerms[counter-1];  // lower -->top left corner
											break;
									}
								}
							}
							else
							{
								span[i].Location = ThreeDMixed[counter];
							}
						}
					}

					counter++;
				}
			}

			// The as-cast yields a usable camera only when m_camera is a Camera; the projection is
			// rebuilt for the form's aspect ratio and SetCameraDefault is then applied.
			Camera ourCamera = m_camera as Camera;
			float fAspect = ((float)m_teethWinForm.Width)/m_teethWinForm.Height;
			ourCamera.SetupCamera(ref device, fAspect);
			ourCamera.SetCameraDefault();
		}
	 /// <summary>
	 /// Makes archView the active view and places each tooth at its m_toothPositions location and
	 /// rotation with no arch-to-3D conversion. Filling an empty scene graph and taking over the
	 /// current view's scene graph follow the same rules as SwitchTo3DView.
	 /// </summary>
	 public void	SwitchToArchView()
	 {
		 m_currentLevel = ELevel.ArchView;
		 int counter = 0;

		 if(archView.m_sceneGraph.Count == 0)
		 {
			 if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Primary)
				 FillSceneGraph();
			 else if(m_toothTypes == EToothView.Mixed)
				 FillMixedSceneGraph(m_mouthFilter);
		 }

		 if(m_toothTypes != EToothView.Mixed)
		 {
			 if(theView.m_sceneGraph.Count > 0)
				 archView.m_sceneGraph = theView.m_sceneGraph;
		 }

		 theView = archView;

		 // Unbinding texture stage 0 leaves no texture set on that stage when the arch view first
		 // draws.
		 device.SetTexture(0, null);

		 m_tg = new toothGroup(device);
		 Vector3 pos = new Vector3(0, 0, 0);
		 foreach(MeshGroup span in theView.m_sceneGraph[0] as toothGroup)
		 {
			 int iCount = span.getArray().Count;    // how many meshobjects does this meshgroup have? (banana / crown etc.)
			 if(m_toothTypes == EToothView.Permanent)
			 {
				 pos = (m_toothPositions[counter] as toothPos).Loc;

				 span[0].Location = pos;
				 span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 span[1].Location = pos;
				 span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 if(iCount > 1)
				 {
					 for (int i = 2; i < iCount; i++)
					 {
						 if (i == 2)
						 {

							 // Upper-arch teeth read BridgeArchPerms at their own index,
							 // lower-arch teeth the previous entry; counters 16, 31 and
							 // NUM_PERM_TEETH leave mesh 2 unchanged.
							 if(counter < MAXILLARY_MAX_NUM)
								 span[i].Location = BridgeArchPerms[counter];  // lower -->top left corner
							 else
							 {
								 switch(counter)
								 {
									 case 16:
									 case 31:
										 break;
									 default:
										 if (counter != NUM_PERM_TEETH)
											 span[i].Location = BridgeArchPerms[counter-1];  // lower -->top left corner
										 break;
								 }
							 }
						 }
						 else
						 {
							 span[i].Location = pos;
							 span[i].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES
						 }
					 }
				 }

				 counter++;
			 }

			 else if(m_toothTypes == EToothView.Primary && counter < NUMBER_OF_PRIMARY_TEETH)
			 {
				 pos = (m_toothPositions[counter] as toothPos).Loc;

				 span[0].Location = pos;
				 span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 span[1].Location = pos;
				 span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 // For primary teeth every mesh from the third on, bridge mesh included, goes to
				 // ArchPerms[counter]; no bridge table is read.
				 if(iCount > 1)
				 {
					 for (int i = 2; i < iCount; i++)
					 {
						 span[i].Location = ArchPerms[counter];
					 }
				 }

				 counter++;
			 }
			 else if(m_toothTypes == EToothView.Mixed)
			 {
				 pos = (m_toothPositions[counter] as toothPos).Loc;

				 span[0].Location = pos;
				 span[0].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 span[1].Location = pos;
				 span[1].Rotation = (m_toothPositions[counter] as toothPos).Rot;  // Rotation Is IN DEGREES

				 if(iCount > 1)
				 {
					 for (int i = 2; i < iCount; i++)
					 {
						 if (i == 2)
						 {

							 // Mixed arch teeth use the permanent bridge table with skip counters
							 // 16 and 32, and meshes past the bridge mesh go to
							 // ArchMixed[counter].
							 if(counter < MAXILLARY_MAX_NUM)
								 span[i].Location = BridgeArchPerms[counter];  // lower -->top left corner
							 else
							 {
								 switch(counter)
								 {
									 case 16:
									 case 32:
										 break;
									 default:
										 span[i].Location = BridgeArchPerms[counter-1];  // lower -->top left corner
										 break;
								 }
							 }
						 }
						 else
						 {
							 span[i].Location = ArchMixed[counter];
						 }
					 }
				 }

				 counter++;
			 }
		 }

		 Camera ourCamera = m_camera as Camera;
		 float fAspect = ((float)m_teethWinForm.Width)/m_teethWinForm.Height;
		 ourCamera.SetupCamera(ref device, fAspect);
		 ourCamera.SetCameraDefault();
		}

		/// <summary>
		/// Turns one paint code of a displayed tooth into treatments on mesh 0 of tooth group
		/// InternalToothNum - 1, so InternalToothNum is 1-based. A surface mask is built first; the
		/// mapped database paint type then picks TT_FV3 surface fills, DIRECT_ADD_MD per-surface
		/// records, NULLPAINT status codes, or a single record with bridge and implant adornments.
		/// </summary>
		private void ApplyPaintTypes(DisplayTooth dispt, PaintInformation pi,
				int InternalToothNum, bool hasL5, short ChartStatus)
		{
			EPaint2DSurfMaskFlags surfaceMask = 0;

			// A surface bit is set only when the code names that surface and none of its listed
			// restoration flags is present. Each surface has its own list: Occlusal is dropped if
			// any of the four restorations exists, while Facial sets BuccalMask unless distal or
			// lingual is restored.
			if(pi.Mesial)
			{
				// Check to make sure the surface isn't extracted, missing or surface restored.  The point is to not set the tooth transparent
				if(0 == (pi.SurfaceRestorationFlag & (ESurfaceRestorationFlags.DistalRestored | ESurfaceRestorationFlags.MesialRestored)))
				{
					surfaceMask |= EPaint2DSurfMaskFlags.MesialMask;
				}
			}
			if(pi.Occulsal)
			{
				if(0 == (pi.SurfaceRestorationFlag & (ESurfaceRestorationFlags.DistalRestored
						| ESurfaceRestorationFlags.MesialRestored
						| ESurfaceRestorationFlags.BuccalLabialRestored | ESurfaceRestorationFlags.LingualPalatalRestored)))
				{
					surfaceMask |= EPaint2DSurfMaskFlags.OcculsalMask;
				}
			}
			if(pi.Distal)
			{
				if(0 == (pi.SurfaceRestorationFlag & (ESurfaceRestorationFlags.LingualPalatalRestored | ESurfaceRestorationFlags.BuccalLabialRestored)))
				{
					surfaceMask |= EPaint2DSurfMaskFlags.DistalMask;
				}
			}
			if(pi.Lingual)
			{
				if(0 == (pi.SurfaceRestorationFlag & (ESurfaceRestorationFlags.DistalRestored | ESurfaceRestorationFlags.BuccalLabialRestored)))
				{
					surfaceMask |= EPaint2DSurfMaskFlags.LingualMask;
				}
			}
			if(pi.Facial)
			{
				if(0 == (pi.SurfaceRestorationFlag & (ESurfaceRestorationFlags.DistalRestored | ESurfaceRestorationFlags.LingualPalatalRestored)))
				{
					surfaceMask |= EPaint2DSurfMaskFlags.BuccalMask;
				}
			}
			// ClassFive is added with no restoration check.
			if(pi.Classfive)
			{
				surfaceMask |= EPaint2DSurfMaskFlags.ClassFiveMask;  //NOTE: this LOOKS like Chameleon hack only, but Paint3dRecord will take care of setting Class 5 in .BaseSurfData!
			}

			TreatmentFillType tmpFillEnum;
			EPaintType tmpPT3 = MapPaintTypeToDBPaintType(pi.PaintType);
			short toothNumber = (short)dispt.PelneroToothNumber;
			MeshObject meshitem;

			// TT_FV3 records carry the unmapped paint type; with an empty mask only the
			// restoration mappings below can add records.
			if(tmpPT3 == EPaintType.TT_FV3)
			{
				tmpPT3 = pi.PaintType;
				tmpFillEnum = GetTreatmentFillType(pi.PaintType);
				Paint3dRecord paint3dRecord = null;
				// A mask of exactly ClassFive | INLAY on an L5 tooth is recorded with INLAY passed
				// as the extra flag; other masks are recorded as they are.
				if(surfaceMask != 0)
				{
					// No tooth group will have CLASS5 || INLAY, so override for 5 SURFACE
					if(hasL5 && surfaceMask == (EPaint2DSurfMaskFlags.ClassFiveMask | EPaint2DSurfMaskFlags.INLAY))
					{
						paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, (short)EPaint2DSurfMaskFlags.INLAY, 0, ChartStatus);
					}
					else if(!hasL5 || surfaceMask != EPaint2DSurfMaskFlags.INLAY)
					{
						paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, 0, 0, ChartStatus);
					}

					if(paint3dRecord.Success)
					{
						meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
						meshitem.AddToothTreatment(paint3dRecord);
						meshitem.FillType = tmpFillEnum;
					}
					// CLASS5 is not a valid flag for TOOTH_GROUP_3D tooth.
					// Since there are teeth that have a TOOTH_GROUP_4D node with the same flags (eg. 13,16),
					// just change the flags to be valid for TOOTH_GROUP_4D.
					else if((surfaceMask & EPaint2DSurfMaskFlags.ClassFiveMask) > 0)
					{
						// Example of the retry: Mesial | ClassFive that fails as a record is
						// rebuilt as Mesial alone.
						surfaceMask &= ~EPaint2DSurfMaskFlags.ClassFiveMask;
						// No tooth group will have CLASS5 || INLAY, so override for 5 SURFACE
						if(hasL5 && surfaceMask == (EPaint2DSurfMaskFlags.ClassFiveMask | EPaint2DSurfMaskFlags.INLAY))
						{
							paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, (short)EPaint2DSurfMaskFlags.INLAY, 0, ChartStatus);
						}
						else if(!hasL5 || surfaceMask != EPaint2DSurfMaskFlags.INLAY)
						{
							paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, 0, 0, ChartStatus);
						}
						if(paint3dRecord.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3dRecord);
							meshitem.FillType = tmpFillEnum;
						}
					}
				}

				// Each restoration mapping element whose m_SRFlag overlaps
				// pi.SurfaceRestorationFlag adds one record built from the same tooth, paint type
				// and mask, so two matching elements give two records.
				if(pi.SurfaceRestorationFlag != 0)
				{
					foreach(SurfaceRestorationMappingElement instance in SurfaceRestorationMapping.GetMappings())
					{
						if((pi.SurfaceRestorationFlag & instance.m_SRFlag) > 0)
						{   // paint it
							// No tooth group will have CLASS5 || INLAY, so override for 5 SURFACE
							if(hasL5 && surfaceMask == (EPaint2DSurfMaskFlags.ClassFiveMask | EPaint2DSurfMaskFlags.INLAY))
							{
								paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, (short)EPaint2DSurfMaskFlags.INLAY, 0, ChartStatus);
							}
							else if(!hasL5 || surfaceMask != EPaint2DSurfMaskFlags.INLAY)
							{
								paint3dRecord = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)surfaceMask, 0, 0, ChartStatus);
							}

							if(paint3dRecord.Success)
							{
								meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
								meshitem.AddToothTreatment(paint3dRecord);
								meshitem.FillType = tmpFillEnum;
							}

						}
					}
				}
			}
			else if(tmpPT3 == EPaintType.DIRECT_ADD_MD)
			{
				// Each surface in the mask gets its own single-surface record: Mesial | Distal
				// yields two records, and a mask holding only ClassFive yields none.
				tmpFillEnum = GetTreatmentFillType(pi.PaintType);
				if(surfaceMask != 0)
				{
					Paint3dRecord paint3d;
					if((surfaceMask & EPaint2DSurfMaskFlags.MesialMask) > 0)
					{
						paint3d = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)EPaint2DSurfMaskFlags.MesialMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3d);
						}
					}
					if((surfaceMask & EPaint2DSurfMaskFlags.OcculsalMask) > 0)
					{
						paint3d = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)EPaint2DSurfMaskFlags.OcculsalMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3d);
						}
					}
					if((surfaceMask & EPaint2DSurfMaskFlags.DistalMask) > 0)
					{
						paint3d = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)EPaint2DSurfMaskFlags.DistalMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3d);
						}
					}
					if((surfaceMask & EPaint2DSurfMaskFlags.LingualMask) > 0)
					{
						paint3d = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)EPaint2DSurfMaskFlags.LingualMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3d);
						}
					}
					if((surfaceMask & EPaint2DSurfMaskFlags.BuccalMask) > 0)
					{
						paint3d = new Paint3dRecord(toothNumber, (short)tmpPT3, (short)EPaint2DSurfMaskFlags.BuccalMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
							meshitem.AddToothTreatment(paint3d);
						}
					}
				}
			}
			else if(tmpPT3 == EPaintType.NULLPAINT)
			{
				// Only FIXED_CAN, WITHDRAWN and CANCELLED_ADD produce a record here, each with its
				// own unmapped code; any other code mapped to NULLPAINT leaves the tooth
				// untouched.
				tmpFillEnum = GetTreatmentFillType(pi.PaintType);
				Paint3dRecord paint3d;
				switch(pi.PaintType)
				{
					case EPaintType.FIXED_CAN:
						paint3d = new Paint3dRecord(toothNumber, (short)EPaintType.FIXED_CAN, (short)surfaceMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0];
							meshitem.AddToothTreatment(paint3d);
							meshitem.FillType = tmpFillEnum;
						}
						break;
					case EPaintType.WITHDRAWN:
						paint3d = new Paint3dRecord(toothNumber, (short)EPaintType.WITHDRAWN, (short)surfaceMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0];
							meshitem.AddToothTreatment(paint3d);
							meshitem.FillType = tmpFillEnum;
						}
						break;
					case EPaintType.CANCELLED_ADD:
						paint3d = new Paint3dRecord(toothNumber, (short)EPaintType.CANCELLED_ADD, (short)surfaceMask, 0, 0, ChartStatus);
						if(paint3d.Success)
						{
							meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0];
							meshitem.AddToothTreatment(paint3d);
							meshitem.FillType = tmpFillEnum;
						}
						break;
				}
			}
			else
			{
				// One record with the mapped paint type. A failed record still continues for
				// implant screw and blade, so their adornments are added.
				tmpFillEnum = GetTreatmentFillType(pi.PaintType);
				Paint3dRecord paint3d = new Paint3dRecord(toothNumber,
						(short)tmpPT3, (short)surfaceMask, 0, 0, ChartStatus);
				// Chart does not show RCT milestone for most teeth (cannot show direct teeth except those with limited set of terminal paint types)
				if(paint3d.Success || (!paint3d.Success && (tmpPT3 == EPaintType.IMPLANT_SCREW || tmpPT3 == EPaintType.IMPLANT_BLADE)))
				{
					if(IsPaintTypeBridgePonticType(pi.PaintType))  //  that purple X tooth
					{   // For Bridge Paint Codes need to select the correct fake adornments
						// pis[0] supplies the adornment's chart status, so dispt.PaintCodes must
						// hold at least one entry; the record and fill type then go onto mesh 0.
						PaintInformation[] pis = dispt.PaintCodes;
						if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Mixed)
						{
							// Bridge adornments are added only in permanent or mixed mode. The
							// arch is chosen by comparing against MAXILLARY_MAX_NUM with <=, as
							// implants do.
							if(InternalToothNum <= MAXILLARY_MAX_NUM)
								AddToothAdornment(InternalToothNum, Etooth_Adornments.BRIDGE, device, Rallato.Chart.Engine3D.EArch.TOP, pis[0].ChartStatus);
							else
								AddToothAdornment(InternalToothNum, Etooth_Adornments.BRIDGE, device, Rallato.Chart.Engine3D.EArch.BOTTOM, pis[0].ChartStatus);
						}
						meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
						meshitem.AddToothTreatment(paint3d);
						meshitem.FillType = tmpFillEnum;  //only matters if it has a base
					}
					else if(IsPaintTypeBridgeRetainerType(pi.PaintType))  // that purple +, the retainer on a missing tooth
					{    // Retainers
						// Retainers get the same BRIDGE adornment, arch choice and mesh attachment
						// as pontics.
						PaintInformation[] pis = dispt.PaintCodes;
						if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Mixed)
						{
							if(InternalToothNum <= MAXILLARY_MAX_NUM)
								AddToothAdornment(InternalToothNum, Etooth_Adornments.BRIDGE, device, Rallato.Chart.Engine3D.EArch.TOP, pis[0].ChartStatus);
							else
								AddToothAdornment(InternalToothNum, Etooth_Adornments.BRIDGE, device, Rallato.Chart.Engine3D.EArch.BOTTOM, pis[0].ChartStatus);
						}
						meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
						meshitem.AddToothTreatment(paint3d);
						meshitem.FillType = tmpFillEnum;  //only matters if it has a base
					}
					else if(IsPaintTypeImplantType(pi.PaintType))  // Implant
					{
						PaintInformation[] pis = dispt.PaintCodes;
						// The implant paths add an adornment and adjust meshes but do not attach
						// paint3d to any mesh.
						if(pi.PaintType == EPaintType.IMPLANT_SCREW)
						{
							if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Mixed)
							{
								if(InternalToothNum <= MAXILLARY_MAX_NUM)
									AddToothAdornment(InternalToothNum, Etooth_Adornments.IMPLANT_SCREW, device, Rallato.Chart.Engine3D.EArch.TOP, pis[0].ChartStatus);
								else
									AddToothAdornment(InternalToothNum, Etooth_Adornments.IMPLANT_SCREW, device, Rallato.Chart.Engine3D.EArch.BOTTOM, pis[0].ChartStatus);
							}

							// For an extracted tooth whose group has a second mesh and whose codes
							// include a crown, both meshes are flagged removed, mesh 0 is shown as
							// a CROWN and mesh 1 is hidden.
							if(dispt.Extracted && (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1].getArray().Count > 1)
							{
								if(IsPaintTypeCrown(dispt.PaintCodes) || IsPaintTypeCrown_ToothExtracted(dispt.PaintCodes))
								{
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].ToothRemoved = true;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][1].ToothRemoved = true;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].Hide = false;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].Type = Etooth_Adornments.CROWN;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][1].Hide = true; //don't show basetooth in 3D since we have no way to show the screw
								}
							}
						}
						else if(pi.PaintType == EPaintType.IMPLANT_BLADE)
						{
							if(m_toothTypes == EToothView.Permanent || m_toothTypes == EToothView.Mixed)
							{
								if(InternalToothNum <= MAXILLARY_MAX_NUM)
									AddToothAdornment(InternalToothNum, Etooth_Adornments.IMPLANT_BLADE, device, Rallato.Chart.Engine3D.EArch.TOP, pis[0].ChartStatus);
								else
									AddToothAdornment(InternalToothNum, Etooth_Adornments.IMPLANT_BLADE, device, Rallato.Chart.Engine3D.EArch.BOTTOM, pis[0].ChartStatus);
							}

							// The blade path repeats the screw handling with the IMPLANT_BLADE
							// adornment.
							if(dispt.Extracted && (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1].getArray().Count > 1)
							{
								if(IsPaintTypeCrown(dispt.PaintCodes) || IsPaintTypeCrown_ToothExtracted(dispt.PaintCodes))
								{
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].ToothRemoved = true;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][1].ToothRemoved = true;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].Hide = false;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][0].Type = Etooth_Adornments.CROWN;
									(theView.m_sceneGraph[0] as toothGroup)[InternalToothNum - 1][1].Hide = true;           //don't show basetooth in 3D since we have no way to show the screw
								}
							}
						}
					}
					// the final catch all
					else if(paint3d.Success)
					{
						// Other codes with a successful record attach it and clear ToothRemoved
						// and Hide on mesh 0, undoing any earlier removal or hiding of that mesh.
						meshitem = (theView.m_sceneGraph[0] as toothGroup)[InternalToothNum-1][0];
						meshitem.AddToothTreatment(paint3d);
						meshitem.FillType = tmpFillEnum;  //only matters if it has a base
						meshitem.ToothRemoved = false;
						meshitem.Hide = false;
					}
				}
			}
		}
		/// <summary>
		/// Deselects mesh 0 of every tooth group and refreshes the tooth form, but only while the
		/// arch view is current; the groups are read from threeDview's scene graph, not from
		/// theView.
		/// </summary>
		public void ClearSelectedTeeth()
		{
			if(m_currentLevel == ELevel.ArchView)
			{
				int counter = 0;
				foreach(object span in threeDview.m_sceneGraph[0] as toothGroup)
				{
					MeshGroup thisGroup = (MeshGroup)span;
					// counter moves in step with the foreach, so the indexer reaches the group
					// being enumerated.
					MeshObject curMeshObect = (threeDview.m_sceneGraph[0] as toothGroup)[counter][0];
					if (curMeshObect.Selected == true) {
						curMeshObect.Selected = !curMeshObect.Selected;
					}
					counter++;
				}
				((Teeth3DControl)m_teethWinForm).UpdateToothForm();
			}
		}

		/// <summary>
		/// Clears TextureSet on mesh 0 of every tooth group in the active view when a mouth filter
		/// exists; the event argument is not read.
		/// </summary>
		private void ChartAppearance_AppearanceChanged(Rallato.Shared.Settings.Chart.ChartAppearanceEventArgs e)
		{
			if(m_mouthFilter != null)
			{
				for(int i = 0; i < (theView.m_sceneGraph[0] as toothGroup).m_tgroup.Count; i++)
				{
					(theView.m_sceneGraph[0] as toothGroup)[i][0].TextureSet = false;
				}
			}
		}
	}
}
