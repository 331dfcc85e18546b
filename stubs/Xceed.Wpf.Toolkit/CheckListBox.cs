// Stands in for Xceed.Wpf.Toolkit.CheckListBox (Extended WPF Toolkit), which no registry serves: a list
// whose items carry check boxes. The checked items are its SelectedItems, and checking or unchecking an
// item raises ItemSelectionChanged for it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit;

public class CheckListBox : ListBox
{
    public static readonly RoutedEvent ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
        "ItemSelectionChanged", RoutingStrategy.Bubble, typeof(ItemSelectionChangedEventHandler), typeof(CheckListBox));

    public CheckListBox()
    {
        SelectionMode = SelectionMode.Multiple;
        // Each item is drawn as a check box bound to its container's IsSelected, beside the item itself.
        FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
        check.SetBinding(ToggleButton.IsCheckedProperty,
            new Binding("IsSelected") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
        check.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
        FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
        row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        row.AppendChild(check);
        row.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
        Style itemStyle = new Style(typeof(ListBoxItem));
        itemStyle.Setters.Add(new Setter(TemplateProperty, new ControlTemplate(typeof(ListBoxItem)) { VisualTree = row }));
        ItemContainerStyle = itemStyle;
    }

    public event ItemSelectionChangedEventHandler ItemSelectionChanged
    {
        add { AddHandler(ItemSelectionChangedEvent, value); }
        remove { RemoveHandler(ItemSelectionChangedEvent, value); }
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
        base.OnSelectionChanged(e);
        foreach (object item in e.RemovedItems)
            RaiseEvent(new ItemSelectionChangedEventArgs(ItemSelectionChangedEvent, this, item, false));
        foreach (object item in e.AddedItems)
            RaiseEvent(new ItemSelectionChangedEventArgs(ItemSelectionChangedEvent, this, item, true));
    }
}
