/*
 * A WinForms view for editing families: two top-down panels of patient tiles, Family 1 and Family
 * 2, with Move, Merge, Set HofH, Undo All, Clear Selected and select-family buttons between them.
 * Each button click only raises a matching event. The presenter built in the constructor is handed
 * this view, and state comes back through the enabled/text properties, SetFormState and the
 * panel-data methods. Error providers put messages beside the button panels, and the HofH message
 * clears itself after a timer. Tiles are found by walking panel controls, so every child of a
 * family panel is expected to be a PatientTileCtl.
 */
using FamilyEdit.Interfaces;
using FamilyEdit.Presenters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FamilyEdit.Controls

{
	public partial class EditFamilyCtl : UserControl, IEditFamilyCtl
	{
		/// <summary>
		/// Loaded from an embedded resource in the constructor; it is null if loading failed.
		/// </summary>
		public Bitmap NoPatPhoto { get; set; }
		public Bitmap SelFamilyNoHover { get; set; }
		/// <summary>
		/// Swapped onto SelectFamily2Btn by the hover handlers below; SelFamilyNoHover is the
		/// resting image.
		/// </summary>
		public Bitmap SelFamilyHover { get; set; }
		public IEditFamilyCtlPresenter EditFamilyCtlPresenter { get; set; }
		/// <summary>
		/// InitializeComponent must run first because it creates the buttons and the timer. The
		/// designer starts the timer enabled, so Stop here keeps it idle until SetHofHErrorProvider
		/// starts it.
		/// </summary>
		public EditFamilyCtl()
		{
			InitializeComponent();

			NoPatPhoto = GetBmpFromResources("FamilyEdit.NoPhotoSmall.bmp");
			SelFamilyHover = GetBmpFromResources("FamilyEdit.SELPATFEMO.bmp");
			SelFamilyNoHover = GetBmpFromResources("FamilyEdit.SELPATFE.bmp");
			// Created after the bitmaps, so the presenter sees a fully built view.
			EditFamilyCtlPresenter = new EditFamilyCtlPresenter(this);
			HoHErrorTimer.Interval = 4000;
			HoHErrorTimer.Stop();
		}

		/// <summary>
		/// Forwards the unit of work to the presenter; the view itself keeps no reference to it.
		/// </summary>
		public void SetUnitOfWork(Data.IFamilyEditUnitOfWork unitOfWork)
		{
			EditFamilyCtlPresenter.SetUnitOfWork(unitOfWork);
		}
		#region Wirup View Event Queues as EventHandlers

		/// <summary>
		/// Raised with this control as sender; with no subscriber the null-conditional invoke does
		/// nothing.
		/// </summary>
		public event EventHandler MoveFamilyEvent;
		public event EventHandler LoadFamily2Event;
		public event EventHandler ClearFamily1SelectedTilesEvent;
		public event EventHandler ClearFamily2SelectedTilesEvent;
		public event EventHandler MergeFamiliesEvent;
		public event EventHandler UndoAllEvent;
		public event EventHandler SetHofHEvent;
		public event EventHandler OnFormLoadEvent;

		//Wire up View Event Queues to EventHandler Delegets

		private void SelectFamily2Btn_Click(object sender, EventArgs e)
		{
			LoadFamily2Event?.Invoke(this, e);
		}

		private void MoveFamilyBtn_Click(object sender, EventArgs e)
		{
			MoveFamilyEvent?.Invoke(this, e);
		}

		private void UndoAllBtn_Click(object sender, EventArgs e)
		{
			UndoAllEvent?.Invoke(this, e);
		}

		private void MergeBtn_Click(object sender, EventArgs e)
		{
			MergeFamiliesEvent?.Invoke(this, e);
		}

		private void ClearAllFamily1SelectionBtn_Click(object sender, EventArgs e)
		{
			ClearFamily1SelectedTilesEvent?.Invoke(this, e);
		}

		private void ClearAllFamily2SelectionBtn_Click(object sender, EventArgs e)
		{
			ClearFamily2SelectedTilesEvent?.Invoke(this, e);
		}
		private void SetFamily2HofH_Click(object sender, EventArgs e)
		{
			SetHofHEvent?.Invoke(this, e);
		}

		private void SetFamily2HofHBtn_Click(object sender, EventArgs e)
		{
			SetHofHEvent?.Invoke(this, e);
		}

		private void EditFamilyCtl_Load(object sender, EventArgs e)
		{
			OnFormLoadEvent?.Invoke(this, e);
		}
		#endregion

		#region Implementation IFormState

		public string Family2Label
		{
			get { return Family2Lbl.Text; }
			set { Family2Lbl.Text = value; }
		}
		/// <summary>
		/// Setters that enable a button also recolour it: ControlText on ScrollBar when enabled,
		/// GrayText on ControlLight when disabled, which matches the designer's starting colours.
		/// </summary>
		public bool Family1ClearAllEnabled
		{
			get { return ClearAllFamily1SelectionBtn.Enabled; }
			set
			{
				ClearAllFamily1SelectionBtn.Enabled = value;
				if (value)
				{
					ClearAllFamily1SelectionBtn.ForeColor = SystemColors.ControlText;
					ClearAllFamily1SelectionBtn.BackColor = SystemColors.ScrollBar;
				}
				else
				{
					ClearAllFamily1SelectionBtn.ForeColor = SystemColors.GrayText;
					ClearAllFamily1SelectionBtn.BackColor = SystemColors.ControlLight;
				}
			}
		}
		/// <summary>
		/// Only the text colour changes here, to ControlDark when disabled; the back colour is left
		/// as it was.
		/// </summary>
		public bool Family2ClearAllEnabled
		{
			get { return ClearAllFamily2SelectionBtn.Enabled; }
			set
			{
				ClearAllFamily2SelectionBtn.Enabled = value;
				if (!value)
				{
					ClearAllFamily2SelectionBtn.ForeColor = SystemColors.ControlDark;
				}
				else
				{
					ClearAllFamily2SelectionBtn.ForeColor = SystemColors.ControlText;
				}
			}
		}
		public bool Family2LoadBtnEnabled
		{
			get { return SelectFamily2Btn.Enabled; }
			set { SelectFamily2Btn.Enabled = value; }
		}
		public string MoveFamilyBtnText
		{
			get { return MoveFamilyBtn.Text; }
			set { MoveFamilyBtn.Text = value; }
		}
		public bool MoveFamilyBtnEnabled
		{
			get { return MoveFamilyBtn.Enabled; }
			set
			{
				MoveFamilyBtn.Enabled = value;
				if (value)
				{
					MoveFamilyBtn.ForeColor = SystemColors.ControlText;
					MoveFamilyBtn.BackColor = SystemColors.ScrollBar;
				}
				else
				{
					MoveFamilyBtn.ForeColor = SystemColors.GrayText;
					MoveFamilyBtn.BackColor = SystemColors.ControlLight;
				}
			}
		}
		public bool MergeBtnEnabled
		{
			get { return MergeBtn.Enabled; }
			set
			{
				MergeBtn.Enabled = value;
				if (value)
				{
					MergeBtn.ForeColor = SystemColors.ControlText;
					MergeBtn.BackColor = SystemColors.ScrollBar;
				}
				else
				{
					MergeBtn.ForeColor = SystemColors.GrayText;
					MergeBtn.BackColor = SystemColors.ControlLight;
				}
			}
		}
		public bool ResetBtnEnabled
		{
			get { return ResetBtn.Enabled; }
			set
			{
				ResetBtn.Enabled = value;
				if (value)
				{
					ResetBtn.ForeColor = SystemColors.ControlText;
					ResetBtn.BackColor = SystemColors.ScrollBar;
				}
				else
				{
					ResetBtn.ForeColor = SystemColors.GrayText;
					ResetBtn.BackColor = SystemColors.ControlLight;
				}
			}
		}

		public bool SetFamily2HoHEnabled
		{
			get { return SetFamily2HofHBtn.Enabled; }
			set
			{
				SetFamily2HofHBtn.Enabled = value;
				if (value)
				{
					SetFamily2HofHBtn.ForeColor = SystemColors.ControlText;
					SetFamily2HofHBtn.BackColor = SystemColors.ScrollBar;
				}
				else
				{
					SetFamily2HofHBtn.ForeColor = SystemColors.GrayText;
					SetFamily2HofHBtn.BackColor = SystemColors.ControlLight;
				}
			}
		}
		#endregion

		#region Form Control Up Down Events

		/// <summary>
		/// The designer wires MouseHover, not MouseEnter, to the other handler, so the hover image
		/// appears only after the system hover delay.
		/// </summary>
		private void SelectFamily2Btn_MouseLeave(object sender, EventArgs e)
		{
			SelectFamily2Btn.Image = SelFamilyNoHover;
			SelectFamily2Btn.BackColor = SystemColors.ControlLight;
		}

		private void SelectFamily2Btn_MouseEnter(object sender, EventArgs e)
		{
			SelectFamily2Btn.Image = SelFamilyHover;
			SelectFamily2Btn.BackColor = SystemColors.AppWorkspace;
		}

		#endregion
		#region Implementation IEditFamily

		public void SetFamily1PanelData(List<PatientTileCtl> patientList)
		{
			SetFamilyPanelData(Family1Panel, patientList);
		}
		public void SetFamily2PanelData(List<PatientTileCtl> patientList)
		{
			SetFamilyPanelData(Family2Panel, patientList);
		}
		/// <summary>
		/// Clears the panel first, then adds tiles in list order; with top-down flow, list order is
		/// display order. An empty list leaves the panel empty.
		/// </summary>
		public void SetFamilyPanelData(Panel _panel, List<PatientTileCtl> patientList)
		{
			_panel.Controls.Clear();
			foreach (PatientTileCtl ptctl in patientList)
			{
				_panel.Controls.Add(ptctl);
			}
		}
		public void SetFamily1PanelTilesCanSelect(bool canSelect)
		{
			SetFamilyPanelTilesCanSelect(Family1Panel, canSelect);
		}
		public void SetFamily2PanelTilesCanSelect(bool canSelect)
		{
			// Family 2 may not be loaded yet, so an empty panel is skipped.
			if (Family2Panel.Controls.Count > 0)
			{
				SetFamilyPanelTilesCanSelect(Family2Panel, canSelect);
			}
		}
		private void SetFamilyPanelTilesCanSelect(Panel _panel, bool canSelect)
		{
			// The foreach casts each child to PatientTileCtl, so any other control type in the
			// panel throws InvalidCastException.
			foreach (PatientTileCtl ptctl in _panel.Controls)
			{
				ptctl.Patient.CanSelect = canSelect;
				// Turning selection off also drops any current selection, so GetSelectedTiles
				// stops returning tiles the user can no longer change.
				if (!canSelect)
				{
					ptctl.Patient.IsSelected = false;
				}
			}
		}
		public void ClearFamily1SelectedTiles()
		{
			if (Family1Panel.Controls.Count > 0)
			{
				ClearFamilySelectedTiles(Family1Panel);
			}
		}
		public void ClearFamily2SelectedTiles()
		{
			if (Family2Panel.Controls.Count > 0)
			{
				ClearFamilySelectedTiles(Family2Panel);
			}
		}
		public void ClearFamilySelectedTiles(Panel _panel)
		{
			foreach (PatientTileCtl ptctl in _panel.Controls)
			{
				ptctl.ClearIsSelectedFlag();
			}
		}
		private List<PatientTileCtl> GetAllPatientTiles(FlowLayoutPanel panel)
		{
			List<PatientTileCtl> patientTiles = new List<PatientTileCtl>();

			foreach (PatientTileCtl ptctl in panel.Controls)
			{
				patientTiles.Add(ptctl);
			}
			return patientTiles;
		}

		public List<PatientTileCtl> GetFamily1SelectedTiles()
		{
			return GetSelectedTiles(Family1Panel);
		}
		public List<PatientTileCtl> GetFamily2SelectedTiles()
		{
			return GetSelectedTiles(Family2Panel);
		}

		/// <summary>
		/// Collects tiles whose patient is selected, in panel order.
		/// </summary>
		private List<PatientTileCtl> GetSelectedTiles(FlowLayoutPanel panel)
		{
			List<PatientTileCtl> patientTiles = new List<PatientTileCtl>();

			try
			{
				foreach (PatientTileCtl ptctl in panel.Controls)
				{
					if (ptctl.Patient.IsSelected) { patientTiles.Add(ptctl); }
				}
			}
			catch (Exception)
			{ }

			return patientTiles;
		}

		public void RemoveFamily1SelectedTiles(List<PatientTileCtl> patientTiles)
		{
			RemoveSelectedTiles(Family1Panel, patientTiles);
		}
		public void RemoveFamily2SelectedTiles(List<PatientTileCtl> patientTiles)
		{
			RemoveSelectedTiles(Family2Panel, patientTiles);
		}
		/// <summary>
		/// Tiles not contained in this panel are skipped, so removing a list that holds tiles from
		/// either side changes only this panel.
		/// </summary>
		private void RemoveSelectedTiles(FlowLayoutPanel panel, List<PatientTileCtl> patientTiles)
		{
			foreach (PatientTileCtl ptctl in patientTiles)
			{
				if (panel.Contains(ptctl))
				{
					panel.Controls.Remove(ptctl);
				}
			}
		}
		/// <summary>
		/// Goes through the colouring properties where they exist; Select Family 2 enable and the
		/// Move text are set on the controls directly.
		/// </summary>
		public void SetFormState(IFormStatusDto dto)
		{
			Family1ClearAllEnabled = dto.F1ClearAllEnabled;
			Family2ClearAllEnabled = dto.F2ClearAllEnabled;
			SelectFamily2Btn.Enabled = dto.F2SelectNewFamilyEnabled;
			MoveFamilyBtnEnabled = dto.MoveTilesEnabled;
			MoveFamilyBtn.Text = dto.MoveTilesText;
			MergeBtnEnabled = dto.MergeEnabled;
			ResetBtnEnabled = dto.ResetEnabled;
			SetFamily2HoHEnabled = dto.SetHofHEnabled;

		}

		/// <summary>
		/// Hides every editing control and all of Family 2, leaving the Family 1 label and panel
		/// visible. Nothing in this class makes these controls visible again.
		/// </summary>
		public void SetFormStateFinal()
		{
			ClearAllFamily1SelectionBtn.Visible = false;
			ClearAllFamily2SelectionBtn.Visible = false;
			SelectFamily2Btn.Visible = false;
			MoveFamilyBtn.Visible = false;
			MoveBtnPanel.Visible = false;
			MergeBtn.Visible = false;
			MergeBtnPanel.Visible = false;
			ResetBtn.Visible = false;
			SetFamily2HofHBtn.Visible = false;
			Family2Lbl.Visible = false;
			Family2Panel.Visible = false;
		}

		/// <summary>
		/// true clears the message and false shows it. The icon is attached to MergeBtnPanel rather
		/// than to the button. Clear removes every error this provider holds.
		/// </summary>
		public void SetMergeErrorProvider(string message, bool mergeBtnEnabled)
		{
			MergeErrorProvider.SetIconAlignment(MergeBtnPanel, ErrorIconAlignment.MiddleLeft);

			if (mergeBtnEnabled)
			{
				MergeErrorProvider.Clear();
			}
			else
			{
				MergeErrorProvider.SetError(MergeBtnPanel, message);
			}
		}

		public void SetMoveErrorProvider(string message, bool moveBtnEnabled)
		{
			MoveErrorProvider.SetIconAlignment(MoveBtnPanel, ErrorIconAlignment.MiddleLeft);

			if (moveBtnEnabled)
			{
				MoveErrorProvider.Clear();
			}
			else
			{
				MoveErrorProvider.SetError(MoveBtnPanel, message);
			}

		}

		/// <summary>
		/// Shares MoveBtnPanel with the move error but sits at MiddleRight, so both icons can show
		/// at once. This provider blinks at 350 ms, while the others never blink.
		/// </summary>
		public void SetOpenClaimErrorProvider(string message, bool moveBtnEnabled)
		{
			OpenClaimsErrorProvider.SetIconAlignment(MoveBtnPanel, ErrorIconAlignment.MiddleRight);

			if (moveBtnEnabled)
			{
				OpenClaimsErrorProvider.Clear();
			}
			else
			{
				OpenClaimsErrorProvider.SetError(MoveBtnPanel, message);
			}

		}

		/// <summary>
		/// The flag works the opposite way from the other providers: true shows the message and
		/// starts the timer, false clears it.
		/// </summary>
		public void SetHofHErrorProvider(string message, bool enabled)
		{
			HoHErrorProvider.SetIconAlignment(HoHErrorProviderPanel, ErrorIconAlignment.BottomRight);

			if (!enabled)
			{
				HoHErrorProvider.Clear();
			}
			else
			{
				HoHErrorProvider.SetError(HoHErrorProviderPanel, message);
				HoHErrorTimer.Start();
			}
		}

		/// <summary>
		/// With the 4000 ms interval, an HofH message shows for about four seconds and is then
		/// cleared through the false path.
		/// </summary>
		private void HoHErrorTimer_Tick(object sender, EventArgs e)
		{
			SetHofHErrorProvider("", false);
			HoHErrorTimer.Stop();
		}
		#endregion
		#region Image Helpers

		/// <summary>
		/// Names are manifest resource names, qualified by the namespace. A missing resource gives
		/// a null stream, and the Bitmap constructor then throws. That exception and any other is
		/// caught, so the caller gets null.
		/// </summary>
		public Bitmap GetBmpFromResources(string resource)
		{
			Assembly _assembly = Assembly.GetExecutingAssembly();
			Bitmap bmp = null;
			Stream imgStream = _assembly.GetManifestResourceStream(resource);
			try
			{
				bmp = new Bitmap(imgStream);
			}
			catch (Exception)
			{
				// I guess we'll let this one go.
			}
			return bmp;
		}

		#endregion
	}
}
