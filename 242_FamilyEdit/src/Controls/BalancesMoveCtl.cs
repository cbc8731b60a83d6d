using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FamilyEdit.Business;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;
using FamilyEdit.Presenters;

namespace FamilyEdit.Controls
{
	/// <summary>
	/// Wizard page where each family's balance is moved to the new family or kept, with the moved
	/// patients' provider balances; BalancesMoveCtlPresenter recalculates it on each choice.
	/// </summary>
	public class BalancesMoveCtl : UserControl, IBalancesMoveCtl
	{
		private readonly Label _whatToDoF1 = new Label { Text = "What do you want to do with the Family 1 balance?", AutoSize = true };
		private readonly RadioButton _f1Move = new RadioButton { Text = "Move balance to new family", AutoSize = true, Checked = true };
		private readonly RadioButton _f1Keep = new RadioButton { Text = "Keep balance on family", AutoSize = true };
		private readonly PictureBox _f1Info = new PictureBox { Width = 16, Height = 16 };
		private readonly Label _whatToDoF2 = new Label { Text = "What do you want to do with the Family 2 balance?", AutoSize = true };
		private readonly RadioButton _f2Move = new RadioButton { Text = "Move balance to new family", AutoSize = true, Checked = true };
		private readonly RadioButton _f2Keep = new RadioButton { Text = "Keep balance on family", AutoSize = true };
		private readonly PictureBox _f2Info = new PictureBox { Width = 16, Height = 16 };
		private readonly Label _providerBalances = new Label { AutoSize = true };
		private readonly Label _f1AfterMoving = new Label { AutoSize = true };
		private readonly Label _f1AfterEdit = new Label { AutoSize = true };
		private readonly Label _f2AfterMoving = new Label { AutoSize = true };
		private readonly Label _f2AfterEdit = new Label { AutoSize = true };
		private readonly CheckBox _showNewFamily = new CheckBox { Text = "Show the new family on exit", AutoSize = true };
		private readonly Button _defaults = new Button { Text = "Offsetting Adjustment Types...", AutoSize = true };
		private readonly ListView _moved = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly BalancesMoveCtlPresenter _presenter;
		private List<ProviderBalancesByPatientDto> _movedList = new List<ProviderBalancesByPatientDto>();

		public event EventHandler FamilyEditSetupEvent;
		public event EventHandler BalancesMoveCtlLoadEvent;
		public event EventHandler Family1MoveEvent;
		public event EventHandler Family2MoveEvent;
		public event EventHandler<FamilyEditEventArgs> LoadNewFamilyOnExitEvent;
		public event EventHandler<FamilyEditEventArgs> MoveFamily1BalanceToNewFamily;
		public event EventHandler<FamilyEditEventArgs> MoveFamily2BalanceToNewFamily;
		public event EventHandler DefaultOffsettingsSetEvent;

		public BalancesMoveCtl()
		{
			Dock = DockStyle.Fill;
			foreach (string column in new[] { "Name", "Balance", "Prov", "Family" })
				_moved.Columns.Add(column, 120);
			var f1 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
			f1.Controls.AddRange(new Control[] { _whatToDoF1, _f1Move, _f1Keep, _f1Info, _f1AfterMoving, _f1AfterEdit });
			var f2 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
			f2.Controls.AddRange(new Control[] { _whatToDoF2, _f2Move, _f2Keep, _f2Info, _f2AfterMoving, _f2AfterEdit });
			var top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 1, AutoSize = true };
			top.Controls.Add(f1);
			top.Controls.Add(f2);
			top.Controls.Add(_defaults);
			top.Controls.Add(_providerBalances);
			Controls.Add(_moved);
			Controls.Add(top);
			Controls.Add(_showNewFamily);
			_showNewFamily.Dock = DockStyle.Bottom;

