using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX;
using Rallato.Chart.Engine3D;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Persist.Core;
using Rallato.Shared;
using Rallato.Shared.Settings.Chart;
using Xunit;

namespace Rallato.Chart.Engine3D.Tests
{
    /// <summary>
    /// The 3D chart engine as its hosts (the chart, 243; the presenter, 187) use it: a control in a
    /// shown form (Xvfb), a patient's mouth handed in (the engine loads it as the opened patient's,
    /// placements included), the mouse as the window passes it on. The renderer is the Managed DirectX
    /// stand-in, so what the tests read is the engine's own state. The practice database stand-in
    /// (db/setup.sh) holds the teeth's placements.
    /// </summary>
    public class Engine3DTests : IDisposable
    {
        private const int PatientId = 92701;
        private readonly Form _host = new Form { Width = 900, Height = 620 };
        private readonly Teeth3DControl _chart;
        private readonly ChartMouthFilter _mouth = new ChartMouthFilter();

        public Engine3DTests()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.toothplace WHERE patid = ?", new Rallato.Persist.Common.SPParamTuple("@p0", PatientId));
            _host.Show();
            _chart = new Teeth3DControl(_host, EEngineFlavor.Arch) { Dock = DockStyle.Fill };
            _host.Controls.Add(_chart);
            Application.DoEvents();
            _mouth.Patient = new Patient { PatientId = PatientId };
            _mouth[EToothPosition.Position3].PaintCodes = new[]
            {
                new PaintInformation { PaintType = EPaintType.PaintStainCold, ChartStatus = EChartStatus.TreatmentPlanA, Occulsal = true }
            };
            _chart.Mouth = _mouth;
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        private static void Mouse(Control c, string handler, MouseButtons button, Point p)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        private void Click(Point p)
        {
            Mouse(_chart, "OnMouseDown", MouseButtons.Left, p);
            Mouse(_chart, "OnMouseUp", MouseButtons.Left, p);
        }

        /// <summary>Drags the tooth under a point 12 pixels right and 8 down, in four steps.</summary>
        private void Drag(Point at)
        {
            Mouse(_chart, "OnMouseDown", MouseButtons.Left, at);
            for (int i = 1; i <= 4; i++)
                Mouse(_chart, "OnMouseMove", MouseButtons.Left, new Point(at.X + 3 * i, at.Y + 2 * i));
            Mouse(_chart, "OnMouseUp", MouseButtons.Left, new Point(at.X + 12, at.Y + 8));
        }

