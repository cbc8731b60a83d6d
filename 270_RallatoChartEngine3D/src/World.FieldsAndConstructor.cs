/*
 * Declares the state of the World scene. It holds lists for scene objects, fixed coordinate tables
 * for the Perms, Primarys and Mixed sets in both a 3D layout and a flat arch layout, and bridge
 * tables in the same two layouts. It also holds fixed placements for gums, tongue, skull and jaw,
 * and the Direct3D setup objects. The constructor resets the run flags, builds a Camera from the
 * given size, takes the eye position from that camera, picks the starting view level from the
 * engine type and subscribes to a static appearance event. DetachAppearance removes that
 * subscription, and BindToControl records the host control and its current size.
 */
using System;
using System.Collections;
using Debug = System.Diagnostics.Debug;
using System.Windows.Forms;
using Rallato.Chart.Engine3D;
using Rallato.Chart.Geometry;
using Rallato.Chart.History;
using Rallato.Common.ExceptionManagement;
using Rallato.Shared.DataAccess;
using Rallato.Shared.Settings;
using Rallato.Shared.Settings.Chart;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using D3DX = Microsoft.DirectX.Direct3D;
using Vector3D = Microsoft.DirectX.Vector3;
using Quaternion = Microsoft.DirectX.Quaternion;
using Rallato.Chart.Data;
using Rallato.Shared.Settings.Prefs.Chart;
using Rallato._3DMemMap.MemMap;
using Rallato.Shared.Nondb;
using Rallato.Shared.Print;
using Rallato.Shared.UserSettings;

namespace Rallato.Chart.Engine3D
{
    public partial class World
    {
        public ArrayList t = new ArrayList();
        public ArrayList c = new ArrayList();
        public ArrayList gt = new ArrayList();
        /// <summary>
        /// Readonly fixes only the reference, so entries can still be added or removed. Because
        /// ArrayList is untyped, anything read back from it must be cast.
        /// </summary>
        readonly ArrayList teethMeshList = new ArrayList();

        /// <summary>
        /// Unlike teethMeshList and primaryToothAdornments, these lists are not readonly, so any
        /// member of World may replace the list instance as well as change its contents.
        /// </summary>
        ArrayList tongueGums = new ArrayList();
        ArrayList pritongueGums = new ArrayList();
        ArrayList mixedtongueGums = new ArrayList();
        ArrayList toothAdornments = new ArrayList();
        readonly ArrayList primaryToothAdornments = new ArrayList();
        ArrayList implants = new ArrayList();
        ArrayList newRoots = new ArrayList();
        ArrayList newCrowns = new ArrayList();

        /// <summary>
        /// Taken once from the singleton Instance property when the World is created, because field
        /// initializers run before the constructor body. Readonly keeps every later use pointing at
        /// that same factory object.
        /// </summary>
        readonly Rallato._3DMemMap.MemMap.MMFactory3d mmf = Rallato._3DMemMap.MemMap.MMFactory3d.Instance;

        #region protected members

        /// <summary>
        /// Protected and defaulting to true; nothing in this file changes it.
        /// </summary>
        protected bool isMultiThreaded = true;
        #endregion

        #region internal members

        /// <summary>
        /// Starts at -1 from this initializer, before the constructor body runs. Being internal, it
        /// can be read or set by any class in the same assembly.
        /// </summary>
        internal int m_curPatID = -1;

        #endregion

        #region private members

        /// <summary>
        /// Unit vector along the X axis. Unlike m_rotation below, it is not readonly and can be
        /// reassigned.
        /// </summary>
        private Vector3D m_rotationAxis = new Vector3D(1, 0, 0);
        /// <summary>
        /// 0.5235988 is π/6, which as radians (the unit Direct3D rotation helpers take) is 30
        /// degrees.
        /// </summary>
        private readonly float m_rotation = 0.5235988f;

