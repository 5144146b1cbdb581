/*
 * Draws a 3D room scene with OpenGL through the Tao bindings into a Windows Forms picture box, and
 * renders the same scene off screen into a bitmap for enhanced views, saving and printing. Init
 * creates the window context and the two cameras, then calls BuildScene. BuildScene builds
 * modMain.Scene, compiles each layer for the current detail level into a numbered display list
 * (room, reflections, shadows, shine, handles, models, legs, glass), then discards the scene.
 * Update and RenderScene only replay those lists from the active camera, so any change to
 * geometry, fascia visibility or detail has to go through BuildScene again. CreateEnhancedDib
 * repeats the build in a separate bitmap context at detail 5 and can average nine jittered passes
 * in the accumulation buffer, then restores the window context, texture manager and size. State
 * shared across methods includes the active camera, mDetail, the light position and the
 * ToggleColor colour cache, which also decides what gets recorded into lists.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Tao.OpenGl;
using Tao.Platform.Windows;
using System.Collections;

namespace LORDETRA {
	[Microsoft.VisualBasic.CompilerServices.OptionText()]
	internal partial class COpenGL
	{
		/// <summary>
		/// Values are display list names passed to glNewList and glCallList. Names 4 to 11 are not
		/// listed because BuildSoftShadows compiles ShadowList plus 0 to 8, which covers names 3 to
		/// 11. Name 13 belongs to the separate drawer handle list, built as DoorHandleList plus 1.
		/// </summary>
		private enum DisplayLists
		{
			RoomList = 1,
			ReflectionList = 2,
			ShadowList = 3,
			DoorHandleList = 12,
			HandlesList = 14,
			HandleShadowList = 15,
			ShineList = 16,
			GlassList = 17,
			ModelList = 18,
			SmallHandleList = 19,
			LegList = 20,
			LegsList = 21,
			DefaultHandleList = 22,
			Default2HandleList = 23
		}
		/// <summary>
		/// Rendering context for the window, created by SetupRC in Init and made current again
		/// after each off-screen render.
		/// </summary>
		private IntPtr mHRC;
        /// <summary>
        /// Device context of the picture box window; Update swaps buffers on it and CleanUp
        /// releases it.
        /// </summary>
        internal IntPtr mHDC;
		private IntPtr mHWND;
		/// <summary>
		/// Ambient and diffuse RGBA values for the main light, filled by InitialiseLightingValues
		/// and uploaded to GL by SetupState.
		/// </summary>
		private float[] glfLightAmbient = new float[4];
		private float[] glfLightDiffuse = new float[4];
		/// <summary>
		/// Camera read by every view method. It refers to centerBasedCamera or freeCamera, unless
		/// SetViewPosition installs an object supplied by the caller.
		/// </summary>
		private CViewInfo activeCameraViewInfo;
        private CViewInfoCenteredCamera centerBasedCamera = new CViewInfoCenteredCamera();
        private CViewInfoFreeCamera freeCamera = new CViewInfoFreeCamera();

        /// <summary>
        /// Projection settings fixed in Init: a 45 degree field of view, near 1000 and far 50000,
        /// with the aspect ratio taken from the picture box size.
        /// </summary>
        private double mNear;
        private double mFar;
        private double mAspect;
        private double mFOV;
        /// <summary>
        /// Current render target size. CreateEnhancedDib swaps in the bitmap size for the length of
        /// its passes, because accPerspective divides by these values.
        /// </summary>
        internal int mWidth;
        internal int mHeight;

        /// <summary>
        /// Main light position in world space. The fourth value is 1, so OpenGL treats it as a
        /// positional light; UpdateLightPos feeds it through the current modelview matrix.
        /// </summary>
        private float[] mLightPos = new float[4];
        /// <summary>
        /// Detail level from 1 to 5. It decides which layers BuildScene compiles and which lists
        /// RenderScene calls. BuildScene forces 5 for enhanced renders and resets it to
        /// modMain.Def.Detail3D when it finishes.
        /// </summary>
        private int mDetail;
        /// <summary>
        /// Texture manager used for binding. It is TM_Screen except while CreateEnhancedDib uses a
        /// fresh manager for the bitmap context.
        /// </summary>
        private CTextureManager TM;
        private CTextureManager TM_Screen;
        /// <summary>
        /// Set by PullImplementationInfo from the renderer string; when true, the shadow and spot
        /// passes use a larger polygon offset factor.
        /// </summary>
        private bool mfRADEON;
        /// <summary>
        /// Seed picked once in Init and reused by every BuildScene, so rebuilds for the screen and
        /// for enhanced renders draw the same random sequence.
        /// </summary>
        private int mSeed;
        private const int vbWHITE = 0x00ffffff;
        private const int vbBLACK = 0x00000000;
        /// <summary>
        /// RGBA black, used to switch off specular reflection and to zero ambient light.
        /// </summary>
        private float[] Black = new[] {
            0.0f, 0.0f, 0.0f, 1.0f 
        };
        /// <summary>
        /// When true, the built lists leave out polygons with flag 0x4000, models with option flag
        /// 0x4000 and handles flagged PF_FASCIA.
        /// </summary>
        private bool fasciasOff = false;
        private float xPos;
        private float yPos;
        private float zPos;
        private float verticalAngle;
        private float direction;
        /// <summary>
        /// List name that AddHandle calls for drawer handles. It is DoorHandleList when drawers
        /// share the door style, and DoorHandleList plus 1 when they have their own model.
        /// </summary>
        private int DrawerHandleList;
        private object pgon;

        /// <summary>
        /// Flips fascia visibility, then rebuilds every display list and redraws, since the lists
        /// hold geometry filtered at build time. Returns the new state; true means fascias are
        /// hidden.
        /// </summary>
        public bool toggleFascias([Optional, DefaultParameterValue(null)] ref Label statusLabel)
        {
            if (fasciasOff) {
                fasciasOff = false;
            } else {
                fasciasOff = true;
            }
            BuildScene(false, statusLabel);
            Update();
            return fasciasOff;
        }
        
        public CViewInfo GetViewPosition() {
            return this.activeCameraViewInfo;
        }

        /// <summary>
        /// Calls reset on the active camera only, then redraws; the inactive camera keeps its
        /// state.
        /// </summary>
        public void resetView() {
            this.activeCameraViewInfo.reset();
            Update();
        }

        /// <summary>
        /// Installs the caller's camera object as the active one and redraws. A later setCameraType
        /// switches back to one of the two stored cameras and drops this object.
        /// </summary>
        public void SetViewPosition(CViewInfo viewInfo )
        {
            this.activeCameraViewInfo = viewInfo;
            this.Update();
        }


        /// <summary>
        /// Symmetric frustum whose half width equals near at distance near. This gives a square 90
        /// degree view both ways for cube map faces, and the aspect ratio is ignored.
        /// </summary>
        private void cubeMapPerspective(double near, double far)
		{
            Gl.glFrustum(-near, near, -near, near, near, far);
				
		}
		/// <summary>
		/// Builds a perspective frustum for accumulation passes, shifted by a fraction of a pixel
		/// (pixdx, pixdy) and by an eye offset focused at distance focus. The pixel shift is
		/// converted to near-plane units using mWidth and mHeight.
		/// </summary>
		private void accPerspective(double fovy, double Aspect, double near, double far, double pixdx, double pixdy, double eyedx, double eyedy, double focus)
		{
            double fov2 = fovy * Math.PI / 180.0 / 2.0;
            // Half height at the near plane is near times tan(fov/2). For fovy 45 and near 1000
            // the half angle is 22.5 degrees, its tangent is about 0.4142, so top is about 414.2.
            double top = near / (Math.Cos(fov2) / Math.Sin(fov2));
            double bottom = -top;

            double right = top * Aspect;
            double left = -right;

            double xwsize = right - left;
            double ywsize = top - bottom;

            // Pixel jitter in near-plane units. With aspect 1.6 the width is about 1325.5, so at
            // mWidth 2048 a pixdx of 0.5 moves the frustum about 0.32 units, which is half a
            // pixel. The eye term is zero in CreateEnhancedDib because eyedx and eyedy are 0.
            double dx = -(pixdx * xwsize / mWidth + eyedx * near / focus);
            double dy = -(pixdy * ywsize / mHeight + eyedy * near / focus);
            Gl.glFrustum(left + dx, right + dx, bottom + dy, top + dy, near, far);
		}

		/// <summary>
		/// Sorts faces into render groups by detail level and flags, then draws the groups in a
		/// fixed order. Plain faces go first, textured groups follow only above detail 1 inside one
		/// GL_TEXTURE_2D span, and cutouts go last. Groups that the Draw methods empty by removal
		/// are keyed by polygon ID, so two faces sharing an ID would throw on Add; groups that are
		/// only iterated are added without a key.
		/// </summary>
		private void DrawFaces(Collection Faces, float Alpha = 1.0f, bool DisableReflection = false)
		{
			Collection TexturedFaces = new Collection();
			Collection GraphicFaces = new Collection();
			Collection BlendedFaces = new Collection();
			Collection CutoutFaces = new Collection();
			Collection SimpleFaces = new Collection();
			Collection GlassFaces = new Collection();
			Collection UnitFaces = new Collection();
			Collection HandleFaces = new Collection();
			Collection GraphicBlended = new Collection();

			// With nothing to draw, the texture enable and disable are skipped as well.
			if (Faces.Count == 0)
				return;

			string gr = "";
			foreach (CPolygon pgon in Faces) {
				// Faces with flag 0x4000 are dropped entirely while fascias are hidden.
				if ((pgon.Flags & 0x4000) > 0 && fasciasOff) {}
				else {
					// Detail 1 ignores textures and graphics, and detail 2 uses graphics but not
					// textures. Every other value uses the full set of groups. At detail 2 and
					// above, flag 0x100 sends a face to the unit path before any other test.
					switch (mDetail) {
						case 1:
							if (pgon.HasCutOut) {
								CutoutFaces.Add( pgon);
							} else {
								SimpleFaces.Add( pgon);
							}
							break;
						case 2:
							if ((pgon.Flags & 0x100) > 0) {
								UnitFaces.Add( pgon, pgon.ID);
							} else if (pgon.HasCutOut) {
								CutoutFaces.Add( pgon);
							} else if (Operators.CompareString(pgon.Graphic, "", true) != 0) {
								if ((pgon.Flags & 0x1000) > 0) {
									GlassFaces.Add( pgon, pgon.ID);
								} else {
									GraphicFaces.Add( pgon, pgon.ID);
								}
							} else {
								SimpleFaces.Add( pgon);
							}
							break;
						default:
							if ((pgon.Flags & 0x100) > 0) {
								UnitFaces.Add( pgon, pgon.ID);
							} else if (pgon.HasCutOut) {
								CutoutFaces.Add( pgon);
							} else if (Operators.CompareString(pgon.Texture, "", true) == 0 & Operators.CompareString(pgon.Graphic, "", true) == 0) {
								SimpleFaces.Add( pgon);
							} else if (!(Operators.CompareString(pgon.Graphic, "", true) == 0) & !(Operators.CompareString(pgon.Texture, "", true) == 0)) {
								BlendedFaces.Add( pgon, pgon.ID);
							} else if (Operators.CompareString(pgon.Texture, "", true) == 0) {
								if ((pgon.Flags & 0x1000) > 0) {
									GlassFaces.Add( pgon, pgon.ID);
								} else {
									if ((pgon.Flags & 128) > 0) {
										HandleFaces.Add( pgon, pgon.ID);
									} else {
										GraphicFaces.Add( pgon, pgon.ID);
									}
								}
							} else {
								TexturedFaces.Add( pgon, pgon.ID);
							}
							break;
					}
				}
			}
			// Untextured faces draw first with texturing off. Cutouts come last and manage
			// texturing themselves, enabling GL_TEXTURE_2D per face only above detail 2.
			DrawUnTexturedFaces(SimpleFaces, Alpha);
			if (mDetail > 1) {
				Gl.glEnable(Gl.GL_TEXTURE_2D);
				DrawTexturedFaces(TexturedFaces, Alpha);
				DrawGraphicFaces(GraphicFaces);
				DrawGraphicFaces(HandleFaces);
				DrawGlassFaces(GlassFaces);
				DrawBlendedFaces(BlendedFaces);
				DrawUnitFaces(UnitFaces, Alpha, DisableReflection);
				Gl.glDisable(Gl.GL_TEXTURE_2D);
			}
			DrawCutoutFaces(CutoutFaces, Alpha);
		}

		/// <summary>
		/// Draws faces grouped by texture so each texture is bound once. It takes the first
		/// remaining face's texture, draws and removes every face whose texture matches
		/// (case-insensitive), and repeats until the collection is empty. The caller's collection
		/// therefore ends up empty, and the first face's BrickTile setting applies to the whole
		/// group.
		/// </summary>
		private void DrawTexturedFaces(Collection Faces, float Alpha = 1.0f)
		{
			while (Faces.Count > 0) {
				string tex = ((CPolygon)Faces[1]).Texture;
				TM.BindTexture(tex, CTextureManager.TextureType.ttNORMAL, -1, ((CPolygon)Faces[1]).BrickTile);
				foreach (CPolygon pgon in Faces) {
					if (Operators.CompareString(pgon.Texture, tex, true) == 0) {
						ToggleColor(pgon.Color, Alpha);
						pgon.DrawTexture();
						Faces.Remove(pgon.ID);
					}
				}
			}
		}

		/// <summary>
		/// Same bind-once grouping as DrawTexturedFaces, but keyed on the graphic name. The first
		/// face's slopes are passed to BindTexture for the whole group, and colour is set without
		/// alpha.
		/// </summary>
		private void DrawGraphicFaces(Collection Faces)
		{
			while (Faces.Count > 0) {
				CPolygon pgon = ((CPolygon)Faces[1]);
				TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttNORMAL, -1, false, ((CPolygon)Faces[1]).LeftSlope, ((CPolygon)Faces[1]).RightSlope);
				foreach (CPolygon face in Faces) {
					if (Operators.CompareString(face.Graphic, pgon.Graphic, true) == 0) {
						ToggleColor(face.Color);
						face.DrawGraphic();
						Faces.Remove(face.ID);
					}
				}
			}
		}

		/// <summary>
		/// Binds the first face's graphic and sets its colour once, then draws every face with that
		/// binding. All glass faces therefore share the first face's graphic, slopes and colour.
		/// Specular highlights are added above detail 3.
		/// </summary>
		private void DrawGlassFaces(Collection Faces)
		{
			if (Faces.Count == 0)
				return;
			CPolygon pgon = (CPolygon)Faces[1];
			if (mDetail > 3)
				EnableSpecular(0.25f, 40.0f);
			ToggleColor(pgon.Color);
			TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttNORMAL, -1, false, ((CPolygon)Faces[1]).LeftSlope, ((CPolygon)Faces[1]).RightSlope);
			foreach (CPolygon face in Faces) {
				face.DrawGraphic();
			}
			if (mDetail > 3)
				DisableSpecular();
		}

		/// <summary>
		/// Plain coloured faces with one ToggleColor per face; the colour cache skips repeat
		/// glColor calls for runs of the same colour.
		/// </summary>
		private void DrawUnTexturedFaces(Collection Faces, float Alpha = 1.0f)
		{
			foreach (CPolygon pgon in Faces) {
				ToggleColor(pgon.Color, Alpha);
				pgon.DrawFace();
			}
		}

		/// <summary>
		/// Each face is first drawn without depth writes as its masked shape, textured above detail
		/// 2. Above detail 2 its graphic is then multiplied over the result with lighting off.
		/// Finally the full face is drawn into the depth buffer only, with colour writes masked, so
		/// later geometry is depth tested against it.
		/// </summary>
		private void DrawCutoutFaces(Collection Faces, float Alpha = 1.0f)
		{
			if (Faces.Count == 0)
				return;

			foreach (CPolygon pgon in Faces) {
				Gl.glDepthMask(false);
				if (Operators.CompareString(pgon.Texture, "", true) != 0 & mDetail > 2) {
					Gl.glEnable(Gl.GL_TEXTURE_2D);
					TM.BindTexture(pgon.Texture, CTextureManager.TextureType.ttNORMAL, -1, pgon.BrickTile);

					ToggleColor(pgon.Color, Alpha);
					pgon.DrawMask(true);
					Gl.glDisable(Gl.GL_TEXTURE_2D);
				} else {
					ToggleColor(pgon.Color, Alpha);
					pgon.DrawMask();
				}
				if (Operators.CompareString(pgon.Graphic, "", true) != 0 & mDetail > 2) {
					Gl.glEnable(Gl.GL_TEXTURE_2D);
					Gl.glEnable(Gl.GL_BLEND);
					// Multiplies the framebuffer by the graphic's colour, so white texels leave
					// the surface unchanged and dark texels darken it. Lighting is off so the
					// white colour is not shaded.
					Gl.glBlendFunc(Gl.GL_ZERO, Gl.GL_SRC_COLOR);
					Gl.glDisable(Gl.GL_LIGHTING);
					TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttNORMAL, -1, false, pgon.LeftSlope, pgon.RightSlope);

					ToggleColor(vbWHITE);
					pgon.DrawGraphic();
					Gl.glDisable(Gl.GL_BLEND);
					Gl.glDisable(Gl.GL_TEXTURE_2D);
					Gl.glEnable(Gl.GL_LIGHTING);
				}
				Gl.glDepthMask(true);
				Gl.glColorMask(false, false, false, false);
				ToggleColor(vbWHITE);
				pgon.DrawFace();
				Gl.glColorMask(true, true, true, true);
			}
		}

		/// <summary>
		/// For faces that have both a texture and a graphic. The texture is drawn lit with depth
		/// writes off, then the graphic is multiplied over it with lighting off and depth writes
		/// on, so the second pass records the depth.
		/// </summary>
		private void DrawBlendedFaces(Collection Faces)
		{
			if (Faces.Count == 0)
				return;

			foreach (CPolygon pgon in Faces) {
				Gl.glDepthMask(false);
				ToggleColor(pgon.Color);
				TM.BindTexture(pgon.Texture, CTextureManager.TextureType.ttNORMAL, -1, pgon.BrickTile);
				pgon.DrawTexture();
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ZERO, Gl.GL_SRC_COLOR);
				Gl.glDisable(Gl.GL_LIGHTING);
				Gl.glDepthMask(true);
				ToggleColor(vbWHITE);
				TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttNORMAL, -1, false, pgon.LeftSlope, pgon.RightSlope);
				pgon.DrawGraphic();
				Gl.glDisable(Gl.GL_BLEND);
				Gl.glEnable(Gl.GL_LIGHTING);
			}
		}

		/// <summary>
		/// Multi-pass drawing for faces with flag 0x100. For each face: the ttBUMP graphic unlit,
		/// then the ttINVBUMP graphic added on top (GL_ONE, GL_ONE), then the face colour or
		/// texture blended over it. Faces with flag 128 also get an alpha-tested ttMASK graphic
		/// that writes depth. DisableReflection is set for the mirrored copies drawn by
		/// DrawOtherReflectiveSurfaces.
		/// </summary>
		private void DrawUnitFaces(Collection Faces, float Alpha = 1.0f, bool DisableReflection = false)
		{
            if (Faces.Count == 0)
				return;

			// Colour used for the alpha-tested graphic of faces that carry both flag 128 and flag
			// 0x1000.
			int GlassCol = modMain.cMan.get_Colour(colType.colGLASS);
			foreach (CPolygon pgon in Faces) {
				Gl.glDepthMask(false);
				Gl.glDisable(Gl.GL_LIGHTING);
				// Applies only above detail 4, where reflections were rendered, and only when this
				// is not a mirrored copy. Otherwise the first pass is drawn opaque.
				if (pgon.Reflects & !DisableReflection & mDetail > 4) {
					Gl.glEnable(Gl.GL_BLEND);
					Gl.glBlendFunc(Gl.GL_DST_COLOR, Gl.GL_ONE_MINUS_SRC_ALPHA);
				}
				ToggleColor(vbWHITE, Alpha);
				TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttBUMP, pgon.DoorStyleIndex, false, pgon.LeftSlope, pgon.RightSlope);
				pgon.DrawGraphic();

				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
				TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttINVBUMP, pgon.DoorStyleIndex, false, pgon.LeftSlope, pgon.RightSlope);
				pgon.DrawGraphic(true);
				Gl.glEnable(Gl.GL_LIGHTING);
				// Leaves blending enabled with this function, so the colour or texture pass below
				// is combined with the bump passes already drawn.
				Gl.glBlendFunc(Gl.GL_DST_COLOR, Gl.GL_ONE_MINUS_SRC_ALPHA);
				// Faces with flag 128 keep depth writes off here; their depth is written by the
				// colour-masked DrawFace at the end of the mask pass.
				if ((pgon.Flags & 128) == 0) {
					Gl.glDepthMask(true);
				}
				// Above detail 3, flag 0x0400 faces get a strong specular highlight tinted by
				// their own colour. The matching reset to Black is at the end of the loop.
				if (mDetail > 3 & !DisableReflection & (pgon.Flags & 0x0400) > 0) {
					EnableSpecular(200, 128);
					float[] mat_specular = new[] {
						modFunctions.GetRed(pgon.Color) / 255f, modFunctions.GetGreen(pgon.Color) / 255f, modFunctions.GetBlue(pgon.Color) / 255f, 0.5f
					};
					Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, ref mat_specular[0]);
				}

				ToggleColor(pgon.Color, Alpha);

				// Below detail 3, or with no texture, the face is drawn untextured. A reflective
				// face gets alpha 0.85, so 15 percent of the reflection already in the framebuffer
				// shows through. With colour -1 it gets alpha 0, which leaves the reflection fully
				// visible.
				if (Operators.CompareString(pgon.Texture, "", true) == 0 | mDetail < 3) {
					if (pgon.Reflects) {
						Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
						float R = modFunctions.GetRed(pgon.Color) / 255.0f;
						float G = modFunctions.GetGreen(pgon.Color) / 255.0f;
						float B = modFunctions.GetBlue(pgon.Color) / 255.0f;
						if (pgon.Color == -1)
							Gl.glColor4f(R, G, B, 0);
						else
							Gl.glColor4f(R, G, B, 0.85f);
					}
					Gl.glDisable(Gl.GL_TEXTURE_2D);
					pgon.DrawFace();
					Gl.glEnable(Gl.GL_TEXTURE_2D);
				} else {
					if (pgon.Reflects) {
						Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
						float R = modFunctions.GetRed(pgon.Color) / 255.0f;
						float G = modFunctions.GetGreen(pgon.Color) / 255.0f;
						float B = modFunctions.GetBlue(pgon.Color) / 255.0f;
						if (pgon.Color == -1)
							Gl.glColor4f(R, G, B, 0);
						else
							Gl.glColor4f(R, G, B, 0.85f);
					}
					TM.BindTexture(pgon.Texture, CTextureManager.TextureType.ttNORMAL, -1, pgon.BrickTile);
					pgon.DrawTexture();
				}
				// Blending is off for the mask pass, which relies on the alpha test from
				// SetupState (alpha above 0.5) to cut out the graphic's shape.
				Gl.glDisable(Gl.GL_BLEND);
				if ((pgon.Flags & 128) > 0) {
					Gl.glEnable(Gl.GL_ALPHA_TEST);
					TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttMASK, pgon.DoorStyleIndex, false, pgon.LeftSlope, pgon.RightSlope);
					if ((pgon.Flags & 0x1000) > 0) {
						if (mDetail > 3)
							EnableSpecular(0.25f, 40.0f);
						ToggleColor(GlassCol);
						pgon.DrawGraphic();
						if (mDetail > 3)
							DisableSpecular();
					} else {
						// Flag 0x800 draws the masked graphic in white at the given alpha;
						// otherwise the face colour set above is kept.
						if ((pgon.Flags & 0x800) > 0) {
							ToggleColor(vbWHITE, Alpha);
						}
						pgon.DrawGraphic();
					}
					Gl.glDisable(Gl.GL_ALPHA_TEST);
					Gl.glDepthMask(true);
					Gl.glColorMask(false, false, false, false);
					pgon.DrawFace();
					Gl.glColorMask(true, true, true, true);
				}
				if (mDetail > 3 & !DisableReflection & (pgon.Flags & 0x0400) > 0) {
					DisableSpecular();
					Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, ref Black[0]);
				}
			}
		}

		/// <summary>
		/// Adds a specular highlight to a shadow-receiving face, working inside BuildShadows'
		/// stencil state (test EQUAL 1, every stencil op zeroing). With Shine 0 it highlights tile
		/// and splashback faces on the same plane. It first draws coplanar windows and lights with
		/// colour writes off, which clears their stencil so the highlight skips them. Any other
		/// Shine value highlights the face itself. Pixels already darkened by a projected shadow
		/// have stencil 0 and get no highlight.
		/// </summary>
		private void DrawShinyFace(CPolygon pgon)
		{
			Collection Faces = new Collection();
			if (pgon.Shine == 0) {
				foreach (CPolygon face in modMain.Scene.Faces) {
					if (face.FaceType == CPolygon.FaceTypeEnum.ftTILES | face.FaceType == CPolygon.FaceTypeEnum.ftSPLASHBACK) {
						if (SamePlane(face, pgon)) {
							Faces.Add( face);
							foreach (CPolygon win in modMain.Scene.Faces) {
								if (win.FaceType == CPolygon.FaceTypeEnum.ftWINDOOR | win.FaceType == CPolygon.FaceTypeEnum.ftLIGHT) {
									if (SamePlane(win, pgon)) {
										Gl.glColorMask(false, false, false, false);
										win.DrawFace();
										Gl.glColorMask(true, true, true, true);
									}
								}
							}
						}
					}
				}
			} else {
				Faces.Add( pgon);
			}
			if (Faces.Count == 0)
				return;

			// Pushing the lighting and colour buffer bits restores BuildShadows' blend function
			// and lighting state afterwards.
			Gl.glPushAttrib(Gl.GL_LIGHTING_BIT | Gl.GL_COLOR_BUFFER_BIT);
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			Gl.glEnable(Gl.GL_LIGHTING);
			// Shine 0 (tiles and splashbacks) gets specular intensity 0.25; a face with its own
			// Shine gets 0.35.
			float spec = Conversions.ToSingle(Interaction.IIf(pgon.Shine == 0, 0.25f, 0.35f));
			EnableSpecular(spec, 30.0f);
			foreach (CPolygon face in Faces) {
				face.DrawTess(3);
			}
			Gl.glPopAttrib();

			DisableSpecular();
		}

		/// <summary>
		/// Builds modMain.Scene from the room and compiles each layer into its display list for the
		/// chosen detail. fEnhance forces detail 5, turns off mipmaps and builds nine soft shadow
		/// lists instead of one. The lists are compiled, not executed, so the calls inside only
		/// record GL commands. At the end the scene and face builder are released, so any later
		/// change needs a full rebuild.
		/// </summary>
		private void BuildScene(bool fEnhance, Label statusLabel = null)
		{
			double X;

			// Rnd with a negative argument reseeds the generator, and Randomize(mSeed) then fixes
			// the sequence, so every build uses the same random values.
			X = VBMath.Rnd(-1);
			VBMath.Randomize(mSeed);

			UpdateStatus(statusLabel, "Creating Room...");
			modMain.Scene = new CScene();
			modMain.FaceBuilder = new CFaceBuilder();
			modMain.Room.Create3D();
			// Trial builds add a face whose graphic is the same one renderWatermark binds.
			if (modMain.IsTrial()) {
				CPolygon pgon = new CPolygon();
				pgon.Graphic = "\\bed";
				modMain.Scene.AddFace(pgon);
			}
			// Enhanced renders run at the top detail with mipmaps off; screen renders use the
			// configured detail with mipmaps on.
			if (fEnhance) {
				mDetail = 5;
				TM.UseMipMap = false;
			} else {
				mDetail = modMain.Def.Detail3D;
				TM.UseMipMap = true;
			}
			UpdateStatus(statusLabel, "Loading Textures...");
			TM.LoadAllTextures(mDetail);

			UpdateStatus(statusLabel, "Rendering Room...");
			// RoomList is compiled first. ReflectionList, compiled next, calls RoomList and some
			// later lists by name. OpenGL resolves nested list calls when the outer list runs, so
			// the later lists only need to exist by then.
			Gl.glNewList((int)DisplayLists.RoomList, Gl.GL_COMPILE);
			RenderRoom();
			Gl.glEndList();

			if (mDetail == 5) {
				UpdateStatus(statusLabel, "Generating reflections...");
				Gl.glNewList((int)DisplayLists.ReflectionList, Gl.GL_COMPILE);
				RenderReflections();
				RenderMirrors();
                RenderOvenGlass();
                Gl.glEndList();
			}
			// Enhanced builds compile nine shadow lists from jittered light positions for the
			// accumulation passes. Screen builds above detail 3 compile one list from the main
			// light.
			if (fEnhance == true) {
				UpdateStatus(statusLabel, "Building Shadows...");
				BuildSoftShadows(statusLabel);
			} else if (mDetail > 3) {
				UpdateStatus(statusLabel, "Building Shadows...");
				Point3D light = new Point3D();
                light.X = mLightPos[0];
                light.Y = mLightPos[1];
                light.Z = mLightPos[2];

				Gl.glNewList((int)DisplayLists.ShadowList, Gl.GL_COMPILE);
				BuildShadows(light, statusLabel);
				Gl.glEndList();
			}
			if (mDetail > 3) {
				UpdateStatus(statusLabel, "Applying Lighting...");
				Gl.glNewList((int)DisplayLists.ShineList, Gl.GL_COMPILE);
				RenderShine();
				RenderSpots();
				Gl.glEndList();
			}
			if (mDetail > 1) {
				string filename = "";
				UpdateStatus(statusLabel, "Rendering handles...");
				// The door handle model is loaded only for a positive style index, with the file
				// name taken from modMain.Def.HandleStyle.
				if (modMain.cMan.DoorHandleIndex > 0) {
					Gl.glNewList((int)DisplayLists.DoorHandleList, Gl.GL_COMPILE);
					filename = "\\Models\\" + modMain.Def.HandleStyle(modMain.cMan.DoorHandleIndex) + ".3dm";
					Load3DFile(filename);
					Gl.glEndList();
				}
				// Drawers reuse the door list when both indexes match. Otherwise a separate list
				// named DoorHandleList plus 1 (13) is compiled.
				if (modMain.cMan.DrawerHandleIndex == modMain.cMan.DoorHandleIndex) {
					DrawerHandleList = (int)DisplayLists.DoorHandleList;
				} else if (modMain.cMan.DrawerHandleIndex > 0) {
					DrawerHandleList = (int)DisplayLists.DoorHandleList + 1;
					Gl.glNewList((int)DrawerHandleList, Gl.GL_COMPILE);
					filename = "\\Models\\" + modMain.Def.HandleStyle(modMain.cMan.DrawerHandleIndex) + ".3dm";
					Load3DFile(filename);
					Gl.glEndList();
				}
				if (modMain.Scene.HasSmallHandle()) {
					Gl.glNewList((int)DisplayLists.SmallHandleList, Gl.GL_COMPILE);
					filename = "\\Models\\Round.3dm";
					Load3DFile(filename);
					Gl.glEndList();
				}
				if (modMain.Scene.HasDefaultHandle()) {
					Gl.glNewList((int)DisplayLists.DefaultHandleList, Gl.GL_COMPILE);
					filename = "\\Models\\Knob.3dm";
					Load3DFile(filename);
					Gl.glEndList();
				}
				// The rod model list is compiled on every build above detail 1, whether or not any
				// handle uses it.
				Gl.glNewList((int)DisplayLists.Default2HandleList, Gl.GL_COMPILE);
				filename = "\\Models\\Rod.3dm";
				Load3DFile(filename);
				Gl.glEndList();
				// HandlesList records, by name, a call to one of the handle model lists for every
				// handle position.
				Gl.glNewList((int)DisplayLists.HandlesList, Gl.GL_COMPILE);
				BuildHandleList();
				Gl.glEndList();
			}
			if (mDetail > 3) {
				UpdateStatus(statusLabel, "Projecting Handle Shadows...");
				Gl.glNewList((int)DisplayLists.HandleShadowList, Gl.GL_COMPILE);
				BuildHandleShadows();
				Gl.glEndList();
			}
			UpdateStatus(statusLabel, "Rendering Models...");
			Gl.glNewList((int)DisplayLists.ModelList, Gl.GL_COMPILE);
			RenderModels(statusLabel);
			Gl.glEndList();

			// LegList holds one leg model, and LegsList calls it at each leg position.
			if (modMain.Scene.Legs.Count > 0) {
				Gl.glNewList((int)DisplayLists.LegList, Gl.GL_COMPILE);
				Load3DFile("\\Models\\Leg.3dm");
				Gl.glEndList();
				Gl.glNewList((int)DisplayLists.LegsList, Gl.GL_COMPILE);
				BuildLegList();
				Gl.glEndList();
			}
			UpdateStatus(statusLabel, "Rendering Glass...");
			Gl.glNewList((int)DisplayLists.GlassList, Gl.GL_COMPILE);
			RenderGlass(statusLabel);
			Gl.glEndList();

			// Restores the configured detail even after an enhanced build, so Update keeps calling
			// only the screen-level lists.
			mDetail = modMain.Def.Detail3D;
			modMain.Scene = null;
			modMain.FaceBuilder = null;
		}

		/// <summary>
		/// Releases GL resources in teardown order: textures, then display lists, then the context
		/// is made non-current before the DC is released and the context deleted. GL_ONE is 1, so
		/// the call deletes list names 1 to 100, covering every DisplayLists value.
		/// </summary>
		public void CleanUp()
		{
			TM.Cleanup();
			TM = null;
			Gl.glFlush();
			Gl.glDeleteLists(Gl.GL_ONE, 100);
			Wgl.wglMakeCurrent(System.IntPtr.Zero, System.IntPtr.Zero);
			User.ReleaseDC(mHWND, mHDC);
			Wgl.wglDeleteContext(mHRC);
		}

		/// <summary>
		/// Ambient is Ambient / 10, and diffuse is the remaining headroom (1 - ambient) times
		/// Diffuse / 10. For example, Ambient 3 and Diffuse 8 give ambient 0.3 and diffuse 0.7 ×
		/// 0.8 = 0.56. With both settings at most 10, ambient plus diffuse stays at or below 1.
		/// </summary>
		private void InitialiseLightingValues()
		{
			float val = (float)modMain.Def.Ambient / 10.0f;
			float amb = val;
			float diff = ((float)1.0f - amb) * ((float)modMain.Def.Diffuse / 10.0f);
			glfLightAmbient[0] = amb;
			glfLightAmbient[1] = amb;
			glfLightAmbient[2] = amb;
			glfLightAmbient[3] = 1.0f;
			glfLightDiffuse[0] = diff;
			glfLightDiffuse[1] = diff;
			glfLightDiffuse[2] = diff;
			glfLightDiffuse[3] = 1.0f;
		}

		/// <summary>
		/// Builds the planar projection matrix that flattens geometry onto ShadowPlane as seen from
		/// LightPos: dot(plane, light) times the identity, minus the outer product of light and
		/// plane. The array is filled so its row-major memory matches OpenGL's column-major order
		/// for glMultMatrixf; shadowMat[c, r] is column c, row r. Callers pass w = 1, so the light
		/// acts as a point.
		/// </summary>
		private void ShadowMatrix(ref float[,] shadowMat, Plane3D ShadowPlane, float[] LightPos)
		{
			float dot = (float)(ShadowPlane.a * LightPos[0] + ShadowPlane.B * LightPos[1] + ShadowPlane.c * LightPos[2] + ShadowPlane.D * LightPos[3]);
			shadowMat[0, 0] = (float)(dot - LightPos[0] * ShadowPlane.a);
			shadowMat[1, 0] = (float)(0.0f - LightPos[0] * ShadowPlane.B);
			shadowMat[2, 0] = (float)(0.0f - LightPos[0] * ShadowPlane.c);
			shadowMat[3, 0] = (float)(0.0f - LightPos[0] * ShadowPlane.D);

			shadowMat[0, 1] = (float)(0.0f - LightPos[1] * ShadowPlane.a);
			shadowMat[1, 1] = (float)(dot - LightPos[1] * ShadowPlane.B);
			shadowMat[2, 1] = (float)(0.0f - LightPos[1] * ShadowPlane.c);
			shadowMat[3, 1] = (float)(0.0f - LightPos[1] * ShadowPlane.D);

			shadowMat[0, 2] = (float)(0.0f - LightPos[2] * ShadowPlane.a);
			shadowMat[1, 2] = (float)(0.0f - LightPos[2] * ShadowPlane.B);
			shadowMat[2, 2] = (float)(dot - LightPos[2] * ShadowPlane.c);
			shadowMat[3, 2] = (float)(0.0f - LightPos[2] * ShadowPlane.D);

			shadowMat[0, 3] = (float)(0.0f - LightPos[3] * ShadowPlane.a);
			shadowMat[1, 3] = (float)(0.0f - LightPos[3] * ShadowPlane.B);
			shadowMat[2, 3] = (float)(0.0f - LightPos[3] * ShadowPlane.c);
			shadowMat[3, 3] = (float)(dot - LightPos[3] * ShadowPlane.D);

		}

		/// <summary>
		/// Reflection across the plane ax + By + cz + D = 0: I - 2nnᵀ in the upper 3×3 and -2Dn as
		/// the translation, stored column by column for glMultMatrixf. It assumes (a, B, c) has
		/// unit length. For example, the plane y = 0, given as (0, 1, 0, 0), yields a matrix that
		/// negates y only.
		/// </summary>
		private void ReflectionMatrix(ref float[,] M, Plane3D Plane)
		{
			float pa = (float)(Plane.a * Plane.a);
			float pb = (float)(Plane.a * Plane.B);
			float pc = (float)(Plane.a * Plane.c);
			float pd = (float)(Plane.a * Plane.D);
			float pe = (float)(Plane.B * Plane.B);
			float pf = (float)(Plane.B * Plane.c);
			float pg = (float)(Plane.B * Plane.D);
			float ph = (float)(Plane.c * Plane.c);
			float pi = (float)(Plane.c * Plane.D);

			M[0, 0] = 1.0f - 2.0f * pa;
			M[1, 0] = -2.0f * pb;
			M[2, 0] = -2.0f * pc;
			M[3, 0] = -2.0f * pd;

			M[0, 1] = -2.0f * pb;
			M[1, 1] = 1.0f - 2.0f * pe;
			M[2, 1] = -2.0f * pf;
			M[3, 1] = -2.0f * pg;

			M[0, 2] = -2.0f * pc;
			M[1, 2] = -2.0f * pf;
			M[2, 2] = 1.0f - 2.0f * ph;
			M[3, 2] = -2.0f * pi;

			M[0, 3] = 0.0f;
			M[1, 3] = 0.0f;
			M[2, 3] = 0.0f;
			M[3, 3] = 1.0f;
		}

		/// <summary>
		/// Last colour and alpha sent by ToggleColor, used to skip redundant glColor calls.
		/// </summary>
		private int bm;
		private float bn;
		/// <summary>
		/// Sets the current colour only when it differs from the cached one. Inside a display list
		/// a skipped call is simply not recorded. Callers that start a list therefore pass fForce,
		/// so the colour is recorded even when the cache already matches. Alpha 1 uses glColor3f;
		/// any other alpha uses glColor4f.
		/// </summary>
		private void ToggleColor(int Color, float Alpha = 1.0f, bool fForce = false)
		{
			if (!(Color == bm) | !(Alpha == bn) | fForce) {
				bm = Color;
				bn = Alpha;
				float R = modFunctions.GetRed(Color) / 255.0f;
				float G = modFunctions.GetGreen(Color) / 255.0f;
				float B = modFunctions.GetBlue(Color) / 255.0f;
				if (Alpha == 1.0f) {
					Gl.glColor3f(R, G, B);
				} else {
					Gl.glColor4f(R, G, B, Alpha);
				}
			}
		}

		/// <summary>
		/// Moves the active camera without redrawing; call Update or Refresh afterwards.
		/// </summary>
		public void SetViewPosition(float x, float y, float z) {
			this.activeCameraViewInfo.CameraPos[0] = x;
			this.activeCameraViewInfo.CameraPos[1] = y;
			this.activeCameraViewInfo.CameraPos[2] = z;
		}

		/// <summary>
		/// The camera object computes the walk movement, and the view redraws at once.
		/// </summary>
		public void WalkForward(float D) {
            this.activeCameraViewInfo.walkForward(D);
			Update();
		}

		/// <summary>
		/// Adds D to the camera's X translation. For the centre-based camera this translation is
		/// applied before the rotations, so it pans in screen space.
		/// </summary>
		public void PanRight(float D) {
			this.activeCameraViewInfo.CameraPos[0] = (this.activeCameraViewInfo.CameraPos[0] + D);
			Update();
		}

		public void PanUp(float D) {
			this.activeCameraViewInfo.CameraPos[1] = (this.activeCameraViewInfo.CameraPos[1]  + D);
			Update();
		}

		/// <summary>
		/// Overlays the watermark texture in normalized screen coordinates, using an orthographic 0
		/// to 1 projection. The quad spans the full width from 0.4 to 0.6 in height and is added
		/// over the image at alpha 0.8 (GL_SRC_ALPHA, GL_ONE). Both matrices are pushed and popped,
		/// so the caller's projection and modelview are untouched.
		/// </summary>
		public void renderWatermark()
		{
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glOrtho(0.0d, 1.0d, 0.0d, 1.0d, 0.0d, 1.0d);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glDisable(Gl.GL_DEPTH);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE);
			Gl.glColor4f(1.0f, 1.0f, 1.0f, 0.8f);
			Gl.glEnable(Gl.GL_TEXTURE_2D);
			TM.BindTexture("\\bed", CTextureManager.TextureType.ttNORMAL);
			Gl.glBegin(Gl.GL_QUADS);
			Gl.glTexCoord2f(0.0f, 0.0f);
			Gl.glVertex3f(0.0f, 0.4f, 0.0f);
			Gl.glTexCoord2f(1.0f, 0.0f);
			Gl.glVertex3f(1.0f, 0.4f, 0.0f);
			Gl.glTexCoord2f(1.0f, 1.0f);
			Gl.glVertex3f(1.0f, 0.6f, 0.0f);
			Gl.glTexCoord2f(0.0f, 1.0f);
			Gl.glVertex3f(0.0f, 0.6f, 0.0f);
			Gl.glEnd();
			Gl.glDisable(Gl.GL_TEXTURE_2D);
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glEnable(Gl.GL_DEPTH);
			Gl.glPopMatrix();
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
		}

		/// <summary>
		/// Logs every status message and shows it in the label when one is given; a null label only
		/// logs.
		/// </summary>
		private void UpdateStatus(Label statusLabel, string message)
		{
			modMain.LogMessage(message);
			if (statusLabel != null) {
				UpdateLabel(ref statusLabel, message);
			}
		}
		public delegate void UpdateLabelDelegate(ref Label statusLabel, string message);
		/// <summary>
		/// When called from another thread, marshals to the label's UI thread through Invoke. On
		/// the UI thread it repaints at once and pumps messages with DoEvents, so the text appears
		/// during long builds.
		/// </summary>
		private void UpdateLabel(ref Label statusLabel, string message)
		{
			if (statusLabel.InvokeRequired) {
                object[] args = new object[] { statusLabel, message };
                statusLabel.Invoke(new UpdateLabelDelegate(UpdateLabel), args);
            } else {
				statusLabel.Text = message;
				statusLabel.Refresh();
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Binds OpenGL to the picture box and draws the first frame. The context must be current
		/// before SetupState and BuildScene issue GL calls. The light position and lighting values
		/// must be set before SetupState uploads them. Both cameras start from viewInfo; the free
		/// camera then has its position zeroed, and the centre-based camera becomes active.
		/// </summary>
		internal void Init(PictureBox pb, Point3D CP, float wb, CViewInfo viewInfo, [Optional, DefaultParameterValue(null)] ref Label statusLabel)
		{
			UpdateStatus(statusLabel, "Initialising OpenGL...");
			mHWND = pb.Handle;
			mHDC = User.GetDC(mHWND);

			mWidth = Conversions.ToInteger(pb.ClientRectangle.Width);
			mHeight = Conversions.ToInteger(pb.ClientRectangle.Height);
			// Aspect ratio is width over height; for example, 800 × 500 gives 1.6.
			mAspect = mWidth / (double)mHeight;
			mHRC = SetupRC(mHDC);
			Wgl.wglMakeCurrent(mHDC, mHRC);
			viewInfo.ModelPos[0] = CP.X;
			viewInfo.ModelPos[1] = CP.Y;
			viewInfo.ModelPos[2] = CP.Z;

			mLightPos[0] = modMain.Room.LightPos.X;
			mLightPos[1] = modMain.Room.LightPos.Y;
			mLightPos[2] = modMain.Room.LightPos.Z;
			mLightPos[3] = 1.0f;

			// The camera starts wb units back along Z from the model point.
			viewInfo.CameraPos[2] = -wb;

			mFOV = 45d;
			mNear = 1000d;
			mFar = 50000d;
			InitialiseLightingValues();
			SetupState();
			// Seed from the current second plus one, so a value from 1 to 60.
			mSeed = DateAndTime.Now.Second + 1;

			TM_Screen = new CTextureManager();
			TM = TM_Screen;
            centerBasedCamera.setView(viewInfo);
            centerBasedCamera.cameraType = CameraType.CT_CENTER_BASED;
            centerBasedCamera.setResetValues();

            freeCamera.setView(viewInfo);
            freeCamera.CameraPos[0] = 0f;
            freeCamera.CameraPos[1] = 0f;
            freeCamera.CameraPos[2] = 0f;
            freeCamera.cameraType = CameraType.CT_FREE;
            freeCamera.setResetValues();

            activeCameraViewInfo = centerBasedCamera;

            UpdateStatus(statusLabel, "Building Scene...");
			BuildScene(false, statusLabel);
			Application.DoEvents();
			Update();
		}
                
        /// <summary>
        /// Sets both camera angles without redrawing.
        /// </summary>
        public void setViewRotation(float horizontal, float vertical) {
            this.activeCameraViewInfo.AngleH=horizontal;
            this.activeCameraViewInfo.AngleV=vertical;
        }

		/// <summary>
		/// C# % keeps the sign, so the angle stays within (-360, 360): 350 + 20 gives 10, and -350
		/// - 20 gives -10.
		/// </summary>
		public void RotateH(float rotAngle) {
            this.activeCameraViewInfo.AngleH = (this.activeCameraViewInfo.AngleH  + rotAngle)%360f;
			Update();
		}

        public void RotateV(float rotAngle) {
            this.activeCameraViewInfo.AngleV = (this.activeCameraViewInfo.AngleV  + rotAngle)%360f;
			Update();
		}

        /// <summary>
        /// Renders a 2048-wide image with the nine-pass accumulation and saves it as a bitmap at a
        /// fixed path. The height follows the view aspect, for example 1280 for aspect 1.6.
        /// </summary>
        public void SaveBitmap() {
            Label statusLabel = null;
            bool cubemap = false;
            CDib dib = this.CreateEnhancedDib(2048, Convert.ToInt32(Math.Round(2048 / this.mAspect)), true, ref statusLabel, ref cubemap);
            dib.SaveBitmap("C:\\test.bmp");
            dib.CleanUp();
        }

		/// <summary>
		/// Uploads the light colours and sets the fixed-function state that every render relies on.
		/// This includes colour material tracking glColor for ambient and diffuse, depth testing
		/// with GL_LEQUAL so later passes can redraw the same surface, and back-face culling with
		/// counter-clockwise fronts. Textures repeat and are modulated by colour, and the alpha
		/// test passes above 0.5. It runs in Init and again for each bitmap context, since GL state
		/// belongs to the current context.
		/// </summary>
		private void SetupState()
		{
			Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ref glfLightAmbient[0]);
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_DIFFUSE, ref glfLightDiffuse[0]);
			Gl.glEnable(Gl.GL_LIGHTING);
			Gl.glEnable(Gl.GL_LIGHT0);
			Gl.glEnable(Gl.GL_COLOR_MATERIAL);
			Gl.glColorMaterial(Gl.GL_FRONT, Gl.GL_AMBIENT_AND_DIFFUSE);
			Gl.glEnable(Gl.GL_DEPTH_TEST);
			Gl.glFrontFace(Gl.GL_CCW);
			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glPolygonMode(Gl.GL_FRONT, Gl.GL_FILL);
			Gl.glShadeModel(Gl.GL_SMOOTH);
			Gl.glHint(Tao.OpenGl.Gl.GL_PERSPECTIVE_CORRECTION_HINT, Tao.OpenGl.Gl.GL_NICEST);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);
			Gl.glTexEnvi(Gl.GL_TEXTURE_ENV, Gl.GL_TEXTURE_ENV_MODE, Gl.GL_MODULATE);
			Gl.glAlphaFunc(Gl.GL_GREATER, 0.5f);
			Gl.glDepthFunc(Gl.GL_LEQUAL);
			PullImplementationInfo();
		}

		/// <summary>
		/// Sets the projection and camera for each frame. LIGHT1's position is set while the
		/// modelview is still identity, so it stays at the eye. LIGHT0 is placed after the camera
		/// transform, so the main light keeps its world position.
		/// </summary>
		private void SetupView()
		{
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			Glu.gluPerspective(mFOV, mAspect, mNear, mFar);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);

			Gl.glLoadIdentity();
            float[] pos = new[] {0f,0f,0f,1f};
            Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_POSITION, ref pos[0]);
            setCameraPosition();
            UpdateLightPos();
		}

		/// <summary>
		/// Prints the view fitted to the page, keeping the view aspect. A page relatively wider
		/// than the view uses its full height; otherwise it uses its full width. For example, an
		/// 800 × 1100 page with aspect 1.6 gives 800 × 500, centred 300 down. When either hard
		/// margin is under 12, the image shrinks by 2 percent.
		/// </summary>
		public void PrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics gr = e.Graphics;
			RectangleF pb;
			if (((PrintDocument)sender).PrintController.IsPreview) {
				pb = (RectangleF)e.PageBounds;
			} else {
				pb = e.Graphics.VisibleClipBounds;
			}
			float ppAspect = pb.Width / pb.Height;
			float pHeight, pWidth;
			if (ppAspect > mAspect) {
				pHeight = pb.Height;
				pWidth = Conversions.ToSingle(pb.Width * mAspect / ppAspect);
			} else {
				pWidth = pb.Width;
				pHeight = Conversions.ToSingle(pb.Height * ppAspect / mAspect);
			}
			if (e.PageSettings.HardMarginX < 12 | e.PageSettings.HardMarginY < 12) {
				pWidth = (float)(pWidth * 0.98f);
				pHeight = (float)(pHeight * 0.98f);
			}
			float l = pb.Left + (pb.Width - pWidth) / 2.0f;
			float t = pb.Top + (pb.Height - pHeight) / 2.0f;
			//Handle high dpi graphics
			pHeight = Conversions.ToSingle(pHeight * gr.DpiY / 100);
			t = Conversions.ToSingle(t * gr.DpiY / 100);
			pWidth = Conversions.ToSingle(pWidth * gr.DpiX / 100);
			l = Conversions.ToSingle(l * gr.DpiX / 100);

            // cap print resolution to HD for the moment as high def printed images are silly big.
            int graphicsWidth;

            if (modMain.Def.HighResPrinting) {
                graphicsWidth = 2048;
            } else {
                graphicsWidth = 1024;
            }

            // Render height follows the view aspect, for example 1024 / 1.6 = 640.
            int graphicsHeight = Convert.ToInt32(Math.Round(graphicsWidth / this.mAspect));

            Label statusLabel = null;
            bool cubemap = false;
            CDib dib = this.CreateEnhancedDib(graphicsWidth, graphicsHeight, true, ref statusLabel, ref cubemap);
            // GetHdc locks the Graphics object until ReleaseHdc, so nothing else may draw on gr in
            // between.
            dib.PrintDIB(gr.GetHdc(), Convert.ToInt32(Math.Round((double) l)), Convert.ToInt32(Math.Round((double) t)), Convert.ToInt32(Math.Round((double) pWidth)), Convert.ToInt32(Math.Round((double) pHeight)));

			gr.ReleaseHdc();
			dib.CleanUp();
		}

		/// <summary>
		/// With modMain.Def.UseHW set, lets Windows choose the closest match for a double-buffered
		/// RGBA format with 16-bit depth and 8-bit stencil. Without it, or when no match is
		/// returned, it walks every pixel format the DC reports and takes the first one CheckPFD
		/// accepts. A result of 0 means none qualified.
		/// </summary>
		private int GetFormat(IntPtr hdc)
		{
			int format = default;
			Gdi.PIXELFORMATDESCRIPTOR pfd = default;
			pfd.nSize = Conversions.ToShort(Strings.Len(pfd));
			pfd.nVersion = 1;
			pfd.dwFlags = Gdi.PFD_DRAW_TO_WINDOW | Gdi.PFD_SUPPORT_OPENGL | Gdi.PFD_DOUBLEBUFFER;
			pfd.iPixelType = Gdi.PFD_TYPE_RGBA;
			pfd.cColorBits = Conversions.ToByte(modMain.ColorDepth());
			pfd.cDepthBits = 16;
			pfd.cStencilBits = 8;
			pfd.cAccumBits = 0;
			pfd.iLayerType = Gdi.PFD_MAIN_PLANE;

			int dbg = Gl.glGetError();

			if (modMain.Def.UseHW) {
				format = Gdi.ChoosePixelFormat(hdc, ref pfd);
				if (format > 0)
					return format;
			}
			// Describing format 1 returns the highest format index, which becomes the loop bound.
			int Ret = Wgl.wglDescribePixelFormat(hdc, Conversions.ToInteger(1), Strings.Len(pfd), ref pfd);
			int endVal = Ret;
			for (int i = 1; i <= endVal; i++) {
				Ret = Wgl.wglDescribePixelFormat(hdc, Conversions.ToInteger(i), Strings.Len(pfd), ref pfd);
				if (CheckPFD(pfd)) {
					format = i;
					break;
				}
			}
			return format;
		}

		/// <summary>
		/// Accepts only an unaccelerated generic format that draws to a window, supports OpenGL and
		/// double buffering, and is RGBA on the main plane. It must also have exactly 16 depth bits
		/// and 8 stencil bits.
		/// </summary>
		private bool CheckPFD(Gdi.PIXELFORMATDESCRIPTOR pfd)
		{
			int flags = Gdi.PFD_DRAW_TO_WINDOW | Gdi.PFD_SUPPORT_OPENGL | Gdi.PFD_DOUBLEBUFFER | Gdi.PFD_GENERIC_FORMAT;
			bool ret = false;
			if ((pfd.dwFlags & flags) == flags & (pfd.dwFlags & Gdi.PFD_GENERIC_ACCELERATED) <= 0 & pfd.iPixelType == Gdi.PFD_TYPE_RGBA & pfd.iLayerType == Gdi.PFD_MAIN_PLANE & pfd.cDepthBits == 16 & pfd.cStencilBits == 8) {
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Pixel format for rendering into a DIB: draw-to-bitmap with GDI support, 24-bit colour,
		/// 16-bit depth and 8-bit stencil. It also has a 64-bit accumulation buffer, which the
		/// glAccum averaging in CreateEnhancedDib draws on.
		/// </summary>
		private int GetFormatBMP(IntPtr hdc)
		{
			Gdi.PIXELFORMATDESCRIPTOR pfd = default;
			pfd.nSize = Conversions.ToShort(Strings.Len(pfd));
			pfd.nVersion = 1;
			pfd.dwFlags = Gdi.PFD_DRAW_TO_BITMAP | Gdi.PFD_SUPPORT_GDI | Gdi.PFD_SUPPORT_OPENGL;
			pfd.iPixelType = Gdi.PFD_TYPE_RGBA;
			pfd.cColorBits = 24;
			pfd.cDepthBits = 16;
			pfd.cStencilBits = 8;
			pfd.cAccumBits = 64;
			pfd.iLayerType = Gdi.PFD_MAIN_PLANE;
			int format = Gdi.ChoosePixelFormat(hdc, ref pfd);
			return format;
		}

		/// <summary>
		/// Picks a pixel format for a window or bitmap DC, sets it when one was found, and creates
		/// a rendering context. Failures are only logged, the context is created either way, and
		/// the caller makes it current.
		/// </summary>
		private IntPtr SetupRC(IntPtr hdc, bool fBitmap = false)
		{
			Gdi.PIXELFORMATDESCRIPTOR pfd = default;

			int format;
			if ((fBitmap == true)) {
				format = GetFormatBMP(hdc);
			} else {
				format = GetFormat(hdc);

			}
			modMain.LogMessage("PixelFormat = " + format);
			if (format != 0) {
				bool SetOk = Gdi.SetPixelFormat(hdc, format, ref pfd);
				if (SetOk == false) {
					try {
						modMain.LogMessage("SetPixelFormat Error: " + Information.Err().LastDllError);
					} catch (Exception) {
					}

				} else {
					modMain.LogMessage("SetPixelFormat Success");
				}
			}
			IntPtr rc = Wgl.wglCreateContext(hdc);
			return rc;
		}

        /// <summary>
        /// Compiled into HandlesList: one specular and colour setup, then a transformed model call
        /// per handle. The colour is forced so it is recorded into the list.
        /// </summary>
        private void BuildHandleList() {
            EnableSpecular(0.35f, 40f);
            this.ToggleColor(modMain.cMan.get_Colour(colType.colUHANDLE), 1f, true);
            IEnumerator enumerator = null;
            try {
                enumerator = modMain.Scene.HandlesCol.GetEnumerator();
                while (enumerator.MoveNext()) {
                    CPoint rec = (CPoint)enumerator.Current;
                    if (fasciasOff && rec.flagPresent(CPolygon.PolygonFlag.PF_FASCIA)) continue;
                    this.AddHandle(rec);
                }
            } finally {
                if (enumerator is IDisposable) {
                    (enumerator as IDisposable).Dispose();
                }
            }
            this.DisableSpecular();
        }

        /// <summary>
        /// Places one handle: translate to its position, rotate by -Ay about Y and by -Az about Z,
        /// then call the model list chosen by its default, drawer and small flags. It serves both
        /// HandlesList and the shadow projection in BuildHandleShadows.
        /// </summary>
        private void AddHandle(CPoint handle) {
            Vec3 HandleDir = new Vec3(0.0f, handle.Ay, handle.Az);
            Vec3 ViewDir = new Vec3(0.0f, this.activeCameraViewInfo.AngleV, this.activeCameraViewInfo.AngleH);
			float Dot = HandleDir.dot(ref ViewDir);
			Gl.glPushMatrix();
			CPoint P = handle;
			Gl.glTranslatef(P.X, P.Y, P.Z);
			if (P.Ay != 0.0f) {
				Gl.glRotatef(-P.Ay, 0.0f, 1.0f, 0.0f);
			}
			if (P.Az != 0.0f) {
				Gl.glRotatef(-P.Az, 0.0f, 0.0f, 1.0f);
			}
			if (P.UseDefault) {
				if (P.Small) {
					Gl.glCallList((int)DisplayLists.Default2HandleList);
				} else {
					Gl.glCallList((int)DisplayLists.DefaultHandleList);
				}
			} else if (P.Drawer) {
				Gl.glCallList(DrawerHandleList);
			} else if (P.Small) {
				Gl.glCallList((int)DisplayLists.SmallHandleList);
			} else {
				Gl.glCallList((int)DisplayLists.DoorHandleList);
			}
			Gl.glPopMatrix();
		}

		/// <summary>
		/// Loads flush.3dm from the asset store once per handle, in oven colour, instead of calling
		/// a compiled list.
		/// </summary>
		private void AddWCHandles()
		{
			if (modMain.Scene.WCHandles.Count == 0)
				return;
			ToggleColor(modMain.cMan.get_Colour(colType.colOVEN), 1);
			foreach (CPoint P in modMain.Scene.WCHandles) {
				Gl.glPushMatrix();
				Gl.glTranslatef(P.X, P.Y, P.Z);
				if (P.Ay != 0.0f) {
					Gl.glRotatef(-P.Ay, 0.0f, 1.0f, 0.0f);
				}
				Load3DFile("\\Models\\flush.3dm");
				Gl.glPopMatrix();
			}
		}
		/// <summary>
		/// Compiled into LegsList with a forced steel colour and a specular highlight.
		/// </summary>
		private void BuildLegList()
		{
			EnableSpecular(0.35f, 40.0f);
			ToggleColor(modMain.cMan.get_Colour(colType.colSTEEL), 1f, true);
			RenderLegs(modMain.Scene.Legs);
			DisableSpecular();
		}

		/// <summary>
		/// Draws LegList at each leg point. When the room's PLHeight differs from 150, every leg is
		/// scaled vertically by PLHeight / 150; for example, 100 gives 0.667. GL_NORMALIZE is on
		/// during the scale so lighting normals stay unit length.
		/// </summary>
		private void RenderLegs(Collection legs)
		{
			if (legs.Count == 0)
				return;
			if (modMain.Room.PLHeight != 150) {
				Gl.glPushMatrix();

				Gl.glScalef(1.0f, modMain.Room.PLHeight / 150.0f, 1.0f);
				Gl.glEnable(Gl.GL_NORMALIZE);
			}
			foreach (CPoint P in legs) {
				Gl.glPushMatrix();
				Gl.glTranslatef(P.X, P.Y, P.Z);
				Gl.glCallList((int)DisplayLists.LegList);
				Gl.glPopMatrix();
			}
			if (modMain.Room.PLHeight != 150) {
				Gl.glDisable(Gl.GL_NORMALIZE);
				Gl.glPopMatrix();
			}
		}

		/// <summary>
		/// Projects handle shadows onto every shadow plane. Polygons on the same plane are grouped
		/// with SamePlane and marked in the stencil together, so handles are projected once per
		/// plane. Stencil ops set to zero on every outcome let each pixel darken only once, even
		/// where projected handles overlap. Handles flagged PF_FASCIA cast no shadow, whatever
		/// fasciasOff is.
		/// </summary>
		private void BuildHandleShadows()
		{
			float[,] ShadowMat = new float[4, 4];
			Collection ShadowPlanes = new Collection();
			// Shadow darkness grows with the diffuse light. With diffuse 0.56 the factor is 1.792,
			// so the shadow alpha is 0.175 × 1.792 ≈ 0.31.
			float lumModifier = glfLightDiffuse[0]*3.2f;
            Gl.glPolygonOffset(-1, -1);
			Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
			Gl.glEnable(Gl.GL_STENCIL_TEST);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			Gl.glDisable(Gl.GL_LIGHTING);
			Gl.glDepthMask(false);
			ToggleColor(vbBLACK, 0.175f*lumModifier);
			foreach (CPolygon pgon in modMain.Scene.ShadowPlanes) {
				ShadowPlanes.Add( pgon, pgon.ID);
			}
			while (ShadowPlanes.Count > 0) {
				CPolygon Face = (CPolygon)ShadowPlanes[1];
				Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
				Gl.glColorMask(false, false, false, false);
				Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
				foreach (CPolygon pgon in ShadowPlanes) {
					if (SamePlane(pgon, Face)) {
						pgon.DrawFace();
						ShadowPlanes.Remove(pgon.ID);
					}
				}
				// Depth testing is off while projecting, so the flattened geometry is limited by
				// the stencil mark alone.
				Gl.glDisable(Gl.GL_DEPTH_TEST);
				Gl.glColorMask(true, true, true, true);


				Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_ZERO, Gl.GL_ZERO, Gl.GL_ZERO);
				Gl.glPushMatrix();

				// DRAW AN OBJECT ONTO THE SHADOW PLANE
				ShadowMatrix(ref ShadowMat, Face.Plane, mLightPos);
				Gl.glMultMatrixf(ref ShadowMat[0, 0]);

				foreach (CPoint handle in modMain.Scene.ClipHandles(Face.Plane)) {
					if (handle.flagPresent(CPolygon.PolygonFlag.PF_FASCIA)) continue;
					AddHandle(handle);
				}
				Gl.glPopMatrix();
				Gl.glEnable(Gl.GL_DEPTH_TEST);
			}

			Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
			Gl.glEnable(Gl.GL_LIGHTING);
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glDepthMask(true);
			Gl.glDisable(Gl.GL_STENCIL_TEST);
		}

		/// <summary>
		/// Handles each face with flag 2, skipping 0x4000 faces while fascias are hidden. It marks
		/// the face in the stencil, then, with depth testing off, projects every other face without
		/// flag 1, the clipped models and the clipped legs onto its plane from LP in translucent
		/// black. It then adds the face's highlight with DrawShinyFace. The stencil is cleared for
		/// each face, and the zeroing stencil ops stop overlapping shadows from darkening a pixel
		/// twice.
		/// </summary>
		private void BuildShadows(Point3D LP, Label statusLabel = null)
		{
			float[,] ShadowMat = new float[4, 4];
			float[] l = new[] {
				LP.X, LP.Y, LP.Z, 1
			};
			float lumModifier = glfLightDiffuse[0]*3.2f;

			// Uses a larger polygon offset factor when the renderer flag is set.
			if (mfRADEON) {
				Gl.glPolygonOffset(-2.0f, -1);
			} else {
				Gl.glPolygonOffset(-1, -1);
			}
			Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
			Gl.glEnable(Gl.GL_STENCIL_TEST);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			Gl.glDisable(Gl.GL_LIGHTING);
			Gl.glDepthMask(false);

			ToggleColor(vbBLACK, 0.175f*lumModifier, true);
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if ((pgon.Flags & 0x4000) > 0 && fasciasOff) {}
				else if ((pgon.Flags & 2) > 0) {
					Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
					Gl.glColorMask(false, false, false, false);
					Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
					Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
					pgon.DrawFace();
					Gl.glDisable(Gl.GL_DEPTH_TEST);
					Gl.glColorMask(true, true, true, true);

					Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
					Gl.glStencilOp(Gl.GL_ZERO, Gl.GL_ZERO, Gl.GL_ZERO);
					Gl.glPushMatrix();

					// DRAW AN OBJECT ONTO THE SHADOW PLANE
					ShadowMatrix(ref ShadowMat, pgon.Plane, l);
					Gl.glMultMatrixf(ref ShadowMat[0, 0]);

					foreach (CPolygon face in modMain.Scene.ClipFaces(pgon.Plane)) {
						bool fastCheck = (face.Flags & 1) == 0;
						// fastCheck excludes faces with flag 1, and the reference comparison keeps
						// the receiving face from shadowing itself.
						if (fastCheck & ((CPolygon)pgon != face)) {
							face.DrawFace();
						}
					}
					RenderModelShadows(pgon.Plane, statusLabel);
					RenderLegs(modMain.Scene.ClipLegs(pgon.Plane));
					Gl.glPopMatrix();
					DrawShinyFace(pgon);

					Gl.glEnable(Gl.GL_DEPTH_TEST);
				}
			}

			Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
			Gl.glEnable(Gl.GL_LIGHTING);
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glDepthMask(true);
			Gl.glDisable(Gl.GL_STENCIL_TEST);
		}

		/// <summary>
		/// Compiles nine shadow lists, ShadowList plus 0 to 8 (names 3 to 11), one per light
		/// position from GetLightArray. Pass i of CreateEnhancedDib calls list ShadowList plus i.
		/// </summary>
		private void BuildSoftShadows(Label statusLabel = null)
		{
			Point3D[] LP = new Point3D[9];
			GetLightArray(ref LP);
			for (short i = 0; i <= 8; i++) {
				Gl.glNewList(checked((int)DisplayLists.ShadowList + i), Gl.GL_COMPILE);
				BuildShadows(LP[i], statusLabel);
				Gl.glEndList();
			}

		}

		/// <summary>
		/// Immediate-mode variant that draws the nine shadow sets straight away and averages them
		/// in the accumulation buffer at 1/9 each.
		/// </summary>
		private void RenderSoftShadows(Label statusLabel = null)
		{
			Point3D[] LP = new Point3D[9];
			GetLightArray(ref LP);

			Gl.glClear(Gl.GL_ACCUM_BUFFER_BIT);
			for (short i = 0; i <= 8; i++) {
				BuildShadows(LP[i], statusLabel);
				Gl.glAccum(Gl.GL_ACCUM, 1.0f / 9.0f);
			}
			Gl.glAccum(Gl.GL_RETURN, 1.0f);
		}

		/// <summary>
		/// Fills LP with the main light in slot 0 and eight more along a line through it. Slots 1
		/// to 4 get offsets -4 to -1 and slots 5 to 8 get 1 to 4, so the line is centred on the
		/// main light. Each step moves 25 in Y, and in X and Z moves by modFunctions.xPtInDir and
		/// yPtInDir for the room's LightAngle at distance 25. For example, slot 1 sits 100 lower in
		/// Y than the main light.
		/// </summary>
		private void GetLightArray(ref Point3D[] LP)
		{
			float root = 25.0f;
			float dY = modFunctions.xPtInDir(0.0, modMain.Room.LightAngle, root);
			float dX = modFunctions.yPtInDir(0.0, modMain.Room.LightAngle, root);
			//Assign the values to the light array
			LP[0].X = mLightPos[0];
			LP[0].Y = mLightPos[1];
			LP[0].Z = mLightPos[2];
			//Calculate other lights
			for (int i = 1; i <= 8; i++) {
				int offset;
				if ((i <= 4)) {
					offset = i - 5;
				} else {
					offset = i - 4;
				}
				LP[i].X = mLightPos[0] + offset * dY;
				LP[i].Y = mLightPos[1] + offset * root;
				LP[i].Z = mLightPos[2] + offset * dX;

			}

		}

		/// <summary>
		/// Draws room faces first, then tiles, windows and doors, lights and splashbacks, then
		/// contents. At detail 5 reflective faces are left out, because the reflection lists draw
		/// them. Each wall's colour is drawn with a positive offset and no depth writes, then its
		/// true depth is laid down in a colour-masked pass. The coplanar layers drawn next use a
		/// negative offset with GL_LEQUAL, so they win over the wall.
		/// </summary>
		private void RenderRoom()
		{
			Collection Walls = new Collection();
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if (pgon.FaceType == CPolygon.FaceTypeEnum.ftROOM && (!pgon.Reflects | mDetail < 5)) {
					Walls.Add( pgon, pgon.ID);
				}
			}
			// GL_LESS is used for the walls; GL_LEQUAL is restored before the coplanar layers.
			Gl.glDepthFunc(Gl.GL_LESS);
			Gl.glPolygonOffset(1, 1);
			foreach (CPolygon pgon in Walls) {
				Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glDepthMask(false);
				if (mDetail < 3 | Operators.CompareString(pgon.Texture, "", true) == 0) {
					ToggleColor(pgon.Color);
					pgon.DrawFace();
				} else {
					Gl.glEnable(Gl.GL_TEXTURE_2D);
					TM.BindTexture(pgon.Texture, CTextureManager.TextureType.ttNORMAL, -1, pgon.BrickTile);
					ToggleColor(pgon.Color);
					pgon.DrawTexture();
					Gl.glDisable(Gl.GL_TEXTURE_2D);
				}
				Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glDepthMask(true);
				Gl.glColorMask(false, false, false, false);
				pgon.DrawFace();
				Gl.glColorMask(true, true, true, true);
			}
			Gl.glDepthFunc(Gl.GL_LEQUAL);
			Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
			Gl.glDepthMask(false);

            Gl.glPolygonOffset(-1, -1);
            
            this.RenderTiles();
            this.RenderWinDoors();
            this.RenderLights();
            this.RenderSplashbacks();
            
            Gl.glDepthMask(true);
            Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
            this.RenderContents();
        }
				
		private void RenderTiles() {
            Collection Tiles = new Collection();
            foreach (CPolygon pgon in modMain.Scene.Faces) {
                if (pgon.FaceType == CPolygon.FaceTypeEnum.ftTILES && (!pgon.Reflects | mDetail < 5)) {
                    Tiles.Add(pgon, pgon.ID);
                }
            }
            DrawFaces(Tiles, 1.0f, false);
        }

        private void RenderSplashbacks() {
            Collection Boards = new Collection();
            foreach (CPolygon pgon in modMain.Scene.Faces) {
                if (pgon.FaceType == CPolygon.FaceTypeEnum.ftSPLASHBACK) {
                    Boards.Add(pgon, pgon.ID);
                }
            }
            DrawFaces(Boards, 1.0f, false);
        }

        private void RenderWinDoors() {
            Collection WinDoors = new Collection();
            foreach (CPolygon pgon in modMain.Scene.Faces) {
                if (pgon.FaceType == CPolygon.FaceTypeEnum.ftWINDOOR && (!pgon.Reflects | mDetail < 5)) {
                    WinDoors.Add(pgon, pgon.ID);
                }
            }
            DrawFaces(WinDoors, 1.0f, false);
        }

        private void RenderLights() {
            Collection Lights = new Collection();
            foreach (CPolygon pgon in modMain.Scene.Faces) {
                if (pgon.FaceType == CPolygon.FaceTypeEnum.ftLIGHT) {
                    Lights.Add(pgon, pgon.ID);
                }
            }
            DrawFaces(Lights, 1.0f, false);
        }

        private void RenderContents() {
            Collection Contents = new Collection();
            foreach (CPolygon pgon in modMain.Scene.Faces) {
                if (pgon.FaceType == CPolygon.FaceTypeEnum.ftCONTENTS && (!pgon.Reflects | mDetail < 5)) {
                    Contents.Add(pgon, pgon.ID);
                }
            }
            DrawFaces(Contents, 1.0f, false);
        }

		/// <summary>
		/// Planar reflections for faces with Reflects set, one plane at a time. Each pass marks the
		/// visible parts of the plane's faces in the stencil and pushes their depth to the far
		/// plane. It then draws the models, legs, other reflective faces and room mirrored through
		/// the plane and clipped to its far side. Finally it blends the faces back on top at alpha
		/// 0.85. Compiled into ReflectionList, it relies on the room being drawn first at run time.
		/// </summary>
		private void RenderReflections()
		{
			float[,] RenMatrix = new float[4, 4];
			Collection queue = new Collection();
            ToggleColor(vbWHITE, 1.0f, true);
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if ((pgon.Flags & 0x4000) > 0 && fasciasOff) { }
				else if (pgon.Reflects) {
					queue.Add( pgon, pgon.ID);
				}
			}
			
			Gl.glEnable(Gl.GL_STENCIL_TEST);
			while (queue.Count > 0) {
				Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
				Collection ontoPlane = new Collection();
				CPolygon Face = (CPolygon)queue[1];
				Gl.glColorMask(false, false, false, false);
				// The stencil is marked only where the face passes the depth test, that is, where
				// it is visible in front of the room already drawn.
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
				Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
				foreach (CPolygon pgon in queue) {
					if (SamePlane(pgon, Face)) {
						if (pgon.HasCutOut) {
							pgon.DrawMask();
						} else {
							pgon.DrawFace();
						}
						ontoPlane.Add( pgon, pgon.ID);
						queue.Remove(pgon.ID);
					}
				}
				// Depth range 1 to 1 with GL_ALWAYS writes far-plane depth over the marked area,
				// so mirrored geometry can draw there even though it lies behind the surface.
				Gl.glDepthRange(1.0d, 1.0d);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
				foreach (CPolygon pgon in ontoPlane) {
					pgon.DrawFace();
				}
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glColorMask(true, true, true, true);
				Gl.glDepthRange(0.0d, 1.0d);

				//compute reflection matrix
				ReflectionMatrix(ref RenMatrix, Face.Plane);
				Plane3D NegPlane = Face.Plane;
				NegPlane.a = -Face.Plane.a;
				NegPlane.B = -Face.Plane.B;
				NegPlane.c = -Face.Plane.c;
				// The reversed plane, moved by one unit, is used as the clip plane. It keeps only
				// points where the original plane equation is -1 or less, the side behind the
				// reflective surface, so mirrored geometry that would poke through is cut.
				NegPlane.D = -Face.Plane.D - 1;

				//DRAW AN OBJECT ONTO THE REFLECTIVE SURFACE
				Gl.glPushMatrix();
				// The clip plane is set under the camera transform, before the reflection is
				// multiplied in, so it tests the mirrored geometry against the real surface.
				Gl.glClipPlane(Gl.GL_CLIP_PLANE0, ref NegPlane.a);
				Gl.glMultMatrixf(ref RenMatrix[0, 0]);
				// glLightfv POSITION is transformed by the current modelview, so the light is
				// mirrored along with the scene; the call after the pop restores it.
				UpdateLightPos();
				// A reflection reverses winding, so front faces are culled to keep the visible
				// sides.
				Gl.glCullFace(Gl.GL_FRONT);
				Gl.glEnable(Gl.GL_CLIP_PLANE0);


				Gl.glCallList((int)DisplayLists.ModelList);
				Gl.glCallList((int)DisplayLists.LegsList);

				DrawOtherReflectiveSurfaces(ontoPlane);

				Gl.glCallList((int)DisplayLists.RoomList);

				Gl.glCullFace(Gl.GL_BACK);
				Gl.glDisable(Gl.GL_CLIP_PLANE0);
				Gl.glPopMatrix();
				UpdateLightPos();

				//draw the blended floorface
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				ToggleColor(vbWHITE, 1.0f, true);
				// Alpha 0.85 lets 15 percent of the reflection show through.
				DrawFaces(ontoPlane, 0.85f);
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glDisable(Gl.GL_BLEND);
				ontoPlane = null;
			}

			Gl.glDisable(Gl.GL_STENCIL_TEST);
		}

		/// <summary>
		/// Coplanarity test requiring all four plane coefficients to be within 0.001 of each other.
		/// Planes equal up to sign or scale, such as (0, 1, 0, 5) and (0, -1, 0, -5), are not
		/// treated as the same.
		/// </summary>
		private bool SamePlane(CPolygon pgon1, CPolygon pgon2)
		{
			bool ret = false;
			// sometimes floats of the same value don't rest exactly the same
			if (modFunctions.Equal( pgon1.Plane.a, pgon2.Plane.a, 0.001f)) {
				if (modFunctions.Equal( pgon1.Plane.B, pgon2.Plane.B, 0.001f)) {
					if (modFunctions.Equal( pgon1.Plane.c, pgon2.Plane.c, 0.001f)) {
						if (modFunctions.Equal( pgon1.Plane.D, pgon2.Plane.D, 0.001f)) {
							ret = true;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Draws every reflective face except those on the current mirror plane, as plain copies
		/// with DisableReflection set, so other reflective surfaces appear inside the reflection.
		/// </summary>
		private void DrawOtherReflectiveSurfaces(Collection omit)
		{
			Collection Reflective = new Collection();
			foreach (CPolygon face in modMain.Scene.Faces) {
				if (face.Reflects) {
					bool inOmit = false;
					foreach (CPolygon rem in omit) {
						if ((CPolygon)face == (CPolygon)rem) {
							inOmit = true;
						}
					}
					if (!inOmit) {
						Reflective.Add( face, face.ID);
					}
				}
			}
			DrawFaces(Reflective, 1.0f, true);
		}

		/// <summary>
		/// Adds specular highlights to content faces with Shine above 0 that do not receive
		/// shadows; faces with flag 2 get theirs in DrawShinyFace instead. The stencil mark uses
		/// GL_EQUAL depth, so only pixels where the face is the visible surface qualify. The
		/// highlight itself is added over a black base with depth testing off. The attribute push
		/// and pop restore the lighting, depth and blend state.
		/// </summary>
		private void RenderShine()
		{
			Collection ShinyFaces = new Collection();
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if (pgon.Shine > 0 && (pgon.Flags & 2) == 0 && pgon.FaceType == CPolygon.FaceTypeEnum.ftCONTENTS) {
					ShinyFaces.Add( pgon);
				}
			}

			Gl.glPushAttrib(Gl.GL_LIGHTING_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_COLOR_BUFFER_BIT);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glDepthMask(false);
			Gl.glDepthFunc(Gl.GL_EQUAL);
			Gl.glEnable(Gl.GL_STENCIL_TEST);
			ToggleColor(vbBLACK);
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			EnableSpecular(0.25f, 20.0f);
			foreach (CPolygon pgon in ShinyFaces) {
				Gl.glColorMask(false, false, false, false);
				Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_ZERO, Gl.GL_REPLACE);
				pgon.DrawFace();
				Gl.glColorMask(true, true, true, true);
				Gl.glDisable(Gl.GL_DEPTH_TEST);
				Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
				pgon.DrawTess(3);
				Gl.glEnable(Gl.GL_DEPTH_TEST);
			}
			Gl.glDisable(Gl.GL_STENCIL_TEST);
			Gl.glPopAttrib();
			DisableSpecular();
		}

		/// <summary>
		/// Adds the light of each scene light to faces with flag 0x0400 near it. It uses LIGHT1
		/// with the main light and ambient off, so only the light's own contribution is added
		/// (GL_ONE, GL_ONE). Room faces and flag 0x800 faces are marked with a polygon offset and
		/// GL_LEQUAL, other faces with exact GL_EQUAL depth. The lit pass is then drawn only over
		/// the marked pixels, using DrawTess(6) for room faces and DrawTess(5) otherwise.
		/// </summary>
		private void RenderSpots()
		{
			Collection Faces = new Collection();
			if (modMain.Scene.Lights.Count == 0)
				return;
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if ((pgon.Flags & 0x0400) > 0) {
					Faces.Add( pgon);
				}
			}

			Gl.glPushAttrib(Gl.GL_LIGHTING_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_COLOR_BUFFER_BIT);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			Gl.glDepthMask(false);
			if (mfRADEON) {
				Gl.glPolygonOffset(-2.0f, -1);
			} else {
				Gl.glPolygonOffset(-1, -1);
			}
			Gl.glEnable(Gl.GL_STENCIL_TEST);
			Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ref Black[0]);
			Gl.glDisable(Gl.GL_LIGHT0);
			Gl.glEnable(Gl.GL_LIGHT1);
			ToggleColor(vbWHITE, 1, true);
			foreach (CLightSource lt in modMain.Scene.Lights) {
				SetupSpot(Gl.GL_LIGHT1, lt);
				foreach (CPolygon pgon in Faces) {
					if (pgon.NearSpotLight(lt)) {
						Gl.glDisable(Gl.GL_LIGHTING);
						Gl.glColorMask(false, false, false, false);
						Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
						Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_ZERO, Gl.GL_REPLACE);
						if (pgon.FaceType == CPolygon.FaceTypeEnum.ftROOM | (pgon.Flags & 0x0800) > 0) {
							Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
							Gl.glDepthFunc(Gl.GL_LEQUAL);
							pgon.DrawFace();
							Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
						} else {
							Gl.glDepthFunc(Gl.GL_EQUAL);
							pgon.DrawFace();
						}
						Gl.glColorMask(true, true, true, true);
						Gl.glEnable(Gl.GL_LIGHTING);
						Gl.glDisable(Gl.GL_DEPTH_TEST);
						Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
						Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
						if (pgon.FaceType == CPolygon.FaceTypeEnum.ftROOM) {
							pgon.DrawTess(6);
						} else {
							pgon.DrawTess(5);
						}
						Gl.glEnable(Gl.GL_DEPTH_TEST);
					}
				}
			}
			Gl.glDisable(Gl.GL_STENCIL_TEST);
			Gl.glPopAttrib();
			Gl.glEnable(Gl.GL_LIGHT0);
		}

		/// <summary>
		/// Puts each scene light on its own GL light, starting at GL_LIGHT2 for the first, and
		/// enables it.
		/// </summary>
		private void SetupSpots()
		{
			int I = 0;
			foreach (CLightSource lt in modMain.Scene.Lights) {
				I += 1;
				int light = Gl.GL_LIGHT1 + I;
				SetupSpot(light, lt);
				Gl.glEnable(light);
			}
		}

		/// <summary>
		/// Sets a GL light from a scene light: positional (w = 1) and coloured from its OLE colour.
		/// A fascia light aims along its own direction; any other light aims straight down. Spot
		/// lights get a 30 degree cone and down lights 90 degrees with exponent 3. Anything else
		/// gets a 180 degree cutoff, which OpenGL treats as an unrestricted point light.
		/// </summary>
		private void SetupSpot(int light, CLightSource lt)
		{
			float[] SpotDir = new float[4];
			float[] SpotPos = new float[4];
			float[] Light = new[] {
				0.0f, 0.0f, 0.0f, 1.0f
			};
			SpotPos = new[] {
				(lt.X), lt.Y, lt.Z, 1.0f
            };
			Gl.glLightfv(light, Gl.GL_POSITION, ref SpotPos[0]);
			Color clr = ColorTranslator.FromOle(lt.Colour);
			Light = new[] {
                (float) (clr.R/(double) 0xff), (float) (clr.G/(double) 0xff), (float) (clr.B/(double) 0xff), (float) (clr.A/(double) 0xff)
			};
			if (lt.LightType == CLightSource.LightTypeEnum.ltFASCIA) {
				Gl.glLightfv(light, Gl.GL_DIFFUSE, ref Light[0]);
				Gl.glLightfv(light, Gl.GL_AMBIENT_AND_DIFFUSE, ref Light[0]);
			} else {
				Gl.glLightfv(light, Gl.GL_DIFFUSE, ref Light[0]);
			}
			if (lt.LightType == CLightSource.LightTypeEnum.ltFASCIA) {
				SpotDir = new[] {
					(lt.Direction.X), lt.Direction.Y, lt.Direction.Z, 0.0f
				};
			} else {
				SpotDir = new[] {
					0.0f, -1.0f, 0.0f, 0.0f
				};
			}
			Gl.glLightfv(light, Gl.GL_SPOT_DIRECTION, ref SpotDir[0]);
			// Attenuation is 1 / (constant + quadratic × d²). A spot light at distance 1000 gets 1
			// / (0.5 + 3) ≈ 0.29, and a light of the last kind at distance 100 gets 1 / (0.2 + 1)
			// ≈ 0.83.
			if (lt.IsSpotLight) {
				Gl.glLightf(light, Gl.GL_SPOT_CUTOFF, 30.0f);
				Gl.glLightf(light, Gl.GL_SPOT_EXPONENT, 0.0f);
				Gl.glLightf(light, Gl.GL_CONSTANT_ATTENUATION, 0.5f);
				Gl.glLightf(light, Gl.GL_LINEAR_ATTENUATION, 0.0f);
				Gl.glLightf(light, Gl.GL_QUADRATIC_ATTENUATION, 0.000003f);
			} else if (lt.IsDownLight) {
				Gl.glLightf(light, Gl.GL_SPOT_CUTOFF, 90.0f);
				Gl.glLightf(light, Gl.GL_SPOT_EXPONENT, 3f);
				Gl.glLightf(light, Gl.GL_CONSTANT_ATTENUATION, 0.3f);
				Gl.glLightf(light, Gl.GL_LINEAR_ATTENUATION, 0.0f);
				Gl.glLightf(light, Gl.GL_QUADRATIC_ATTENUATION, 0.000003f);
			} else {
				Gl.glLightf(light, Gl.GL_SPOT_CUTOFF, 180.0f);
				Gl.glLightf(light, Gl.GL_SPOT_EXPONENT, 3f);
				Gl.glLightf(light, Gl.GL_CONSTANT_ATTENUATION, 0.2f);
				Gl.glLightf(light, Gl.GL_LINEAR_ATTENUATION, 0.0f);
				Gl.glLightf(light, Gl.GL_QUADRATIC_ATTENUATION, 0.0001f);
			}
		}

        /// <summary>
        /// Draws one frame on the window: camera, the scene's display lists, then the buffer swap.
        /// </summary>
        public void Update()
        {
            Gl.glViewport(0, 0, mWidth, mHeight);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT);
            SetupView();
            // Always uses the first shadow list; the other eight exist only in the bitmap context
            // of enhanced renders.
            RenderScene(mDetail, (int)DisplayLists.ShadowList);
            if (modMain.IsTrial())
                renderWatermark();
            Gl.glFlush();
            Gdi.SwapBuffers(mHDC);
        }

        /// <summary>
        /// Calls the lists BuildScene compiled for the given detail level. The room goes first, so
        /// the reflection stencil only marks the visible parts of the reflective faces.
        /// </summary>
        private void RenderScene(int detail, int shadowList)
        {
            Gl.glCallList((int)DisplayLists.RoomList);
            if (detail == 5)
                Gl.glCallList((int)DisplayLists.ReflectionList);
            Gl.glCallList((int)DisplayLists.ModelList);
            Gl.glCallList((int)DisplayLists.LegsList);
            if (detail > 1)
                Gl.glCallList((int)DisplayLists.HandlesList);
            if (detail > 3) {
                Gl.glCallList(shadowList);
                Gl.glCallList((int)DisplayLists.HandleShadowList);
                Gl.glCallList((int)DisplayLists.ShineList);
            }
            // Glass goes last because its multiply and add blends work on whatever is already in
            // the framebuffer behind it.
            Gl.glCallList((int)DisplayLists.GlassList);
        }

        /// <summary>
        /// Renders the scene at detail 5 into a new DIB of w by h through its own bitmap context,
        /// then makes the window context current again. With fAccum the nine passes are jittered by
        /// a fraction of a pixel, each with one of the soft shadow lists, and averaged in the
        /// accumulation buffer. A cubemap face uses a square 90 degree frustum.
        /// </summary>
        private CDib CreateEnhancedDib(int w, int h, bool fAccum, ref Label statusLabel, ref bool cubemap)
        {
            // Sub-pixel offsets in pixels, one per pass; pass i also uses shadow list ShadowList
            // plus i.
            float[,] jitter = new float[,] {
                {0.5f, 0.5f}, {0.1666f, 0.9444f}, {0.5f, 0.1666f}, {0.5f, 0.8333f}, {0.1666f, 0.2777f},
                {0.8333f, 0.3888f}, {0.1666f, 0.6111f}, {0.8333f, 0.7222f}, {0.8333f, 0.0555f}
            };
            CDib dib = new CDib();
            IntPtr hdc = dib.CreateDIB(w, h);
            // If the DIB could not be created, returns null with nothing rendered.
            if (hdc == IntPtr.Zero) {
                dib.CleanUp();
                return null;
            }
            // A separate context has its own display lists and GL state, so the state is set up
            // again, a new texture manager is used and the scene is rebuilt. The window's lists
            // are untouched.
            IntPtr hrc = SetupRC(hdc, true);
            Wgl.wglMakeCurrent(hdc, hrc);
            int oldWidth = mWidth;
            int oldHeight = mHeight;
            mWidth = w;
            mHeight = h;
            SetupState();
            TM = new CTextureManager();
            BuildScene(true, statusLabel);

            Gl.glViewport(0, 0, w, h);
            // Without fAccum a single pass uses ShadowList, the list built from the main light
            // position in slot 0.
            int passes = fAccum ? 9 : 1;
            if (fAccum)
                Gl.glClear(Gl.GL_ACCUM_BUFFER_BIT);
            for (int i = 0; i < passes; i++) {
                UpdateStatus(statusLabel, "Rendering pass " + (i + 1) + " of " + passes + "...");
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT);
                Gl.glMatrixMode(Gl.GL_PROJECTION);
                Gl.glLoadIdentity();
                if (cubemap) {
                    cubeMapPerspective(mNear, mFar);
                } else if (fAccum) {
                    accPerspective(mFOV, mAspect, mNear, mFar, jitter[i, 0], jitter[i, 1], 0, 0, 1);
                } else {
                    Glu.gluPerspective(mFOV, mAspect, mNear, mFar);
                }
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glLoadIdentity();
                float[] pos = new[] {0f, 0f, 0f, 1f};
                Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_POSITION, ref pos[0]);
                setCameraPosition();
                UpdateLightPos();
                RenderScene(5, (int)DisplayLists.ShadowList + i);
                if (fAccum)
                    Gl.glAccum(Gl.GL_ACCUM, 1.0f / passes);
            }
            if (fAccum)
                Gl.glAccum(Gl.GL_RETURN, 1.0f);
            if (modMain.IsTrial())
                renderWatermark();
            Gl.glFinish();

            // The bitmap's texture manager is cleaned while its context is still current. Then the
            // window manager, size and context are restored before the bitmap context is deleted.
            TM.Cleanup();
            TM = TM_Screen;
            mWidth = oldWidth;
            mHeight = oldHeight;
            Wgl.wglMakeCurrent(mHDC, mHRC);
            Wgl.wglDeleteContext(hrc);
            return dib;
        }

        /// <summary>
        /// Renders one pass at the window size into a bitmap, or a cube map face when cubemap is
        /// set, then clears the status text. Returns null when the bitmap could not be created.
        /// </summary>
        public CDib EnhanceView(ref Label statusLabel , [Optional, DefaultParameterValue(false)] ref bool cubemap)
        {
            CDib Ret = this.CreateEnhancedDib(this.mWidth, this.mHeight, false, ref statusLabel , ref cubemap);
            if (Ret == null) {
                return null;
            }
            this.UpdateStatus(statusLabel, "");
            return Ret;
        }

        /// <summary>
        /// Chooses the transform by camera type; the jitter values are added to the X and Y
        /// translation.
        /// </summary>
        private void setCameraPosition(float jitterX=0 , float jitterY=0) {
            if (this.activeCameraViewInfo.cameraType == CameraType.CT_CENTER_BASED) {
                this.setCameraPositionCentralisedCam(jitterX, jitterY);
            } else {
                this.setCameraPositionFreeCam(jitterX, jitterY);
            }
        }

        /// <summary>
        /// Free camera: rotations first, then translation, so it turns about the eye position.
        /// </summary>
        private void setCameraPositionFreeCam(float jitterX = 0, float jitterY = 0) {
            Gl.glRotatef(this.activeCameraViewInfo.AngleV, 1f, 0f, 0f);
            Gl.glRotatef(this.activeCameraViewInfo.AngleH, 0f, 1f, 0f);
            Gl.glTranslatef((this.activeCameraViewInfo.CameraPos[0] + jitterX), (this.activeCameraViewInfo.CameraPos[1] + jitterY), this.activeCameraViewInfo.CameraPos[2]);
            Gl.glTranslatef(-this.activeCameraViewInfo.ModelPos[0], -this.activeCameraViewInfo.ModelPos[1], -this.activeCameraViewInfo.ModelPos[2]);

        }


        /// <summary>
        /// Centre-based camera: translation first, then rotations, so the scene turns around the
        /// model point ModelPos while the camera keeps its offset.
        /// </summary>
        private void setCameraPositionCentralisedCam(float jitterX=0 , float jitterY=0) {
            Gl.glTranslatef((this.activeCameraViewInfo.CameraPos[0] + jitterX), (this.activeCameraViewInfo.CameraPos[1] + jitterY), this.activeCameraViewInfo.CameraPos[2]);
            Gl.glRotatef(this.activeCameraViewInfo.AngleV, 1f, 0f, 0f);
            Gl.glRotatef(this.activeCameraViewInfo.AngleH, 0f, 1f, 0f);
            Gl.glTranslatef(-this.activeCameraViewInfo.ModelPos[0], -this.activeCameraViewInfo.ModelPos[1], -this.activeCameraViewInfo.ModelPos[2]);
        }

        /// <summary>
        /// Compiled into ModelList. Each model builds its own GL geometry, and 0x4000 models are
        /// skipped while fascias are hidden. The status counter shows how many models have been
        /// started so far, counting from 0.
        /// </summary>
        private void RenderModels(Label statusLabel = null)
        {
            this.EnableSpecular(0.5f, 30f);
            Gl.glPushAttrib(0x4000);
            int count = modMain.Scene.Models.Count;
            int idx = 0;
            foreach (CModel md in modMain.Scene.Models) {
                if ((md.mOptionFlags & 0x4000) > 0 && this.fasciasOff) continue;
                this.UpdateStatus(statusLabel, "Rendering Models..." + Conversions.ToString(idx) + "/" + Conversions.ToString(count));
                md.CreateGL();
                idx++;
            }
            Gl.glPopAttrib();
            this.DisableSpecular();
        }

        /// <summary>
        /// Casts shadows from the models ClipModels returns for the plane. Models with option flag
        /// 0x4000 never cast shadows, whatever fasciasOff is.
        /// </summary>
        private void RenderModelShadows(Plane3D ShadowPlane, Label statusLabel = null)
        {
            Collection ClippedModels = modMain.Scene.ClipModels(ShadowPlane);
            int count = ClippedModels.Count;
            int idx = 0;
            foreach (CModel md in ClippedModels) {
                if ((md.mOptionFlags & 0x4000) > 0) continue;
                idx++;
                this.UpdateStatus(statusLabel, "Building Model Shadows..." + Conversions.ToString(idx) + "/" + Conversions.ToString(count));
                md.CreateGLShadow();
            }
        }

		/// <summary>
		/// Streams a binary model file into the current GL command stream, normally inside a
		/// glNewList. The file is a series of blocks: three ints (vertices per face, a second
		/// value, face count), then three normal and three position floats per vertex. For example,
		/// 4 vertices and 2 faces give 48 floats drawn as two quads. Read errors end the load
		/// silently; a missing asset is reported and nothing is drawn.
		/// </summary>
		private void Load3DFile(string Filename)
		{
            if (!modMain.AssetExists(Filename))
            {
                modMain.ReportFileMissing(Filename);
                return;
            }

            System.IO.BinaryReader br = new System.IO.BinaryReader(modMain.GetAsset(Filename));
			try {
				while (br.PeekChar() != -1) {
					int img = br.ReadInt32();
					int dim = br.ReadInt32();
					int quadCount = br.ReadInt32();
					float[] faceList = new float[img * 6 * quadCount];
					for (int i = 0; i<= Information.UBound(faceList, 1); i++) {
						faceList[i] = br.ReadSingle();
					}
					// 3 vertices per face draws triangles; any other value draws quads.
					if (img == 3) {
						Gl.glBegin(Gl.GL_TRIANGLES);
					} else {
						Gl.glBegin(Gl.GL_QUADS);
					}
					int offset = 0;
					for (int j = 0; j <= checked(quadCount - 1); j++) {
						for (int k = 0; k <= checked(img - 1); k++) {
							Gl.glNormal3fv(ref faceList[offset]);
							Gl.glVertex3fv(ref faceList[offset + 3]);
							offset = checked(offset + 6);
						}
					}
					Gl.glEnd();
				}
			} catch (Exception) {
			} finally {
				br.Close();
			}
        }

		/// <summary>
		/// A case-insensitive search of the GL_RENDERER string sets the polygon offset flag.
		/// </summary>
		private void PullImplementationInfo()
		{
			mfRADEON = Strings.InStr(Gl.glGetString(Gl.GL_RENDERER), "RADEON", CompareMethod.Text) > 0;
		}

		/// <summary>
		/// Sets the front material's specular colour and shininess. Colour material tracking covers
		/// only ambient and diffuse, so specular is set here and reset with DisableSpecular.
		/// </summary>
		private void EnableSpecular(float Intensity, float Shininess)
		{
			float[] mat_specular = new[] {
				Intensity, Intensity, Intensity, 1.0f
			};
			Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, ref mat_specular[0]);
			Gl.glMaterialf(Gl.GL_FRONT, Gl.GL_SHININESS, Shininess);
		}
		private void DisableSpecular()
		{
			Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, ref Black[0]);
		}

		/// <summary>
		/// Mirror faces with flag 0x0800, handled like RenderReflections but also reflecting the
		/// handles. Faces with flag 0x80 mark the stencil through their alpha-tested mask graphic,
		/// so only the mask's shape reflects. On top of the reflection, each face gets a
		/// half-transparent noise texture, then an additive specular pass over black.
		/// </summary>
		private void RenderMirrors()
		{
			float[,] RenMatrix = new float[4, 4];
			Collection queue = new Collection();
			ToggleColor(vbWHITE, 1.0f, true);
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if ((pgon.Flags & 0x4000) > 0 && fasciasOff) {}
				else if ((pgon.Flags & 0x0800) > 0) {
					queue.Add( pgon, pgon.ID);
				}
			}

			Gl.glEnable(Gl.GL_STENCIL_TEST);
			while (queue.Count > 0) {
				Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
				Collection ontoPlane = new Collection();
				CPolygon Face = (CPolygon)queue[1];
				Gl.glColorMask(false, false, false, false);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
				Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
				foreach (CPolygon pgon in queue) {
					if (SamePlane(pgon, Face)) {
						if ((pgon.Flags & 0x80) > 0) {
							Gl.glEnable(Gl.GL_TEXTURE_2D);
							Gl.glEnable(Gl.GL_ALPHA_TEST);
							TM.BindTexture(pgon.Graphic, CTextureManager.TextureType.ttMASK, pgon.DoorStyleIndex, false, pgon.LeftSlope, pgon.RightSlope);
							pgon.DrawGraphic();
							Gl.glDisable(Gl.GL_ALPHA_TEST);
							Gl.glDisable(Gl.GL_TEXTURE_2D);
						} else {
							pgon.DrawFace();
						}
						ontoPlane.Add( pgon, pgon.ID);
						queue.Remove(pgon.ID);
					}
				}
				Gl.glDepthRange(1.0d, 1.0d);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
				foreach (CPolygon pgon in ontoPlane) {
					pgon.DrawFace();
				}
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glColorMask(true, true, true, true);
				Gl.glDepthRange(0.0d, 1.0d);

				//compute reflection matrix
				ReflectionMatrix(ref RenMatrix, Face.Plane);
				Plane3D NegPlane = Face.Plane;
				NegPlane.a = -Face.Plane.a;
				NegPlane.B = -Face.Plane.B;
				NegPlane.c = -Face.Plane.c;
				NegPlane.D = -Face.Plane.D - 1;

				//DRAW AN OBJECT ONTO THE REFLECTIVE SURFACE
				Gl.glPushMatrix();
				Gl.glClipPlane(Gl.GL_CLIP_PLANE0, ref NegPlane.a);
				Gl.glMultMatrixf(ref RenMatrix[0, 0]);
				UpdateLightPos();
				Gl.glCullFace(Gl.GL_FRONT);
				Gl.glEnable(Gl.GL_CLIP_PLANE0);
				Gl.glCallList((int)DisplayLists.ModelList);
				DrawOtherReflectiveSurfaces(ontoPlane);
				Gl.glCallList((int)DisplayLists.RoomList);
				Gl.glCallList((int)DisplayLists.HandlesList);
				Gl.glCallList((int)DisplayLists.LegsList);
				Gl.glCullFace(Gl.GL_BACK);
				Gl.glDisable(Gl.GL_CLIP_PLANE0);
				Gl.glPopMatrix();
				UpdateLightPos();

				//draw the blended floorface
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glPolygonOffset(-1, -1);
				Gl.glEnable(Gl.GL_TEXTURE_2D);
				ToggleColor(vbWHITE, 0.5f, true);
				foreach (CPolygon pgon in ontoPlane) {
					TM.BindTexture(@"\noise", CTextureManager.TextureType.ttNORMAL);
					pgon.DrawNoiseTexture();
				}
				Gl.glDisable(Gl.GL_TEXTURE_2D);
				Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
				// An additive pass in black colour adds only the specular highlight.
				Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
				Gl.glDisable(Gl.GL_DEPTH_TEST);
				ToggleColor(vbBLACK, 1, false);
				EnableSpecular(0.5f, 40.0f);
				foreach (CPolygon pgon in ontoPlane) {
					pgon.DrawFace();
				}
				DisableSpecular();
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glDisable(Gl.GL_BLEND);
				Gl.glEnable(Gl.GL_DEPTH_TEST);
				ontoPlane = null;
			}
			Gl.glDisable(Gl.GL_TEXTURE_2D);
			Gl.glDisable(Gl.GL_STENCIL_TEST);
		}
		/// <summary>
		/// Draws glazed models in two passes. The first multiplies what is behind (GL_ZERO,
		/// GL_SRC_COLOR) by the glass, lit with a 0.65 ambient model and LIGHT1's 0.3 diffuse,
		/// tinting the view through it. The second adds specular highlights from the main light
		/// over a black base (GL_ONE, GL_ONE). Culling is off and two-sided lighting on, so both
		/// sides of each pane draw; depth writes are off so the panes do not hide one another.
		/// </summary>
		private void RenderGlass(Label statusLabel = null)
		{
			Collection Glazing = new Collection();
			foreach (CModel model in modMain.Scene.Models) {
				if (model.Glazed) {
					Glazing.Add( model);
				}
			}
			if (Glazing.Count == 0) {
				return;
			}

			//Light totally reflects the glass, else the dark interior will show through as being transparent
			float[] lightEmission = new[] {
				0.65f, 0.65f, 0.65f, 1.0f
			};
			float[] lightDiffuse = new[] {
				0.3f, 0.3f, 0.3f, 1.0f
			};
			float[] specularEmission = new[] {
				0.4f, 0.4f, 0.4f, 1.0f
			};
			Gl.glPushAttrib(Gl.GL_LIGHTING_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ENABLE_BIT | Gl.GL_COLOR_BUFFER_BIT);
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_AMBIENT, ref Black[0]);
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_DIFFUSE, ref lightDiffuse[0]);
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_SPECULAR, ref Black[0]);
			Gl.glLightModelfv(Gl.GL_LIGHT_MODEL_AMBIENT, ref lightEmission[0]);
			Gl.glDepthMask(false);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_ZERO, Gl.GL_SRC_COLOR);
			Gl.glDisable(Gl.GL_CULL_FACE);
			Gl.glLightModeli(Gl.GL_LIGHT_MODEL_TWO_SIDE, Gl.GL_TRUE);
			Gl.glColorMaterial(Gl.GL_FRONT_AND_BACK, Gl.GL_AMBIENT_AND_DIFFUSE);
			Gl.glDisable(Gl.GL_LIGHT0);
			Gl.glEnable(Gl.GL_LIGHT1);
			ToggleColor(vbWHITE, 1.0f, false);
			int count = Glazing.Count;
			int idx = 0;
			foreach (CModel model in Glazing) {
				this.UpdateStatus(statusLabel, "Rendering Glass 1st Pass..." + Conversions.ToString(idx) + "/" + Conversions.ToString(count));
				Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_SPECULAR, ref Black[0]);
				model.LoadGlass();
				idx = checked(idx + 1);
			}
			Gl.glEnable(Gl.GL_LIGHT0);
			Gl.glDisable(Gl.GL_LIGHT1);
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			ToggleColor(vbBLACK);
			Gl.glMaterialf(Gl.GL_FRONT_AND_BACK, Gl.GL_SHININESS, 40.0f);
			idx = 0;
			foreach (CModel model in Glazing) {
				this.UpdateStatus(statusLabel, "Rendering Glass 2nd Pass..." + Conversions.ToString(idx) + "/" + Conversions.ToString(count));
				Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_SPECULAR, ref specularEmission[0]);
				model.LoadGlass();
				idx = checked(idx + 1);
			}
			// The attribute pop restores lighting, depth, enables and blending; culling is also
			// enabled explicitly.
			Gl.glPopAttrib();
			Gl.glEnable(Gl.GL_CULL_FACE);
		}

        /// <summary>
        /// Reflections for faces marked OvenGlass, done like RenderReflections, then darkened by a
        /// translucent black overlay at alpha 0.6 with a specular highlight.
        /// </summary>
        private void RenderOvenGlass()
		{
			float[,] RenMatrix = new float[4, 4];
			Collection queue = new Collection();
			ToggleColor(vbWHITE, 1.0f, true);
			foreach (CPolygon pgon in modMain.Scene.Faces) {
				if (pgon.OvenGlass) {
					queue.Add( pgon, pgon.ID);
				}
			}

			Gl.glEnable(Gl.GL_STENCIL_TEST);
			while (queue.Count > 0) {
				Gl.glClear(Gl.GL_STENCIL_BUFFER_BIT);
				Collection ontoPlane = new Collection();
				CPolygon Face = (CPolygon)queue[1];
				Gl.glColorMask(false, false, false, false);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
				Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 0xFF);
				foreach (CPolygon pgon in queue) {
					if (SamePlane(pgon, Face)) {
						pgon.DrawFace();
						ontoPlane.Add( pgon, pgon.ID);
						queue.Remove(pgon.ID);
					}
				}
				Gl.glDepthRange(1.0d, 1.0d);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				Gl.glStencilFunc(Gl.GL_EQUAL, 1, 0xFF);
				Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
				foreach (CPolygon pgon in ontoPlane) {
					pgon.DrawFace();
				}
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glColorMask(true, true, true, true);
				Gl.glDepthRange(0.0d, 1.0d);

				ReflectionMatrix(ref RenMatrix, Face.Plane);
				Plane3D NegPlane = Face.Plane;
				NegPlane.a = -Face.Plane.a;
				NegPlane.B = -Face.Plane.B;
				NegPlane.c = -Face.Plane.c;
				NegPlane.D = -Face.Plane.D - 1;
				Gl.glPushMatrix();
				Gl.glClipPlane(Gl.GL_CLIP_PLANE0, ref NegPlane.a);
				Gl.glMultMatrixf(ref RenMatrix[0, 0]);
				UpdateLightPos();
				Gl.glCullFace(Gl.GL_FRONT);
				Gl.glEnable(Gl.GL_CLIP_PLANE0);
				Gl.glCallList((int)DisplayLists.ModelList);
				Gl.glCallList((int)DisplayLists.LegsList);
				DrawOtherReflectiveSurfaces(ontoPlane);
				Gl.glCallList((int)DisplayLists.RoomList);
				Gl.glCullFace(Gl.GL_BACK);
				Gl.glDisable(Gl.GL_CLIP_PLANE0);
				Gl.glPopMatrix();
				UpdateLightPos();
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
				Gl.glDepthFunc(Gl.GL_ALWAYS);
				Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glPolygonOffset(-1, -1);
				EnableSpecular(0.6f, 50.0f);
				ToggleColor(vbBLACK, 0.6f, true);
				foreach (CPolygon pgon in ontoPlane) {
					pgon.DrawFace();
				}
				DisableSpecular();
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glDisable(Gl.GL_BLEND);
				ontoPlane = null;
			}

			Gl.glDisable(Gl.GL_STENCIL_TEST);
		}

		/// <summary>
		/// Gives LIGHT1 a fifth of the main diffuse level, with no ambient or specular, and enables
		/// it.
		/// </summary>
		private void SetupLight1()
		{
			float[] diff = new[] {
				(glfLightDiffuse[0]/5.0f), (glfLightDiffuse[1]/5.0f), (glfLightDiffuse[2]/5.0f), 1.0f
			};
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_AMBIENT, ref Black[0]);
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_DIFFUSE, ref diff[0]);
			Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_SPECULAR, ref Black[0]);
			Gl.glEnable(Gl.GL_LIGHT1);
		}
		/// <summary>
		/// Must be called with the modelview holding the camera transform and any reflection, since
		/// OpenGL stores the light position transformed by it.
		/// </summary>
		private void UpdateLightPos()
		{
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, ref mLightPos[0]);

		}

        public void Refresh() {
			Update();
		}
		/// <summary>
		/// Update uses these for the viewport; the projection aspect stays as Init computed it.
		/// </summary>
		public int graphicsWidth {
            get { return mWidth; }
            set { mWidth = value; }
        }

		public int graphicsHeight {
            get { return mHeight; }
            set { mHeight = value; }
        }

        /// <summary>
        /// Switches to the stored centre-based camera, or to the free camera for any other type,
        /// and redraws; each camera keeps its own position and angles.
        /// </summary>
        public void setCameraType(CameraType type) {
            if (type == CameraType.CT_CENTER_BASED) {
                activeCameraViewInfo = centerBasedCamera;
            }
            else {
                activeCameraViewInfo = freeCamera;
            }
            Update();
        }

    }
}
