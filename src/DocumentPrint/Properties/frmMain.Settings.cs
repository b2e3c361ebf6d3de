using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace DocumentPrint.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings: ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Office2007Black")]
        public string AppTheme
        {
            [DebuggerNonUserCode]
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            get
            {
                return (string)this[ResourceStrings.StringTable.gUFqCGlKTp(7358)];
            }

            [DebuggerNonUserCode]
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            set 
            {
                this[ResourceStrings.StringTable.gUFqCGlKTp(7358)] = (object)value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public double OffsetX
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            [DebuggerNonUserCode]
            get
            {
                return (double)this[ResourceStrings.StringTable.gUFqCGlKTp(7378)];
            }
            set
            {
                this[ResourceStrings.StringTable.gUFqCGlKTp(7378)] = (object)value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public double OffsetY
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            [DebuggerNonUserCode]
            get
            {
                return (double)this[ResourceStrings.StringTable.gUFqCGlKTp(7396)];
            }
            [DebuggerNonUserCode]
            set
            {
                this[ResourceStrings.StringTable.gUFqCGlKTp(7396)] = (object)value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("Yes")]
        public string Listen
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            [DebuggerNonUserCode]
            get
            {
                return (string)this[ResourceStrings.StringTable.gUFqCGlKTp(7414)];
            }
            [DebuggerNonUserCode]
            set 
            {
                this[ResourceStrings.StringTable.gUFqCGlKTp(7414)] = (object)value;
            }
        }

        [DefaultSettingValue("8086")]
        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string ListenPort
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            [DebuggerNonUserCode]
            get
            {
                return (string)this[ResourceStrings.StringTable.gUFqCGlKTp(7430)];
            }
            [DebuggerNonUserCode]
            set
            {
                this[ResourceStrings.StringTable.gUFqCGlKTp(7430)] = (object)value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public Settings()
        {
        }


        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
            get
            {
                return defaultInstance;
            }
        }
    }
}