        /// <summary>
        /// 32 entries, all with z 0. The first 16 share y 11.8 and run in x from -17.68 up to 17.6.
        /// The last 16 share y -11.7 and run back from 17.68 down to -17.6. Entry i and entry 31 -
        /// i therefore sit at nearly the same x, for example index 0 at -17.68 and index 31 at
        /// -17.6.
        /// </summary>
        private readonly Vector3D[] linearPerms = new Vector3D[]
                                        {
                                            new Vector3D(-17.68f, 11.8f, 0f), new Vector3D(-15.18f, 11.8f, 0f), new Vector3D(-12.73f, 11.8f, 0f),
                                            new Vector3D(-10.23f, 11.8f, 0f), new Vector3D(-7.91f, 11.8f, 0f), new Vector3D(-5.71f, 11.8f, 0f),
                                            new Vector3D(-3.56f, 11.8f, 0f), new Vector3D(-1.36f, 11.8f, 0f), new Vector3D(1.06f, 11.8f, 0f),
                                            new Vector3D(3.63f, 11.8f, 0f), new Vector3D(6f, 11.8f, 0f), new Vector3D(8.24f, 11.8f, 0f),
                                            new Vector3D(10.42f, 11.8f, 0f), new Vector3D(12.8f, 11.8f, 0f), new Vector3D(15.2f, 11.8f, 0f),
                                            new Vector3D(17.6f, 11.8f, 0f), new Vector3D(17.68f, -11.7f, 0f), new Vector3D(15.18f, -11.7f, 0f),
                                            new Vector3D(12.73f, -11.7f, 0f), new Vector3D(10.23f, -11.7f, 0f), new Vector3D(7.91f, -11.7f, 0f),
                                            new Vector3D(5.71f, -11.7f, 0f), new Vector3D(3.56f, -11.7f, 0f), new Vector3D(1.36f, -11.7f, 0f),
                                            new Vector3D(-1.06f, -11.7f, 0f), new Vector3D(-3.63f, -11.7f, 0f), new Vector3D(-6f, -11.7f, 0f),
                                            new Vector3D(-8.24f, -11.7f, 0f), new Vector3D(-10.42f, -11.7f, 0f), new Vector3D(-12.8f, -11.7f, 0f),
                                            new Vector3D(-15.2f, -11.7f, 0f), new Vector3D(-17.6f, -11.7f, 0f)
                                        };
        /// <summary>
        /// 32 entries in two halves of 16. The first half has small positive y and the second half
        /// negative y, each half sweeping x from one side to the other, with z between about -2.66
        /// and -10.3. It is internal and not readonly, so code in the assembly can replace the
        /// array.
        /// </summary>
        internal Vector3D[] ThreeDPerms = new Vector3D[]
                                      {
                                          new Vector3D(-4.865f, .994f, -2.8f), new Vector3D(-4.634f, .545f, -4.232f),
                                          new Vector3D(-4.525f, .298f, -5.841f), new Vector3D(-4.246f, .161f, -7.265f),
                                          new Vector3D(-3.889f, .028f, -8.359f), new Vector3D(-3.238f, .25f, -9.442f),
                                          new Vector3D(-2.315f, .07f, -9.981f), new Vector3D(-.877f, .183f, -10.293f),
                                          new Vector3D(.877f, .176f, -10.295f), new Vector3D(2.313f, .071f, -9.979f),
                                          new Vector3D(3.236f, .245f, -9.444f), new Vector3D(3.891f, .028f, -8.359f),
                                          new Vector3D(4.243f, .157f, -7.263f), new Vector3D(4.525f, .298f, -5.79f),
                                          new Vector3D(4.632f, .511f, -4.181f), new Vector3D(4.865f, .938f, -2.75f),
                                          new Vector3D(4.892f, -.923f, -2.663f), new Vector3D(4.698f, -1.127f, -4.315f),
                                          new Vector3D(4.356f, -1.521f, -6.057f), new Vector3D(3.895f, -1.819f, -7.478f),
                                          new Vector3D(3.507f, -2.031f, -8.59f), new Vector3D(2.767f, -2.179f, -9.433f),
                                          new Vector3D(1.765f, -2.201f, -9.835f), new Vector3D(.599f, -2.168f, -9.865f),
                                          new Vector3D(-.598f, -2.166f, -9.865f), new Vector3D(-1.764f, -2.202f, -9.834f),
                                          new Vector3D(-2.767f, -2.181f, -9.434f), new Vector3D(-3.506f, -2.031f, -8.591f),
                                          new Vector3D(-3.894f, -1.819f, -7.476f), new Vector3D(-4.358f, -1.52f, -6.056f),
                                          new Vector3D(-4.697f, -1.129f, -4.314f), new Vector3D(-4.892f, -.923f, -2.663f)
                                      };
        /// <summary>
        /// 20 entries, ten per half. The first ten have y between about 2.5 and 2.95 and run in x
        /// from -3.362 up to 3.362. The last ten have y between about 0.47 and 0.82 and run back
        /// from 3.223 to -3.222.
        /// </summary>
        internal Vector3D[] ThreeDPrimarys = new Vector3D[]
                                         {
                                             new Vector3D(-3.362f, 2.537f, -1.192f), new Vector3D(-2.991f, 2.546f, -2.957f),
                                             new Vector3D(-2.4f, 2.923f, -4.239f), new Vector3D(-1.507f, 2.717f, -4.968f),
                                             new Vector3D(-.594f, 2.596f, -5.549f), new Vector3D(.595f, 2.594f, -5.55f),
                                             new Vector3D(1.506f, 2.717f, -4.968f), new Vector3D(2.401f, 2.923f, -4.239f),
                                             new Vector3D(2.991f, 2.55f, -2.958f), new Vector3D(3.362f, 2.536f, -1.193f),
                                             new Vector3D(3.223f, .815f, -1.644f), new Vector3D(2.501f, .758f, -3.247f),
                                             new Vector3D(1.853f, .474f, -4.232f), new Vector3D(1.168f, .724f, -4.836f),
                                             new Vector3D(.394f, .768f, -5.145f), new Vector3D(-.393f, .769f, -5.146f),
                                             new Vector3D(-1.169f, .723f, -4.838f), new Vector3D(-1.852f, .474f, -4.233f),
                                             new Vector3D(-2.5f, .758f, -3.247f), new Vector3D(-3.222f, .816f, -1.644f)
                                         };
        /// <summary>
        /// Same 32-entry, two-half layout as ThreeDPerms. Its middle entries reach further back in
        /// z, down to -11.58 instead of about -10.3.
        /// </summary>
        internal Vector3D[] ThreeDMixed = new Vector3D[]
                                      {
                                          new Vector3D(-4.767f, .995f, -2.803f), new Vector3D(-4.638f, .665f, -4.223f),
                                          new Vector3D(-4.67f, .581f, -5.753f), new Vector3D(-4.3f, .281f, -7.353f),
                                          new Vector3D(-3.871f, .1f, -9.103f), new Vector3D(-3.208f, .226f, -10.417f),
                                          new Vector3D(-2.245f, .059f, -11.106f), new Vector3D(-.951f, .202f, -11.58f),
                                          new Vector3D(.973f, .221f, -11.58f), new Vector3D(2.201f, .138f, -11.047f),
                                          new Vector3D(3.233f, .212f, -10.463f), new Vector3D(3.883f, .099f, -9.103f),
                                          new Vector3D(4.34f, .266f, -7.303f), new Vector3D(4.594f, .575f, -5.703f),
                                          new Vector3D(4.6f, .667f, -4.223f), new Vector3D(4.775f, .975f, -2.883f),
                                          new Vector3D(4.929f, -.811f, -2.45f), new Vector3D(4.865f, -1.018f, -4.05f),
                                          new Vector3D(4.631f, -1.336f, -5.8f), new Vector3D(4.25f, -1.8f, -7.72f),
                                          new Vector3D(3.737f, -2f, -9.41f), new Vector3D(2.798f, -2.15f, -10.5f),
                                          new Vector3D(1.666f, -2.37f, -10.913f), new Vector3D(.612f, -2.33f, -10.997f),
                                          new Vector3D(-.619f, -2.46f, -10.994f), new Vector3D(-1.688f, -2.48f, -10.9f),
                                          new Vector3D(-2.79f, -2.216f, -10.4f), new Vector3D(-3.708f, -2f, -9.37f),
                                          new Vector3D(-4.25f, -1.8f, -7.72f), new Vector3D(-4.648f, -1.362f, -5.8f),
                                          new Vector3D(-4.862f, -1.015f, -4.05f), new Vector3D(-4.941f, -.672f, -2.47f)
                                      };

