using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;
using System.CodeDom;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigGen.SourceModel
{
    /// <summary>
    /// Definition of the document for the instrument.
    /// </summary>
    [Export(typeof(ISoftFrontPanel))]
    public sealed class SoftFrontPanel : BaseSoftFrontPanel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SoftFrontPanel()
                : base(InstrumentFactory.UnlocalizedInstrumentName)
        {
        }
    }
}
