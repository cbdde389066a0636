namespace CyveNix {
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class Globals {
        private static ThisAddIn _ThisAddIn;
        internal static ThisAddIn ThisAddIn {
            get {
                return _ThisAddIn;
            }
            set {
                if ((_ThisAddIn == null)) {
                    _ThisAddIn = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