        /// <summary>
        /// Flat counterpart of ThreeDPerms: z is 0 and each x equals the x at the same index there.
        /// Each y follows that table's z shifted by about 1.449. At index 0, z -2.8 becomes y
        /// 1.351; at index 16, z -2.663 becomes y -1.214. The shift is positive for the first half
        /// and negative for the second.
        /// </summary>
        internal Vector3D[] ArchPerms = new Vector3D[]
                                      {
                                          new Vector3D(-4.865f, 1.351f, 0f), new Vector3D(-4.634f, 2.783f, 0f),
                                          new Vector3D(-4.525f, 4.392f, 0f), new Vector3D(-4.246f, 5.816f, 0f),
                                          new Vector3D(-3.889f, 6.91f, 0f), new Vector3D(-3.238f, 7.993f, 0f),
                                          new Vector3D(-2.315f, 8.532f, 0f), new Vector3D(-.877f, 8.844f, 0f),
                                          new Vector3D(.877f, 8.844f, 0f), new Vector3D(2.313f, 8.53f, 0f),
                                          new Vector3D(3.236f, 7.995f, 0f), new Vector3D(3.891f, 6.91f, 0f),
                                          new Vector3D(4.243f, 5.814f, 0f), new Vector3D(4.525f, 4.341f, 0f),
                                          new Vector3D(4.632f, 2.731f, 0f), new Vector3D(4.865f, 1.301f, 0f),
                                          new Vector3D(4.892f, -1.214f, 0f), new Vector3D(4.698f, -2.866f, 0f),
                                          new Vector3D(4.356f, -4.608f, 0f), new Vector3D(3.895f, -6.029f, 0f),
                                          new Vector3D(3.507f, -7.141f, 0f), new Vector3D(2.767f, -7.984f, 0f),
                                          new Vector3D(1.765f, -8.386f, 0f), new Vector3D(.599f, -8.416f, 0f),
                                          new Vector3D(-.598f, -8.416f, 0f), new Vector3D(-1.764f, -8.385f, 0f),
                                          new Vector3D(-2.767f, -7.985f, 0f), new Vector3D(-3.506f, -7.142f, 0f),
                                          new Vector3D(-3.894f, -6.027f, 0f), new Vector3D(-4.358f, -4.607f, 0f),
                                          new Vector3D(-4.697f, -2.865f, 0f), new Vector3D(-4.892f, -1.214f, 0f)
                                      };

