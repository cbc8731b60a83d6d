using System;
using System.Windows.Forms;

namespace Rallato.Controls.Presenter
{
    /// <summary>
    /// Panel for the snapshots of the current presentation that keeps track of
    /// which snapshot is selected.
    /// </summary>
    public class SnapshotsPane : Panel
    {
        /// <summary>
        /// Handlers receive null as the selected snapshot when the current one is toggled off.
        /// </summary>
        public delegate void SnapshotSelectedChangedHandler(Object o, Snapshot selectedSnapshot);

        public event SnapshotSelectedChangedHandler SnapshotSelectedChanged;
        private Snapshot selectedSnapshot;

        /// <summary>
        /// Sets which snapshot is selected.
        /// </summary>
        public Snapshot SelectedSnapshot
        {
            get => selectedSnapshot;
            set
            {
                // SelectSnapshot is called on the old snapshot before the comparison, so
                // reselecting the same snapshot goes through this call once and then clears the
                // field.
                if (selectedSnapshot != null)
                {
                    // Unselect the currently selected snapshot first.
                    selectedSnapshot.SelectSnapshot();
                    // Selecting the snapshot that is already selected acts as a toggle. The field
                    // ends up null and the event fires with null.
                    if (selectedSnapshot == value)
                    {
                        // Setting the same snapshot to selected will cause it to become unselected.
                        selectedSnapshot = null;
                        SnapshotSelectedChanged?.Invoke(this, selectedSnapshot);
                        return;
                    }
                }
                // Assigning null clears the current selection and fires the event with null.
                if (value != null)
                {
                    // One snapshot can only be selected at a time, so unselect the
                    // old one and set the new one to selected.
                    selectedSnapshot = value;
                    selectedSnapshot.SelectSnapshot();
                    SnapshotSelectedChanged?.Invoke(this, selectedSnapshot);
                }
                else if (selectedSnapshot != null)
                {
                    selectedSnapshot = null;
                    SnapshotSelectedChanged?.Invoke(this, selectedSnapshot);
                }
            }
        }

        /// <summary>
        /// Function to initialize all the components of the form.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SnapshotsPane()
        {
        }
    }
}
