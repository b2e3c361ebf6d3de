// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "navbar" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/navbar", "DevExpress.Xpf.NavBar")]

namespace DevExpress.Xpf.NavBar
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    public delegate void NavBarItemSelectingEventHandler(object sender, NavBarItemSelectingEventArgs e);

    public delegate void NavBarItemSelectedEventHandler(object sender, NavBarItemSelectedEventArgs e);

    /// <summary>
    /// The event data carries nothing here, while the library's selecting arguments also let a
    /// handler cancel the change; no handler can stop a selection in this stub.
    /// </summary>
    public class NavBarItemSelectingEventArgs : EventArgs
    {
    }

    public class NavBarItemSelectedEventArgs : EventArgs
    {
        public NavBarItemSelectedEventArgs(NavBarItem item)
        {
            Item = item;
        }

        public NavBarItem Item { get; }
    }

    public class NavigationPaneView
    {
        public event NavBarItemSelectingEventHandler ItemSelecting;
        public event NavBarItemSelectedEventHandler ItemSelected;

        internal void RaiseSelecting(object sender)
        {
            ItemSelecting?.Invoke(sender, new NavBarItemSelectingEventArgs());
        }

        internal void RaiseSelected(object sender, NavBarItem item)
        {
            ItemSelected?.Invoke(sender, new NavBarItemSelectedEventArgs(item));
        }
    }

    /// <summary>
    /// Shows its groups as the tabs of a TabControl, tab strip at the bottom; the selected tab is
    /// the active group, the first one until the user picks another.
    /// </summary>
    public class NavBarControl : ContentControl
    {
        private readonly TabControl tabs = new TabControl { TabStripPlacement = Dock.Bottom };

        public NavBarControl()
        {
            Groups = new ObservableCollection<NavBarGroup>();
            Groups.CollectionChanged += OnGroupsChanged;
            tabs.ItemsSource = Groups;
            Content = tabs;
        }

        public NavigationPaneView View { get; set; }
        public ObservableCollection<NavBarGroup> Groups { get; }

        public NavBarGroup ActiveGroup
        {
            get { return tabs.SelectedItem as NavBarGroup ?? Groups.FirstOrDefault(); }
        }

        public NavBarItem SelectedItem
        {
            get { return ActiveGroup != null ? ActiveGroup.SelectedItem : null; }
        }

        private void OnGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (NavBarGroup group in Groups)
            {
                group.Owner = this;
            }
        }
    }

    /// <summary>
    /// A tab holding a ListBox of its items. A change of selection, by the user or by code, raises
    /// the view's ItemSelecting while SelectedItem is still the old item, then ItemSelected.
    /// Removing the selected item clears the selection without events.
    /// </summary>
    public class NavBarGroup : TabItem
    {
        private readonly ListBox list = new ListBox();
        private NavBarItem selected;

        internal NavBarControl Owner;

        public NavBarGroup()
        {
            Items = new ObservableCollection<NavBarItem>();
            list.ItemsSource = Items;
            list.SelectionChanged += OnListSelectionChanged;
            Content = list;
        }

        public ObservableCollection<NavBarItem> Items { get; }

        public bool IsActive
        {
            get { return Owner != null && Owner.ActiveGroup == this; }
        }

        public NavBarItem SelectedItem
        {
            get { return selected; }
            set { list.SelectedItem = value; }
        }

        public int SelectedItemIndex
        {
            get { return Items.IndexOf(selected); }
            set { list.SelectedIndex = value; }
        }

        private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavBarItem item = (NavBarItem)list.SelectedItem;
            if (item == selected)
            {
                return;
            }
            if (item == null && !Items.Contains(selected))
            {
                selected = null;
                return;
            }
            NavigationPaneView view = Owner != null ? Owner.View : null;
            if (view != null)
            {
                view.RaiseSelecting(Owner);
            }
            selected = item;
            if (view != null)
            {
                view.RaiseSelected(Owner, item);
            }
        }
    }

    /// <summary>
    /// A ListBoxItem whose content is shown as text after ImageSource.
    /// </summary>
    public class NavBarItem : ListBoxItem
    {
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(NavBarItem));

        private static readonly DataTemplate ItemTemplate = CreateItemTemplate();

        public NavBarItem()
        {
            ContentTemplate = ItemTemplate;
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        private static DataTemplate CreateItemTemplate()
        {
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(MaxHeightProperty, 16.0);
            image.SetValue(MarginProperty, new Thickness(0, 0, 4, 0));
            image.SetBinding(Image.SourceProperty, new Binding("ImageSource")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(NavBarItem), 1)
            });
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(image);
            panel.AppendChild(text);
            return new DataTemplate { VisualTree = panel };
        }
    }
}