        /// <summary>
        /// Flat counterpart of ThreeDPrimarys with matching x at each index. Each y follows the 3D
        /// table's z: index 1 has z -2.957 and y 2.978, index 10 has z -1.644 and y -1.666.
        /// </summary>
        internal Vector3D[] ArchPrimarys = new Vector3D[]
                                         {
                                             new Vector3D(-3.362f, 1.213f, 0f), new Vector3D(-2.991f, 2.978f, 0f),
                                             new Vector3D(-2.4f, 4.261f, 0f), new Vector3D(-1.507f, 4.989f, 0f),
                                             new Vector3D(-.594f, 5.571f, 0f), new Vector3D(.595f, 5.571f, 0f),
                                             new Vector3D(1.506f, 4.989f, 0f), new Vector3D(2.401f, 4.26f, 0f),
                                             new Vector3D(2.991f, 2.979f, 0f), new Vector3D(3.362f, 1.214f, 0f),
                                             new Vector3D(3.223f, -1.666f, 0f), new Vector3D(2.501f, -3.269f, 0f),
                                             new Vector3D(1.853f, -4.254f, 0f), new Vector3D(1.168f, -4.858f, 0f),
                                             new Vector3D(.394f, -5.167f, 0f), new Vector3D(-.393f, -5.168f, 0f),
                                             new Vector3D(-1.169f, -4.859f, 0f), new Vector3D(-1.852f, -4.255f, 0f),
                                             new Vector3D(-2.5f, -3.269f, 0f), new Vector3D(-3.222f, -1.666f, 0f)
                                         };
        /// <summary>
        /// Flat counterpart of ThreeDMixed with matching x at each index. For the first 16 entries
        /// y is the 3D z made positive; for the last 16 it is the z as it stands. Index 0 turns z
        /// -2.803 into y 2.803, while index 16 keeps z -2.45 as y -2.45.
        /// </summary>
        internal Vector3D[] ArchMixed = new Vector3D[]
                                      {
                                          new Vector3D(-4.767f, 2.803f, 0f), new Vector3D(-4.638f, 4.223f, 0f),
                                          new Vector3D(-4.67f, 5.753f, 0f), new Vector3D(-4.3f, 7.353f, 0f),
                                          new Vector3D(-3.871f, 9.103f, 0f), new Vector3D(-3.208f, 10.417f, 0f),
                                          new Vector3D(-2.245f, 11.106f, 0f), new Vector3D(-.951f, 11.58f, 0f),
                                          new Vector3D(.973f, 11.58f, 0f), new Vector3D(2.201f, 11.047f, 0f),
                                          new Vector3D(3.233f, 10.463f, 0f), new Vector3D(3.883f, 9.103f, 0f),
                                          new Vector3D(4.34f, 7.303f, 0f), new Vector3D(4.594f, 5.703f, 0f),
                                          new Vector3D(4.6f, 4.223f, 0f), new Vector3D(4.775f, 2.883f, 0f),
                                          new Vector3D(4.929f, -2.45f, 0f), new Vector3D(4.865f, -4.05f, 0f),
                                          new Vector3D(4.631f, -5.8f, 0f), new Vector3D(4.25f, -7.72f, 0f),
                                          new Vector3D(3.737f, -9.41f, 0f), new Vector3D(2.798f, -10.5f, 0f),
                                          new Vector3D(1.666f, -10.913f, 0f), new Vector3D(.612f, -10.997f, 0f),
                                          new Vector3D(-.619f, -10.994f, 0f), new Vector3D(-1.688f, -10.9f, 0f),
                                          new Vector3D(-2.79f, -10.4f, 0f), new Vector3D(-3.708f, -9.37f, 0f),
                                          new Vector3D(-4.25f, -7.72f, 0f), new Vector3D(-4.648f, -5.8f, 0f),
                                          new Vector3D(-4.862f, -4.05f, 0f), new Vector3D(-4.941f, -2.47f, 0f)
                                      };

