// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "docking" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

namespace DevExpress.Xpf.Docking
{
    // Inside the namespace so that Grid means the WPF panel, not the DevExpress.Xpf.Grid namespace.
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    public class DockLayoutManager : ContentControl
    {
    }

    /// <summary>
    /// Lays its children out once, in a Grid of columns (Horizontal) or rows (Vertical) sized by
    /// each child's ItemWidth or ItemHeight.
    /// </summary>
    [ContentProperty("Items")]
    public class LayoutGroup : ContentControl
    {
        internal static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

        public LayoutGroup()
        {
            Items = new ObservableCollection<object>();
            ItemWidth = Star;
        }

        public ObservableCollection<object> Items { get; }
        public Orientation Orientation { get; set; }
        public GridLength ItemWidth { get; set; }
        public virtual int SelectedTabIndex { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Content = CreateView();
        }

        internal virtual UIElement CreateView()
        {
            Grid grid = new Grid();
            foreach (UIElement child in Items)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    LayoutGroup group = child as LayoutGroup;
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = group != null ? group.ItemWidth : Star });
                    Grid.SetColumn(child, grid.Children.Count);
                }
                else
                {
                    LayoutPanel panel = child as LayoutPanel;
                    grid.RowDefinitions.Add(new RowDefinition { Height = panel != null ? panel.ItemHeight : Star });
                    Grid.SetRow(child, grid.Children.Count);
                }
                grid.Children.Add(child);
            }
            return grid;
        }
    }

    /// <summary>
    /// Shows its DocumentPanels as the tabs of a TabControl that follows Items.
    /// </summary>
    public class DocumentGroup : LayoutGroup
    {
        private readonly TabControl tabs = new TabControl();

        public override int SelectedTabIndex
        {
            get { return tabs.SelectedIndex; }
            set { tabs.SelectedIndex = value; }
        }

        internal override UIElement CreateView()
        {
            tabs.ItemsSource = Items;
            return tabs;
        }
    }

    public class LayoutPanel : GroupBox
    {
        public LayoutPanel()
        {
            ItemHeight = LayoutGroup.Star;
        }

        public object Caption
        {
            get { return Header; }
            set { Header = value; }
        }

        public GridLength ItemHeight { get; set; }
        public bool AllowClose { get; set; }
        public bool AllowFloat { get; set; }
        public bool AllowHide { get; set; }
    }

    /// <summary>
    /// A tab of its DocumentGroup; the header shows CaptionImage and Caption.
    /// </summary>
    public class DocumentPanel : TabItem
    {
        private readonly Image image = new Image { MaxHeight = 16, Margin = new Thickness(0, 0, 4, 0) };
        private readonly ContentPresenter caption = new ContentPresenter();

        public DocumentPanel()
        {
            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(image);
            header.Children.Add(caption);
            Header = header;
        }

        public object Caption
        {
            get { return caption.Content; }
            set { caption.Content = value; }
        }

        public ImageSource CaptionImage
        {
            get { return image.Source; }
            set { image.Source = value; }
        }

        public UIElement Control
        {
            get { return Content as UIElement; }
        }

        public bool ShowCloseButton { get; set; }
        public bool AllowFloat { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowHide { get; set; }
        public bool AllowContextMenu { get; set; }
        public bool AllowClose { get; set; }
    }
}
