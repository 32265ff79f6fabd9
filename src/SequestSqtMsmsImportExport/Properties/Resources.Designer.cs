namespace SequestSqtMsmsImportExport.Properties {
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SequestSqtMsmsImportExport.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CouldNotCreateFile {
            get {
                return ResourceManager.GetString("CouldNotCreateFile", resourceCulture);
            }
        }
        
        internal static string CouldNotParse {
            get {
                return ResourceManager.GetString("CouldNotParse", resourceCulture);
            }
        }
        
        internal static string ImportSearchResults {
            get {
                return ResourceManager.GetString("ImportSearchResults", resourceCulture);
            }
        }
        
        internal static string LocusLineEncounteredBeforeMatchLine {
            get {
                return ResourceManager.GetString("LocusLineEncounteredBeforeMatchLine", resourceCulture);
            }
        }
        
        internal static string MatchLineEncounteredBeforeSpectrumLine {
            get {
                return ResourceManager.GetString("MatchLineEncounteredBeforeSpectrumLine", resourceCulture);
            }
        }
        
        internal static string NotEnoughEntriesInLine {
            get {
                return ResourceManager.GetString("NotEnoughEntriesInLine", resourceCulture);
            }
        }
        
        internal static string SqtFileFilter {
            get {
                return ResourceManager.GetString("SqtFileFilter", resourceCulture);
            }
        }
        
        internal static string UnrecognizedLineType {
            get {
                return ResourceManager.GetString("UnrecognizedLineType", resourceCulture);
            }
        }
        
        internal static string UnrecognizedSymbolInSequence {
            get {
                return ResourceManager.GetString("UnrecognizedSymbolInSequence", resourceCulture);
            }
        }
    }
}
