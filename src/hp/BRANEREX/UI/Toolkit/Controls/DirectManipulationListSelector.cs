using System;
using System.Windows.Controls;

namespace hp.BRANEREX.UI.Toolkit.Controls
{
    /// <summary>
    /// The toolkit's own selection event data; the selection itself is read from the selector.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>
    /// A list whose selection is reported through the toolkit's SelectedItemChanged event, with the
    /// selector as the sender.
    /// </summary>
    public class DirectManipulationListSelector : ListBox
    {
        public event SelectionChangedEventHandler SelectedItemChanged;

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChangedEventHandler selectedItemChanged = SelectedItemChanged;
            if (selectedItemChanged != null)
            {
                selectedItemChanged(this, new SelectionChangedEventArgs());
            }
        }
    }
}
