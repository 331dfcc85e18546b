// Stands in for Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs and its handler (Extended WPF
// Toolkit), which no registry serves: the item of a CheckListBox that was checked or unchecked.
using System.Windows;

namespace Xceed.Wpf.Toolkit.Primitives;

public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

public class ItemSelectionChangedEventArgs : RoutedEventArgs
{
    public ItemSelectionChangedEventArgs(RoutedEvent routedEvent, object source, object item, bool isSelected)
        : base(routedEvent, source)
    {
        Item = item;
        IsSelected = isSelected;
    }

    public object Item { get; }

    public bool IsSelected { get; }

    protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
    {
        ((ItemSelectionChangedEventHandler)genericHandler)(genericTarget, this);
    }
}
