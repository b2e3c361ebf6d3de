// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "bars" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]

namespace DevExpress.Xpf.Bars
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// Builds plain WPF menus, tool bars, a status bar and sliders from bar items and links
    /// declared in XAML: BarManager, once initialized, looks up each link's BarItemName in Items
    /// and binds the built control's header or content, IsEnabled, IsChecked or Value to the item,
    /// so item changes made later still show.
    /// </summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Carries nothing in this stub, whereas DevExpress's ItemClickEventArgs gives the clicked Item
    /// and Link.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public enum BarContainerType
    {
        Top,
        Bottom
    }

    public class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    /// <summary>
    /// Lays out its bars (main menu, tool bars, status bar) around its content in a DockPanel,
    /// once XAML has filled Items and Bars.
    /// </summary>
    public class BarManager : ContentControl
    {
        public BarManager()
        {
            Items = new List<BarItem>();
            Bars = new List<Bar>();
        }

        public List<BarItem> Items { get; }
        public List<Bar> Bars { get; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            foreach (BarItem item in Items)
            {
                item.Manager = this;
            }
            DockPanel panel = new DockPanel();
            foreach (Bar bar in Bars)
            {
                ItemsControl host = bar.IsMainMenu ? new Menu() : bar.IsStatusBar ? (ItemsControl)new StatusBar() : new ToolBar();
                bool bottom = bar.IsStatusBar || (bar.DockInfo != null && bar.DockInfo.ContainerType == BarContainerType.Bottom);
                DockPanel.SetDock(host, bottom ? Dock.Bottom : Dock.Top);
                AddEntries(host, bar.ItemLinks, bar.IsMainMenu);
                panel.Children.Add(host);
            }
            UIElement content = Content as UIElement;
            Content = panel;
            if (content != null)
            {
                panel.Children.Add(content);
            }
        }

        private void AddEntries(ItemsControl host, IEnumerable<BarItemLinkBase> links, bool menu)
        {
            foreach (BarItemLinkBase link in links)
            {
                BarItemLink named = link as BarItemLink;
                BarItem item = named == null ? null : Items.FirstOrDefault(i => i.Name == named.BarItemName);
                if (link is BarItemLinkSeparator)
                {
                    host.Items.Add(new Separator());
                }
                else if (item != null)
                {
                    host.Items.Add(menu ? CreateMenuEntry(item) : CreateBarEntry(item));
                }
            }
        }

        private FrameworkElement CreateMenuEntry(BarItem item)
        {
            MenuItem entry = new MenuItem();
            Bind(entry, HeaderedItemsControl.HeaderProperty, item, "Content");
            Bind(entry, IsEnabledProperty, item, "IsEnabled");
            BarSubItem sub = item as BarSubItem;
            if (sub != null)
            {
                AddEntries(entry, sub.ItemLinks, true);
                return entry;
            }
            if (item is BarCheckItem)
            {
                Bind(entry, MenuItem.IsCheckedProperty, item, "IsChecked");
            }
            // The command enables the entry through its CanExecute; the work is done by ItemClick.
            entry.Command = item.Command;
            entry.Click += (sender, e) => item.OnClick();
            return entry;
        }

        private FrameworkElement CreateBarEntry(BarItem item)
        {
            FrameworkElement entry;
            BarEditItem edit = item as BarEditItem;
            if (edit != null)
            {
                entry = new Slider { Width = edit.EditWidth, VerticalAlignment = VerticalAlignment.Center };
                Bind(entry, Slider.ValueProperty, item, "EditValue");
            }
            else if (item is BarStaticItem)
            {
                entry = new ContentControl();
                Bind(entry, ContentControl.ContentProperty, item, "Content");
                entry.MouseLeftButtonUp += (sender, e) => item.OnClick();
            }
            else
            {
                Button button = new Button { Command = item.Command };
                Bind(button, ContentControl.ContentProperty, item, "Content");
                button.Click += (sender, e) => item.OnClick();
                entry = button;
            }
            Bind(entry, IsEnabledProperty, item, "IsEnabled");
            return entry;
        }

        private static void Bind(FrameworkElement target, DependencyProperty property, BarItem source, string path)
        {
            target.SetBinding(property, new Binding(path) { Source = source });
        }
    }

    public class Bar : DependencyObject
    {
        public Bar()
        {
            ItemLinks = new List<BarItemLinkBase>();
        }

        public string Caption { get; set; }
        public bool IsMainMenu { get; set; }
        public bool IsStatusBar { get; set; }
        /// <summary>
        /// UseWholeRow and Caption are never read in this stub; each bar becomes a plain Menu,
        /// StatusBar or ToolBar docked at top or bottom, whereas in DevExpress UseWholeRow makes
        /// the bar take its whole row.
        /// </summary>
        public bool UseWholeRow { get; set; }
        public BarDockInfo DockInfo { get; set; }
        public List<BarItemLinkBase> ItemLinks { get; }
    }

    /// <summary>
    /// Not a control itself: BarManager builds a menu entry, button, text or slider for each link
    /// to it. A FrameworkContentElement so that x:Name sets Name, which links look up.
    /// </summary>
    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(BarItem));

        internal BarManager Manager;

        public event ItemClickEventHandler ItemClick;

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public ICommand Command { get; set; }

        internal virtual void OnClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
    }

    /// <summary>
    /// Checked items that share a non-zero GroupIndex are exclusive.
    /// </summary>
    public class BarCheckItem : BarItem
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(BarCheckItem), new PropertyMetadata(false, OnIsCheckedChanged));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public int GroupIndex { get; set; }

        internal override void OnClick()
        {
            IsChecked = GroupIndex != 0 || !IsChecked;
            base.OnClick();
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarCheckItem item = (BarCheckItem)d;
            if (!item.IsChecked || item.GroupIndex == 0 || item.Manager == null)
            {
                return;
            }
            foreach (BarCheckItem other in item.Manager.Items.OfType<BarCheckItem>())
            {
                if (other != item && other.GroupIndex == item.GroupIndex)
                {
                    other.IsChecked = false;
                }
            }
        }
    }

    /// <summary>
    /// Shown as a Slider (the only editor the program uses) bound both ways to EditValue.
    /// </summary>
    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem));

        public BarEditItem()
        {
            EditWidth = double.NaN;
        }

        public double EditWidth { get; set; }
        /// <summary>
        /// EditSettings is ignored in this stub, so every BarEditItem becomes a Slider, whereas
        /// DevExpress builds the editor that EditSettings describes.
        /// </summary>
        public object EditSettings { get; set; }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new List<BarItemLinkBase>();
        }

        public List<BarItemLinkBase> ItemLinks { get; }
    }

    public abstract class BarItemLinkBase
    {
    }

    public class BarItemLinkSeparator : BarItemLinkBase
    {
    }

    public class BarItemLink : BarItemLinkBase
    {
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarItemLink
    {
    }

    public class BarSubItemLink : BarItemLink
    {
    }

    public class BarStaticItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }
}
