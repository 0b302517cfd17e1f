/*
 * Registers the instrument's framework-managed document and file type through export attributes
 * whose arguments come from the private constants below. ModelIdentifier is the link between the
 * parts: the document type exports under it, and both envoy factories bind to it with
 * BindsToModelDefinitionType, one for initialization and one for project item info. Changing that
 * identifier therefore changes the binding for all three types together.
 */
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen.SourceModel
{
    /// <summary>
    /// Document that will be managed by the framework.
    /// </summary>
    [ExportDocumentAndFileType(ModelIdentifier,
        typeof(Strings),
        NameResourceKey,
        typeof(Strings),
        FileNameResourceKey,
        typeof(NationalInstruments.InstrumentFramework.Document.Resources.Strings),
        "FileExtensionName",
        SmallImageUri,
        LargeImageUri,
        IncludeAllUsersTemplatesDirectory = true,
        CreateNewFileFromInternalTemplate = true,
        Relevance = InstrumentFactory.RelativeImportance,
        UserAddable = false,
        LaunchDesignExperienceCommandLine = "openDocument {0}",
        LabVIEWCompileMenu = false,
        ExpressVIs = true,
        CCompileMenu = true,
        CppCompileMenu = true,
        SmallIconSpecifier = SmallImageUri,
        LargeIconSpecifier = LargeImageUri)]
    [PartMetadata("ExportIdentifier", "{3F307A96-58ED-4125-97E8-D7CFA41B8AA4}")]
    public sealed class UnifiedTaskDocumentType : BaseUnifiedTaskDocumentType
    {
        /// <summary>
        /// Resource key for the display name, looked up in the Strings table that the attribute
        /// pairs with it.
        /// </summary>
        private const string NameResourceKey = "RFSigGen";
        /// <summary>
        /// Key in the same Strings table for the default file name of new documents.
        /// </summary>
        private const string FileNameResourceKey = "RFSigGenDefaultFileName";
        /// <summary>
        /// WPF pack URI into the plugin assembly's images folder; it is used both as the small
        /// image and as SmallIconSpecifier.
        /// </summary>
        private const string SmallImageUri = "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigGen.Plugin;component/resources/images/RFSigGen_16x16.png";
        /// <summary>
        /// Same pattern as the small image URI, used for both the large image and
        /// LargeIconSpecifier.
        /// </summary>
        private const string LargeImageUri = "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigGen.Plugin;component/resources/images/RFSigGen_32x32.png";

        /// <summary>
        /// The unique model type identifier (do not localize)
        /// </summary>
        public const string ModelIdentifier = "NationalInstruments.InstrumentFramework.RFSigGen.SourceModel." + nameof(UnifiedTaskDocumentType);

        /// <summary>
        /// Returns the same instrument name that SoftFrontPanel passes to its base constructor, so
        /// both must keep using InstrumentFactory.UnlocalizedInstrumentName to stay matched.
        /// </summary>
        protected override string DefaultSoftFrontPanel => InstrumentFactory.UnlocalizedInstrumentName;
    }

    #region UnifiedTaskInitializeEnvoyFactory definition
    /// <summary>
    /// Defines how the document binds to its model.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IInitializeEnvoy))]
    [BindsToModelDefinitionType(UnifiedTaskDocumentType.ModelIdentifier)]
    public sealed class UnifiedTaskInitializeEnvoyFactory : BaseUnifiedTaskInitializeEnvoyFactory
    {
    }
    #endregion

    #region UnifiedTaskProjectItemInfoFactory definition
    /// <summary>
    /// Defines binds to the model's project item info;
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IProjectItemInfo))]
    [ProvidedInterface(typeof(IProjectItemProvideContextMenuItems))]
    [BindsToModelDefinitionType(UnifiedTaskDocumentType.ModelIdentifier)]
    public sealed class UnifiedTaskProjectItemInfoFactory : BaseUnifiedTaskProjectItemInfoFactory
    {
    }
    #endregion
}