        private toothGroup Teeth
        {
            get
            {
                var graph = (ArrayList)typeof(View).GetField("m_sceneGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_chart.gWorld.TheView);
                return (toothGroup)graph[0];
            }
        }

        /// <summary>Where a point of the scene shows on the control, through the engine's camera.</summary>
        private Point ScreenOf(Vector3 v)
        {
            Camera cam = _chart.gWorld.theCamera;
            Vector3 p = Vector3.TransformCoordinate(v, cam.World * cam.View * cam.Projection);
            return new Point((int)((p.X + 1) / 2 * _chart.Width), (int)((1 - p.Y) / 2 * _chart.Height));
        }

        private Button HostButton(string name)
        {
            return (Button)typeof(Teeth3DControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_chart);
        }

        private bool GumsOn
        {
            get { return (bool)typeof(View).GetProperty("GumsOn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_chart.gWorld.TheView, null); }
        }

        [Fact]
        public void ShowsTheArchesAndTheWholeMouthAndDoesNotRenderForPrinting()
        {
            Assert.Equal(ELevel.ArchView, _chart.gWorld.theLevel);
            Assert.Equal(32, Teeth.m_tgroup.Count);

            _chart.EngineMode = EEngineFlavor.eRallato3DEngine;

            Assert.Equal(ELevel.ThreeDView, _chart.gWorld.theLevel);
            Assert.Equal(EEngineFlavor.eRallato3DEngine, _chart.EngineMode);
            Assert.Equal(32, Teeth.m_tgroup.Count);
            // The 3D engine draws only on the screen; its host prints the 2D chart.
            Assert.False(_chart.PaintToBitmap(new Bitmap(400, 300)));
        }

        [Fact]
        public void TurnsTheCameraWithTheMouseInTheWholeMouthView()
        {
            _chart.EngineMode = EEngineFlavor.eRallato3DEngine;
            Camera cam = _chart.gWorld.theCamera;
            Vector3 before = cam.Position;

            Mouse(_chart, "OnMouseMove", MouseButtons.None, new Point(400, 300));
            Mouse(_chart, "OnMouseMove", MouseButtons.Left, new Point(450, 300));

            Vector3 after = cam.Position;
            Assert.NotEqual(before.X, after.X);
            // The camera circles the mouth: its distance to the centre stays.
            Assert.Equal(Vector3.Length(before), Vector3.Length(after), 2);
        }

        [Fact]
        public void PaintsTheTreatmentPlanOnTheToothsSurfaceAndRepaintsWhenTheMouthChanges()
        {
            MeshObject crown = Teeth[2][0];
            Assert.Single(crown.ToothTreatments);
            _chart.Refresh();
            Assert.Equal(ChartAppearance.TreatmentPlanColor.ToArgb(), crown.PaintedTexture.GetPixel(64, 64).ToArgb());
            Assert.Equal(ChartAppearance.InnerColor.ToArgb(), crown.PaintedTexture.GetPixel(4, 64).ToArgb());

            // The mesial surface is added as completed work; the mouth's holder tells the engine.
            _mouth[EToothPosition.Position3].PaintCodes = new[]
            {
                new PaintInformation { PaintType = EPaintType.PaintStainCold, ChartStatus = EChartStatus.Completed, Mesial = true }
            };
            _mouth.OnInfoChanged(EInfoChangedReason.MouthTypes);
            _chart.Refresh();

            crown = Teeth[2][0];
            Assert.Single(crown.ToothTreatments);
            Assert.Equal(ChartAppearance.CompletedWorkColor.ToArgb(), crown.PaintedTexture.GetPixel(4, 64).ToArgb());
            Assert.Equal(ChartAppearance.InnerColor.ToArgb(), crown.PaintedTexture.GetPixel(64, 64).ToArgb());
            Assert.Empty(Teeth[3][0].ToothTreatments);
        }

        [Fact]
        public void OpensTheMouthAndHidesTheGumsFromItsButtons()
        {
            _chart.EngineMode = EEngineFlavor.eRallato3DEngine;
            Button mouthButton = HostButton("OpenCloseMouthBtn");
            Button gumsButton = HostButton("ShowGumsBtn");
            Assert.False(_chart.gWorld.OpeningMouth);

            mouthButton.PerformClick();
            Assert.True(_chart.gWorld.OpeningMouth);
            mouthButton.PerformClick();
            Assert.False(_chart.gWorld.OpeningMouth);

            Assert.True(GumsOn);
            gumsButton.PerformClick();
            Assert.False(GumsOn);
        }

        [Fact]
        public void SelectsTheClickedToothOnlyInAPatientsMouth()
        {
            EToothPosition[] told = null;
            _chart.SelectionChanged += selection => told = selection;
            Point tooth3 = ScreenOf(Teeth[2][0].Location);

            Click(tooth3);
            Assert.Equal(new[] { EToothPosition.Position3 }, _chart.SelectedToothPositions);
            Assert.Equal(new[] { EToothPosition.Position3 }, told);

            Click(tooth3);
            Assert.Empty(_chart.SelectedToothPositions);

            // A generic mouth (no patient) is shown but not charted on.
            var generic = new ChartMouthFilter();
            _chart.Mouth = generic;
            Click(ScreenOf(Teeth[2][0].Location));
            Assert.Empty(_chart.SelectedToothPositions);
        }

        [Fact]
        public void RestoringAllTeethInAMixedMouthPutsEachRotatedToothInItsOwnSlot()
        {
            // Position 4 holds the primary upper right second molar (A): a mixed mouth. Tooth 3 and
            // tooth A were moved and rotated; restoring all teeth keeps the rotations and puts them
            // back in their slots of the mixed arch.
            _mouth[EToothPosition.Position4].DentitionState = EDentitionState.Primary;
            foreach (short tooth in new short[] { 3, 33 })
                new Rallato.PORep.Progress.ToothPlacementRecord { PatientId = PatientId, ToothNumber = (ERallatoToothNumber)tooth, X = 1, Y = 1, I = 0.6, U = 0.8 }.Insert();
            _mouth.OnInfoChanged(EInfoChangedReason.MovedTeeth);   // the patient opened again
            Assert.Equal(EToothView.Mixed, _chart.gWorld.Dentition);

            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in new ArrayList(Application.OpenForms))
                        if (box.GetType().Name == "MessageBoxForm")
                            box.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                typeof(Teeth3DControl).GetMethod("MovemenuItem2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_chart, new object[] { null, EventArgs.Empty });
            }

            var tooth3 = new Rallato.PORep.Progress.ToothPlacementRecord(PatientId, (ERallatoToothNumber)3);
            var toothA = new Rallato.PORep.Progress.ToothPlacementRecord(PatientId, (ERallatoToothNumber)33);
            Assert.Equal(-4.67, tooth3.X, 3);     // the mixed arch's slot 3
            Assert.Equal(5.753, tooth3.Y, 3);
            Assert.Equal(-4.3, toothA.X, 3);      // slot 4, where A stands
            Assert.Equal(7.353, toothA.Y, 3);
            Assert.Equal(0.8, toothA.U, 3);
        }

        [Fact]
        public void SavesTheMovedAndRotatedTeethOfAMixedMouthOnceWithTheirPlaceAndRotation()
        {
            // Position 4 holds the primary tooth A: a mixed mouth. A is moved, then turned.
            _mouth[EToothPosition.Position4].DentitionState = EDentitionState.Primary;
            _mouth.OnInfoChanged(EInfoChangedReason.MovedTeeth);
            MeshObject toothA = Teeth[3][0];
            Point at = ScreenOf(toothA.Location);
            HostButton("AdjustTeethBtn").PerformClick();  // moving teeth
            Drag(at);
            HostButton("AdjustTeethBtn").PerformClick();  // rotating the selected teeth
            Mouse(_chart, "OnMouseMove", MouseButtons.None, new Point(5, 5));
            Mouse(_chart, "OnMouseMove", MouseButtons.Left, new Point(9, 7));
            Vector3 moved = toothA.Location;
            // Simple rotation (the Z button) turns the permanent tooth 3 as well.
            HostButton("ArchZBtn").PerformClick();
            Click(ScreenOf(Teeth[2][0].Location));
            Mouse(_chart, "OnMouseMove", MouseButtons.Left, new Point(13, 9));

            _mouth.OnInfoChanging();

            var rows = new System.Collections.Generic.List<Rallato.PORep.Progress.ToothPlacementRecord>();
            foreach (Rallato.PORep.Progress.ToothPlacementRecord r in Rallato.PORep.Progress.ToothPlacementRecord.GetToothToothPlacementInfoForPatient(null, PatientId))
                rows.Add(r);
            var saved = Assert.Single(rows.FindAll(r => r.ToothNumber == (ERallatoToothNumber)33));
            Assert.Equal(moved.X, saved.X, 4);
            Assert.NotEqual(1.0, saved.U, 4);
            Assert.NotEqual(1.0, Assert.Single(rows.FindAll(r => r.ToothNumber == (ERallatoToothNumber)3)).U, 4);
        }

        [Fact]
        public void KeepsASavedRotationOfAToothThatIsMovedLater()
        {
            // Tooth 3 was turned at an earlier visit; the patient is opened and the tooth is only moved.
            new Rallato.PORep.Progress.ToothPlacementRecord { PatientId = PatientId, ToothNumber = (ERallatoToothNumber)3, X = -4.525, Y = 4.392, K = 0.6, U = 0.8 }.Insert();
            _mouth.OnInfoChanged(EInfoChangedReason.MovedTeeth);
            Point at = ScreenOf(Teeth[2][0].Location);
            HostButton("AdjustTeethBtn").PerformClick();  // moving teeth
            Drag(at);
            Vector3 moved = Teeth[2][0].Location;

            _mouth.OnInfoChanging();

            var tooth3 = new Rallato.PORep.Progress.ToothPlacementRecord(PatientId, (ERallatoToothNumber)3);
            Assert.Equal(moved.X, tooth3.X, 4);
            Assert.Equal(0.6, tooth3.K, 3);
            Assert.Equal(0.8, tooth3.U, 3);
        }

        [Fact]
        public void MovesAToothInTheArchAndKeepsItsPlaceForThePatient()
        {
            MeshObject crown = Teeth[2][0];
            Vector3 home = crown.Location;
            Point tooth3 = ScreenOf(home);
            HostButton("AdjustTeethBtn").PerformClick();  // charting -> moving teeth

            Mouse(_chart, "OnMouseDown", MouseButtons.Left, tooth3);
            for (int i = 1; i <= 4; i++)
                Mouse(_chart, "OnMouseMove", MouseButtons.Left, new Point(tooth3.X + 4 * i, tooth3.Y + 3 * i));
            Mouse(_chart, "OnMouseUp", MouseButtons.Left, new Point(tooth3.X + 16, tooth3.Y + 12));
            Vector3 moved = crown.Location;
            Assert.True(moved.X > home.X && moved.Y < home.Y);
            Assert.Equal(moved, Teeth[2][1].Location);

            // Before the mouth changes, the placements are written for the patient; another chart
            // that opens the patient puts the tooth where it was moved to.
            _mouth.OnInfoChanging();
            using (var other = new Form())
            {
                other.Show();
                var chart = new Teeth3DControl(other, EEngineFlavor.Arch) { Dock = DockStyle.Fill };
                other.Controls.Add(chart);
                var mouth = new ChartMouthFilter { Patient = new Patient { PatientId = PatientId } };
                chart.Mouth = mouth;
                var graph = (ArrayList)typeof(View).GetField("m_sceneGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart.gWorld.TheView);
                Vector3 reopened = ((toothGroup)graph[0])[2][0].Location;
                Assert.Equal(moved.X, reopened.X, 4);
                Assert.Equal(moved.Y, reopened.Y, 4);
            }
        }
    }
}
