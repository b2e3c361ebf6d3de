namespace DocumentPrint
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public class frmOptions : Window, IComponentConnector
    {
        internal Button cmdCancel;
        internal Button cmdOK;
        private bool _contentLoaded;
        internal DevExpress.Xpf.Editors.SpinEdit SpinOffsetX;
        internal DevExpress.Xpf.Editors.SpinEdit SpinOffsetY;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public frmOptions()
        {
            this.InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            DocumentPrint.Properties.Settings.Default.OffsetX = (double) this.SpinOffsetX.Value;
            DocumentPrint.Properties.Settings.Default.OffsetY = (double) this.SpinOffsetY.Value;
            DocumentPrint.Properties.Settings.Default.Save();
            base.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frmOptions_Loaded(object sender, RoutedEventArgs e)
        {
            this.SpinOffsetX.Value = (decimal) DocumentPrint.Properties.Settings.Default.OffsetX;
            this.SpinOffsetY.Value = (decimal) DocumentPrint.Properties.Settings.Default.OffsetY;
        }

        [System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(ResourceStrings.StringTable.gUFqCGlKTp(20), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((frmOptions) target).Loaded += new RoutedEventHandler(this.frmOptions_Loaded);
                    return;

                case 2:
                    this.SpinOffsetX = (DevExpress.Xpf.Editors.SpinEdit) target;
                    return;

                case 3:
                    this.SpinOffsetY = (DevExpress.Xpf.Editors.SpinEdit) target;
                    return;

                case 4:
                    this.cmdOK = (Button) target;
                    this.cmdOK.Click += new RoutedEventHandler(this.cmdOK_Click);
                    return;

                case 5:
                    this.cmdCancel = (Button) target;
                    this.cmdCancel.Click += new RoutedEventHandler(this.cmdCancel_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
