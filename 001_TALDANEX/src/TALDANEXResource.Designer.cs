namespace TALDANEX {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TALDANEXResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TALDANEX.TALDANEXResource", typeof(TALDANEXResource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Icon TALDANEXDefaultIcon {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("TALDANEXDefaultIcon")));
            }
        }
        
        internal static string OfflineActivationPublicKey {
            get {
                return ResourceManager.GetString("OfflineActivationPublicKey");
            }
        }
        
        internal static string TALDANEX_Offline_License {
            get {
                return ResourceManager.GetString("TALDANEX_Offline_License");
            }
        }
    }
}
