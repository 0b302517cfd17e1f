using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen.SourceModel
{
    /// <summary>
    /// Definition of a document type for the instrument
    /// </summary>
    [ExportDocumentType(typeof(Strings), InstrumentFactory.UnlocalizedInstrumentName, null,
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigGen.Plugin;component/resources/images/RFSigGen_16x16.png",
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigGen.Plugin;component/resources/images/RFSigGen_32x32.png", "",
        UserAddable = false,
        Relevance = InstrumentFactory.RelativeImportance)]
    public sealed class TaskDocumentType : BaseNonFileBackedTaskDocumentType
    {
    }

    #region TaskInitializeEnvoyFactory definition
    /// <summary>
    /// Defines how the document binds to its model.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IInitializeEnvoy))]
    [BindsToModelDefinitionType(InstrumentFactory.UnlocalizedInstrumentName)]
    public sealed class TaskInitializeEnvoyFactory : BaseTaskInitializeEnvoyFactory
    {
    }

    #endregion
}
