// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "grid" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A DataGrid with single-row selection; the selected row is the view's focused row.
    /// </summary>
    public class GridControl : DataGrid
    {
        private TableView view;

        public GridControl()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            SelectionMode = DataGridSelectionMode.Single;
        }

        public TableView View
        {
            get { return view; }
            set
            {
                view = value;
                view.Owner = this;
                IsReadOnly = !view.AllowEditing;
            }
        }

        // The rows raise no change notifications, so the program asks for a re-read.
        public void RefreshData()
        {
            Items.Refresh();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (view != null)
            {
                view.RaiseFocusedRowChanged();
            }
        }
    }

    /// <summary>
    /// A read-only text column bound one way to the row's FieldName property.
    /// </summary>
    public class GridColumn : DataGridTextColumn
    {
        private string fieldName;

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                Binding = new Binding(value) { Mode = BindingMode.OneWay };
            }
        }
    }

    public class TableView : DependencyObject
    {
        private bool allowEditing = true;

        internal GridControl Owner;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public bool AllowEditing
        {
            get { return allowEditing; }
            set
            {
                allowEditing = value;
                if (Owner != null)
                {
                    Owner.IsReadOnly = !value;
                }
            }
        }

        // Has no effect: the plain grid has no group panel.
        public bool ShowGroupPanel { get; set; }

        public int FocusedRowHandle
        {
            get { return Owner != null ? Owner.SelectedIndex : -1; }
            set
            {
                if (Owner != null)
                {
                    Owner.SelectedIndex = value;
                }
            }
        }

        internal void RaiseFocusedRowChanged()
        {
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
        }
    }
}
