// Stand-in for Infragistics' DockAreaPane: a top-level group docked on one side of the host, or
// floating in a tool window.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinDock
{
	public class DockAreaPane : DockableGroupPane
	{
		private DockedLocation dockedLocation;
		private Point floatingLocation;

		public DockAreaPane(DockedLocation dockedLocation) : this(dockedLocation, Guid.Empty)
		{
		}

		public DockAreaPane(DockedLocation dockedLocation, Guid internalId) : base(string.Empty, internalId)
		{
			this.dockedLocation = dockedLocation;
		}

		internal UltraDockManager OwnerManager { get; set; }

		public override UltraDockManager Manager
		{
			get { return OwnerManager ?? base.Manager; }
		}

		/// <summary>The area this one is docked before (nearer the host's edge); empty for none.</summary>
		public Guid DockedBefore { get; set; }

		public DockedLocation DockedLocation
		{
			get { return dockedLocation; }
		}

		public Point FloatingLocation
		{
			get { return floatingLocation; }
			set { floatingLocation = value; Changed(); }
		}

		public override DockedState DockedState
		{
			get { return dockedLocation == DockedLocation.Floating ? DockedState.Floating : DockedState.Docked; }
		}

		/// <summary>Floats the area; at the given place when usePoint is set.</summary>
		public void Float(bool usePoint, Point location)
		{
			dockedLocation = DockedLocation.Floating;
			if (usePoint)
				floatingLocation = location;
			Changed();
		}

		public void Dock(DockedLocation location)
		{
			dockedLocation = location;
			Changed();
		}
	}
}