			// The move event rebuilds the page (the wizard then takes both balances as moving), so
			// the radio buttons' choices are reported after it.
			_f1Move.CheckedChanged += (s, e) =>
			{
				Family1MoveEvent?.Invoke(this, EventArgs.Empty);
				MoveFamily1BalanceToNewFamily?.Invoke(this, new FamilyEditEventArgs(_f1Move.Checked));
				MoveFamily2BalanceToNewFamily?.Invoke(this, new FamilyEditEventArgs(_f2Move.Checked));
			};
			_f2Move.CheckedChanged += (s, e) =>
			{
				Family2MoveEvent?.Invoke(this, EventArgs.Empty);
				MoveFamily2BalanceToNewFamily?.Invoke(this, new FamilyEditEventArgs(_f2Move.Checked));
			};
			_showNewFamily.CheckedChanged += (s, e) => LoadNewFamilyOnExitEvent?.Invoke(this, new FamilyEditEventArgs(_showNewFamily.Checked));
			_defaults.Click += (s, e) => FamilyEditSetupEvent?.Invoke(this, EventArgs.Empty);

			_presenter = new BalancesMoveCtlPresenter(this);
			Load += (s, e) => BalancesMoveCtlLoadEvent?.Invoke(this, EventArgs.Empty);
		}

		public bool IsF1MoveBalanceToNewFamilyChecked => _f1Move.Checked;
		public bool IsF2MoveBalanceToNewFamilyChecked => _f2Move.Checked;
		public bool WhatToDoWithF1LblVisible { get => _whatToDoF1.Visible; set => _whatToDoF1.Visible = value; }
		public bool F1MoveBalanceToNewFamilyRBtnVisible { get => _f1Move.Visible; set => _f1Move.Visible = value; }
		public bool F1KeepBalanceOnNewFamilyRBtnVisible { get => _f1Keep.Visible; set => _f1Keep.Visible = value; }
		public bool Family1InfoPbxVisible { get => _f1Info.Visible; set => _f1Info.Visible = value; }
		public bool WhatToDoWithF2LblVisible { get => _whatToDoF2.Visible; set => _whatToDoF2.Visible = value; }
		public bool F2MoveBalanceToNewFamilyRBtnVisible { get => _f2Move.Visible; set => _f2Move.Visible = value; }
		public bool F2KeepBalanceOnNewFamilyRBtnVisible { get => _f2Keep.Visible; set => _f2Keep.Visible = value; }
		public bool Family2InfoPbxVisible { get => _f2Info.Visible; set => _f2Info.Visible = value; }

		public string ProviderBalancesLblText { get => _providerBalances.Text; set => _providerBalances.Text = value; }
		public string F1BalAfterMovingCurrentTransTotalLblText { get => _f1AfterMoving.Text; set => _f1AfterMoving.Text = value; }
		public string F1BalAfterFamEditTotalLblText { get => _f1AfterEdit.Text; set => _f1AfterEdit.Text = value; }
		public string F2BalAfterMovingCurrentTransTotalLblText { get => _f2AfterMoving.Text; set => _f2AfterMoving.Text = value; }
		public string F2BalAfterFamEditTotalLblText { get => _f2AfterEdit.Text; set => _f2AfterEdit.Text = value; }

		public List<ProviderBalancesByPatientDto> MovedPatientsTransactionsList
		{
			get => _movedList;
			set
			{
				_movedList = value ?? new List<ProviderBalancesByPatientDto>();
				_moved.Items.Clear();
				foreach (ProviderBalancesByPatientDto b in _movedList)
					_moved.Items.Add(new ListViewItem(new[] { b.Name, b.Balance, b.Prov, b.Family }));
			}
		}

		public void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList, IEnumerable<IPatientInfoDao> Family2InfoList, List<IPatientTileEllenia> Family1Mod, List<IPatientTileEllenia> Family2Mod, List<IFullDefDto> DefinitionTypesDto, string agingDate, bool areDefaultAdjustmentsSet)
		{
			_presenter.SetUnitOfWork(Family1InfoList, Family2InfoList, Family1Mod, Family2Mod, DefinitionTypesDto, agingDate, areDefaultAdjustmentsSet);
		}

		public void SetDefaultOffsetComplete()
		{
			DefaultOffsettingsSetEvent?.Invoke(this, EventArgs.Empty);
		}
	}
}
