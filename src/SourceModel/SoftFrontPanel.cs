using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Shell;
using NationalInstruments.InstrumentFramework.Shell.Envoys;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;
using NationalInstruments.InstrumentFramework.Shell.SourceModel.Envoys;
using NationalInstruments.ModelFramework;
using NationalInstruments.ProjectExplorer;
using NationalInstruments.SoftFrontPanel.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Envoys;
using NationalInstruments.SourceModel.Persistence;
using System.CodeDom;
using System.ComponentModel.Composition;
using NationalInstruments.VI.SourceModel.Envoys;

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
