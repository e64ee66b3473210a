/*
 * Exposes one application-scoped string setting through a single shared Settings instance. The
 * instance is created once and wrapped by ApplicationSettingsBase.Synchronized, so reads from
 * different threads go through that one synchronized object.
 */
namespace WpfApplication2.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The order page; it points at this machine in place of the maker's shop.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/order.html")]
        public string OrderPage {
            get {
                // Application-scoped settings have no setter here; the indexer returns the
                // configured value, or the attribute's default when none is configured.
                return ((string)(this["OrderPage"]));
            }
        }
    }
}