        /// <summary>
        /// Single placements rather than per-index tables. All of them sit at x 0, midway across
        /// the roughly symmetric x sweeps of the tables above.
        /// </summary>
        private Vector3D m_topGumsLocation = new Vector3D(0, 2.041f, -6.598f);
        private Vector3D m_bottomGumsLocation = new Vector3D(0, -2.869f, -5.976f);
        private Vector3D m_bottomSideGumsLocation = new Vector3D(0, -1.545f, -2.026f);
        private Vector3D m_tongueLocation = new Vector3D(0, -1.545f, -5.026f);
        /// <summary>
        /// The only placement in this group with a positive z.
        /// </summary>
        private Vector3D m_skullLocation = new Vector3D(0, 17f, 7.7f);
        private Vector3D m_jawLocation = new Vector3D(0, -.3f, -2.6f);

        /// <summary>
        /// Primary counterparts of the gums and tongue placements above; there is no primary
        /// side-gums entry.
        /// </summary>
        private Vector3D m_topPrimaryGumsLoc = new Vector3D(0, 4.103f, -3.8f);
        private Vector3D m_bottomPrimaryGumsLoc = new Vector3D(0, -.579f, -3.598f);
        private Vector3D m_primaryTongueLoc = new Vector3D(0, .657f, -3f);

