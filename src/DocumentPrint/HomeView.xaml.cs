namespace DocumentPrint
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class HomeView : UserControl, IComponentConnector
    {
        private static int instanceCounter = 0;
        private bool _contentLoaded;
        internal DevExpress.Xpf.LayoutControl.LayoutGroup lgTitle;
        internal Image imgLogo;
        internal TextBlock txtTitle;
        internal TextBlock txtSubtitle;
        internal TextBlock txtContent;
        internal TextBlock txtWeb;
        private int adCount;
        private string adUrl;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HomeView()
        {
            this.adCount = 11;
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x68);
            this.InitializeComponent();
            int num = instanceCounter++ % this.adCount;
            switch (num)
            {
                case 0:
                    this.AD_Priterex();
                    return;

                case 1:
                    this.AD_ZhuanpanChoujiang();
                    return;

                case 2:
                    this.AD_GonggeChoujiang();
                    return;

                case 3:
                    this.AD_ZhaopianChoujiang();
                    return;

                case 4:
                    this.AD_HaomaChoujiang();
                    return;

                case 5:
                    this.AD_ChaojiYaohao();
                    return;

                case 6:
                    this.AD_TupianChoujiang();
                    return;

                case 7:
                    this.AD_ZadanChoujiang();
                    return;

                case 8:
                    this.AD_HuiyiQiandao();
                    return;

                case 9:
                    this.AD_ChaojiQiandao();
                    return;

                case 10:
                    this.AD_LaohujiChoujiang();
                    return;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_Priterex()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x68);
            this.lgTitle.Background = Brushes.DarkRed;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x9e);
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x68);
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(0xb6);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_ZhuanpanChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x1d2);
            this.lgTitle.Background = Brushes.DarkGreen;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(0x236), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x27a);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x28e);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x2b2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_GonggeChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x3c6);
            this.lgTitle.Background = Brushes.DarkBlue;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(1062), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x466);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x28e);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x47a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_ZhaopianChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(1430);
            this.lgTitle.Background = Brushes.DarkRed;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(1530), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(1598);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(1618);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(1638);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_HaomaChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x780);
            this.lgTitle.Background = Brushes.DarkGreen;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(0x7de), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(2076);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(1618);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x830);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_ChaojiYaohao()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x950);
            this.lgTitle.Background = Brushes.DarkBlue;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(2474), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x9e4);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x9f8);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(0xa08);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_TupianChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0xb2e);
            this.lgTitle.Background = Brushes.DarkRed;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(0xb8e), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(3022);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x28e);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(3042);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_ZadanChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0xd18);
            this.lgTitle.Background = Brushes.DarkGreen;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(3446), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(3508);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x28e);
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(3528);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_HuiyiQiandao()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(3842);
            this.lgTitle.Background = Brushes.DarkBlue;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(3932), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0xf96);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0xfaa);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(4030);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_ChaojiQiandao()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x109e);
            this.lgTitle.Background = Brushes.DarkGreen;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(0x10fa), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(4406);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(4426);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(4446);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AD_LaohujiChoujiang()
        {
            this.adUrl = ResourceStrings.StringTable.gUFqCGlKTp(0x1262);
            this.lgTitle.Background = Brushes.DarkBlue;
            BitmapImage img = new BitmapImage(new Uri(ResourceStrings.StringTable.gUFqCGlKTp(4804), UriKind.Relative));
            this.imgLogo.Source = img;
            this.txtTitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(4870);
            this.txtTitle.FontSize = 20.0;
            this.txtSubtitle.Text = ResourceStrings.StringTable.gUFqCGlKTp(0x28e);
            FontFamily family = new FontFamily(ResourceStrings.StringTable.gUFqCGlKTp(674));
            this.txtSubtitle.FontFamily = family;
            this.txtContent.Text = ResourceStrings.StringTable.gUFqCGlKTp(4892);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HomeView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(this.adUrl);
        }

        [System.Diagnostics.DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(ResourceStrings.StringTable.gUFqCGlKTp(5160), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((HomeView) target).MouseLeftButtonDown += new MouseButtonEventHandler(this.HomeView_MouseLeftButtonDown);
                    return;

                case 2:
                    this.lgTitle = (DevExpress.Xpf.LayoutControl.LayoutGroup) target;
                    return;

                case 3:
                    this.imgLogo = (Image) target;
                    return;

                case 4:
                    this.txtTitle = (TextBlock) target;
                    return;

                case 5:
                    this.txtSubtitle = (TextBlock) target;
                    return;

                case 6:
                    this.txtContent = (TextBlock) target;
                    return;

                case 7:
                    this.txtWeb = (TextBlock) target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
