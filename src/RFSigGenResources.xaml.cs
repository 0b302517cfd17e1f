namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// This class contains methods to load a ResourceDictionary and a singleton that is used by the Instrument to reference the resources
    /// </summary>
    public partial class RFSigGenResources
    {
        /// <summary>
        /// Filled in lazily on first access. The check and assignment are not locked, so this
        /// relies on being reached from a single thread, such as the UI thread.
        /// </summary>
        private static RFSigGenResources _reference = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="RFSigGenResources"/> class.
        /// </summary>
        public RFSigGenResources()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static RFSigGenResources Instance
        {
            get
            {
                // Before the first access, no resource dictionary is loaded.
                if (_reference == null)
                {
                    _reference = new RFSigGenResources();
                }
                return _reference;
            }
        }
    }
}