        /// <summary>
        /// Mixed gums sit further back in z than the plain ones (-9.145 and -8.515 against -6.598
        /// and -5.976), in line with the deeper middle entries of ThreeDMixed.
        /// </summary>
        private Vector3D m_topMixedGumsLoc = new Vector3D(0, 2f, -9.145f);

        private Vector3D m_bottomMixedGumsLoc = new Vector3D(0, -2.83f, -8.515f);

        private Vector3D m_mixedTongueLoc = new Vector3D(0, -1.1f, -7.582f);

        /// <summary>
        /// Starts true; nothing in this file changes it.
        /// </summary>
        private bool m_gumsOn = true;

        /// <summary>
        /// 30 entries, two fewer than the 32-entry tables, split 15 per half. The first 15 have y
        /// between about -0.17 and 0.15 and the last 15 between about -0.59 and -1.76. Each half
        /// again sweeps x across from one side to the other.
        /// </summary>
        private readonly Vector3D[] Bridge3DPerms = new Vector3D[]
                                          {
                                              new Vector3D(-3.962f, .15f, -3.379f), new Vector3D(-3.722f, .086f, -4.144f),
                                              new Vector3D(-3.456f, .02f, -6.144f), new Vector3D(-3.18f, .036f, -7.429f),
                                              new Vector3D(-2.741f, -.08f, -8.428f), new Vector3D(-2.135f, -.123f, -9.243f),
                                              new Vector3D(-1.346f, -.153f, -9.772f), new Vector3D(-.041f, -.171f, -9.981f),
                                              new Vector3D(1.324f, -.169f, -9.776f), new Vector3D(2.223f, -.147f, -9.207f),
                                              new Vector3D(2.787f, -.121f, -8.461f), new Vector3D(3.231f, -.076f, -7.47f),
                                              new Vector3D(3.514f, -.02f, -6.131f), new Vector3D(3.762f, .049f, -4.661f),
                                              new Vector3D(3.956f, .105f, -3.353f), new Vector3D(3.831f, -.591f, -3.474f),
                                              new Vector3D(3.66f, -.906f, -5.103f), new Vector3D(3.283f, -1.195f, -6.62f),
                                              new Vector3D(2.964f, -1.435f, -7.895f), new Vector3D(2.591f, -1.591f, -8.75f),
                                              new Vector3D(1.97f, -1.696f, -9.288f), new Vector3D(1.076f, -1.761f, -9.561f),
                                              new Vector3D(.074f, -1.76f, -9.645f), new Vector3D(-1.072f, -1.759f, -9.565f),
                                              new Vector3D(-1.999f, -1.6f, -9.286f), new Vector3D(-2.527f, -1.569f, -8.658f),
                                              new Vector3D(-2.874f, -1.417f, -7.72f), new Vector3D(-3.235f, -1.188f, -6.631f),
                                              new Vector3D(-3.651f, -.888f, -5.091f), new Vector3D(-3.901f, -.588f, -3.549f)
                                          };
        /// <summary>
        /// Flat partner of Bridge3DPerms with the same 30 entries and nearly the same x sweep.
        /// Unlike ArchPerms, its z is not 0 but runs from about 0.69 down to -0.81.
        /// </summary>
        private readonly Vector3D[] BridgeArchPerms = new Vector3D[]
                                          {
                                              new Vector3D(-3.962f, 2.026f, .596f), new Vector3D(-3.722f, 3.332f, .636f),
                                              new Vector3D(-3.456f, 4.793f, .687f), new Vector3D(-3.18f, 6.078f, -.734f),
                                              new Vector3D(-2.741f, 7.077f, -.77f), new Vector3D(-2.135f, 7.893f, -.792f),
                                              new Vector3D(-1.316f, 8.423f, -.805f), new Vector3D(-.041f, 8.632f, -.804f),
                                              new Vector3D(1.324f, 8.428f, -.789f), new Vector3D(2.223f, 7.859f, -.765f),
                                              new Vector3D(2.787f, 7.114f, -.732f), new Vector3D(3.231f, 6.122f, -.698f),
                                              new Vector3D(3.514f, 4.783f, -.647f), new Vector3D(3.762f, 3.311f, -.598f),
                                              new Vector3D(3.956f, 2.003f, -.548f), new Vector3D(3.831f, -2.156f, -.744f),
                                              new Vector3D(3.66f, -3.809f, -.603f), new Vector3D(3.283f, -5.347f, -.466f),
                                              new Vector3D(2.964f, -6.639f, -.348f), new Vector3D(2.591f, -7.504f, -.263f),
                                              new Vector3D(1.97f, -8.05f, -.218f), new Vector3D(1.076f, -8.331f, -.206f),
                                              new Vector3D(.074f, -8.417f, -.202f), new Vector3D(-1.072f, -8.311f, -.21f),
                                              new Vector3D(-1.999f, -8.047f, -.218f), new Vector3D(-2.527f, -7.41f, -.269f),
                                              new Vector3D(-2.874f, -6.466f, -.379f), new Vector3D(-3.235f, -5.356f, -.456f),
                                              new Vector3D(-3.651f, -3.792f, -.588f), new Vector3D(-3.901f, -2.228f, -.721f)
                                          };
        /// <summary>
        /// 18 entries, nine per half. The first nine have y near 2.02 and the last nine have y near
        /// 1.31.
        /// </summary>
        private readonly Vector3D[] Bridge3DPrimarys = new Vector3D[]
                                         {
                                             new Vector3D(-.2598f, 2.022f, -3.014f), new Vector3D(-2.255f, 2.024f, -3.503f),
                                             new Vector3D(-1.744f, 2.022f, -4.517f), new Vector3D(-1.044f, 2.019f, -5.116f),
                                             new Vector3D(-.025f, 2.023f, -5.326f), new Vector3D(.951f, 2.021f, -5.067f),
                                             new Vector3D(1.771f, 2.021f, -4.524f), new Vector3D(2.246f, 2.022f, -3.493f),
                                             new Vector3D(2.603f, 2.026f, -2.008f), new Vector3D(2.278f, 1.306f, -2.283f),
                                             new Vector3D(1.791f, 1.307f, -3.658f), new Vector3D(1.335f, 1.307f, -4.361f),
                                             new Vector3D(.717f, 1.308f, -4.701f), new Vector3D(.002f, 1.305f, -4.851f),
                                             new Vector3D(-.697f, 1.307f, -4.734f), new Vector3D(-1.306f, 1.307f, -4.401f),
                                             new Vector3D(-1.768f, 1.309f, -3.706f), new Vector3D(-2.264f, 1.308f, -2.318f)
                                         };
        /// <summary>
        /// Flat partner of Bridge3DPrimarys with z 0. Each y equals the z of the 3D entry at the
        /// same index (index 0 is -3.014 in both), so every y here is negative.
        /// </summary>
        private readonly Vector3D[] BridgeArchPrimarys = new Vector3D[]
                                           {
                                               new Vector3D(-.2598f, -3.014f, 0f), new Vector3D(-2.255f, -3.503f, 0f),
                                               new Vector3D(-1.744f, -4.517f, 0f), new Vector3D(-1.044f, -5.116f, 0f),
                                               new Vector3D(-.025f, -5.326f, 0f), new Vector3D(.951f, -5.067f, 0f),
                                               new Vector3D(1.771f, -4.524f, 0f), new Vector3D(2.246f, -3.493f, 0f),
                                               new Vector3D(2.603f, -2.008f, 0f), new Vector3D(2.278f, -2.283f, 0f),
                                               new Vector3D(1.791f, -3.658f, 0f), new Vector3D(1.335f, -4.361f, 0f),
                                               new Vector3D(.717f, -4.701f, 0f), new Vector3D(.002f, -4.851f, 0f),
                                               new Vector3D(-.697f, -4.734f, 0f), new Vector3D(-1.306f, -4.401f, 0f),
                                               new Vector3D(-1.768f, -3.706f, 0f), new Vector3D(-2.264f, -2.318f, 0f)
                                           };

