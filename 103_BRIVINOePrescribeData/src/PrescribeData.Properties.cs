/*
 * Builds the data layer for one product run: the constructor stores the command-line parameters,
 * picks a product-specific local data-access object from their Product value, creates an
 * Allscripts data object, then connects the local one. PartnerId maps the same Product value to a
 * fixed GUID.
 */
using System;

using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.Pelnero;
using BRIVINO.ePrescribe.Data.DorroNia;
using BRIVINO.ePrescribe.Data.EasyDental;
using BRIVINO.ePrescribe.Data.Specialty;

namespace BRIVINO.ePrescribe.Data
{
	public class PrescribeData
	{
		#region Public Member Variables

		public LocalData LocalData;
		public AllscriptsData AllscriptsData;

		#endregion

		#region Public Properties

		public CommandLineParameters CommandLine { get; set; }

		#endregion

		#region Constructors

		public PrescribeData(CommandLineParameters commandLineParms)
		{
			this.CommandLine = commandLineParms;

			// Only these four products get a local data object; any other value leaves LocalData
			// at its default of null.
			switch (this.CommandLine.Product)
			{
				case ProductType.Specialty:
					this.LocalData = new SpecialtyDAL();
					break;
				case ProductType.DorroNia:
					this.LocalData = new DorroNiaDAL();
					break;
				case ProductType.EasyDental:
					this.LocalData = new EasyDentalDAL();
					break;
				case ProductType.Pelnero:
					this.LocalData = new PelneroDAL();
					break;

			}

			this.AllscriptsData = new AllscriptsData();

			// Connect runs only after the product-specific object has been chosen.
			LocalData.Connect(commandLineParms);
		}

		#endregion

		#region Public Method

		/// <summary>
		/// Recomputed on every read from CommandLine.Product, so replacing CommandLine changes the
		/// result; unmatched products yield Guid.Empty.
		/// </summary>
		public Guid PartnerId
		{
			get
			{
				switch (this.CommandLine.Product)
				{
					case ProductType.Specialty:
						return new Guid("00000000-0000-0000-0000-000000000001");
					case ProductType.DorroNia:
						return new Guid("00000000-0000-0000-0000-000000000003");
					case ProductType.EasyDental:
						return new Guid("00000000-0000-0000-0000-000000000004");
					case ProductType.Pelnero:
						return new Guid("00000000-0000-0000-0000-000000000002");
					default:
						return Guid.Empty;
				}
			}
		}

		public OperatingMode OperatingMode { get; set; }

		#endregion
	}
}
