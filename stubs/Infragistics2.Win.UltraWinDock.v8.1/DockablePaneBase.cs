// Stand-in for Infragistics' DockablePaneBase: a keyed pane with a caption, a size and the
// closed and pinned states; every change asks its manager to lay the host out again.
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	public abstract partial class DockablePaneBase : KeyedSubObjectBase
	{
		private string text = string.Empty;
		private string textTab;
		private Size size = new Size(200, 200);
		private bool closed;
		private bool pinned = true;

		protected DockablePaneBase(string key, Guid internalId) : base(key)
		{
			InternalId = internalId == Guid.Empty ? Guid.NewGuid() : internalId;
		}

		/// <summary>Identifies the pane across saved layouts.</summary>
		internal Guid InternalId { get; }

		/// <summary>The group (or dock area) that holds the pane; null for a dock area.</summary>
		public DockableGroupPane Parent { get; internal set; }

		public virtual UltraDockManager Manager
		{
			get { return Parent?.Manager; }
		}

		public string Text
		{
			get { return text; }
			set { text = value ?? string.Empty; Changed(); }
		}

		/// <summary>The caption on the pane's tab; the Text when not set.</summary>
		public string TextTab
		{
			get { return string.IsNullOrEmpty(textTab) ? text : textTab; }
			set { textTab = value; Changed(); }
		}

		public Size Size
		{
			get { return size; }
			set { size = value; Changed(); }
		}

		/// <summary>Takes the size the user dragged the pane to, without laying out again.</summary>
		internal void SizeFromLayout(Size newSize)
		{
			size = newSize;
		}

		public bool Closed
		{
			get { return closed; }
			set { closed = value; Changed(); }
		}

		/// <summary>Shown when neither it nor a group above it is closed.</summary>
		public bool IsVisible
		{
			get { return !closed && (Parent == null || Parent.IsVisible); }
		}

		public bool Pinned
		{
			get { return pinned; }
			set { pinned = value; Changed(); }
		}

		public virtual DockedState DockedState
		{
			get { return Parent != null ? Parent.DockedState : DockedState.Docked; }
		}

		public void Pin()
		{
			Pinned = true;
		}

		/// <summary>An unpinned pane shrinks to a button on its area's edge that flies the pane out.</summary>
		public void Unpin()
		{
			Pinned = false;
		}

		/// <summary>Opens the pane and the groups above it.</summary>
		public void Show()
		{
			for (DockablePaneBase pane = this; pane != null; pane = pane.Parent)
				pane.closed = false;
			Changed();
			Manager?.OnPaneShownOrHidden(this, true);
		}

		public void Close()
		{
			Closed = true;
			Manager?.OnPaneShownOrHidden(this, false);
		}

		protected void Changed()
		{
			Manager?.RefreshLayout();
		}
	}
}