        /// <summary>
        /// These Direct3D setup objects are created together with the World, before the constructor
        /// body runs. They are protected, so derived classes can reach them.
        /// </summary>
        protected D3DEnumeration enumerationSettings = new D3DEnumeration();
        protected D3DSettings graphicsSettings = new D3DSettings();
        protected Microsoft.DirectX.Direct3D.PresentParameters presentParams = new Microsoft.DirectX.Direct3D.PresentParameters();

        #endregion

        /// <summary>
        /// Starts true; nothing in this file sets it.
        /// </summary>
        private bool isWindowActive = true;

        /// <summary>
        /// This is used to indicate whether the scene graph objects are already instantiated
        /// </summary>
        public bool SceneGraphIsEmpty { get; private set; } = true;

        /// <summary>
        /// This is used to indicate whether we are going to actually initialize the meshes
        /// </summary>
        internal bool LoadModelsThisTime { get; set; } = true;

        /// <summary>
        /// Init default scene
        /// </summary>
        public World(int width, int height, Eengine type)
        {
            // The constructor creates no Direct3D device; device starts out null.
            device = null;

            // All run-state flags start cleared except frameMoving, which starts true.
            active = false;
            ready = false;
            hasFocus = false;
            frameMoving = true;
            singleStep = false;

            // The camera must exist before eyePart, because the eye position takes its z from the
            // camera's CameraPos and sits on the z axis at x 0, y 0.
            m_camera = new Camera(width, height);
            eyePart = new Vector3D(0, 0, m_camera.CameraPos);
            // Only Full3D and Arch choose a level here. Any other Eengine value leaves
            // m_currentLevel untouched by the constructor.
            if (type == Eengine.Full3D)
            {
                m_currentLevel = ELevel.ThreeDView;
            }
            else if (type == Eengine.Arch)
            {
                m_currentLevel = ELevel.ArchView;
            }

            // Each World gets its own four empty lists, created here rather than shared between
            // instances.
            m_positionHasChanged = new ArrayList();
            m_rotationHasChanged = new ArrayList();
            m_rotationRestored = new ArrayList();
            m_toothPositions = new ArrayList();

            // This is a static event, so it keeps a reference to this World until
            // DetachAppearance removes the handler when the host control is disposed.
            Rallato.Shared.Settings.Chart.ChartAppearance.AppearanceChanged +=
                new Rallato.Shared.Settings.Chart.ChartAppearanceEventHandler(ChartAppearance_AppearanceChanged);
        }

        /// <summary>
        /// Removal with -= matches a delegate by target object and method, so this new delegate
        /// instance removes the handler the constructor added. If the event uses default accessors,
        /// a second call finds no match and does nothing.
        /// </summary>
        internal void DetachAppearance()
        {
            Rallato.Shared.Settings.Chart.ChartAppearance.AppearanceChanged -=
                new Rallato.Shared.Settings.Chart.ChartAppearanceEventHandler(ChartAppearance_AppearanceChanged);
        }

        /// <summary>
        /// Stores the host control and reads its Width and Height once, so later resizes of the
        /// control are not picked up by this method. A null control is stored first, and the Width
        /// read then throws a NullReferenceException.
        /// </summary>
        public void BindToControl(Control cc)
        {
            m_teethWinForm = cc;
            m_parentWidth = cc.Width;
            m_parentHeight = cc.Height;
        }
    }
}
