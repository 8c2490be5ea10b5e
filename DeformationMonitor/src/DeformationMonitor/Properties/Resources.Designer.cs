namespace DeformationMonitor.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DeformationMonitor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string msgConfirmDelete {
            get {
                return ResourceManager.GetString("msgConfirmDelete");
            }
        }
        
        internal static string msgNOselecteditem {
            get {
                return ResourceManager.GetString("msgNOselecteditem");
            }
        }
        
        internal static string strNotice {
            get {
                return ResourceManager.GetString("strNotice");
            }
        }
    }
}
