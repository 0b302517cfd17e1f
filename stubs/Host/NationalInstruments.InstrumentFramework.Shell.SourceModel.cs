// Stand-in for the instrument host framework's documents and soft front panels (namespace NationalInstruments.InstrumentFramework.Shell.SourceModel):
// only the types, members and export attributes the RF signal generator plug-in's document types and panel name.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.Shell.SourceModel
{
    /// <summary>A soft front panel the host can open for a document.</summary>
    public interface ISoftFrontPanel
    {
    }

    /// <summary>Base of a soft front panel.</summary>
    public abstract class BaseSoftFrontPanel : ISoftFrontPanel
    {
        protected BaseSoftFrontPanel(string name)
        {
        }
    }

    /// <summary>The service that initializes a document's envoy.</summary>
    public interface IInitializeEnvoy
    {
    }

    /// <summary>The service that describes a document in the project.</summary>
    public interface IProjectItemInfo
    {
    }

    /// <summary>The service that gives a project item's context menu entries.</summary>
    public interface IProjectItemProvideContextMenuItems
    {
    }

    /// <summary>Base of a task document that is not saved to a file.</summary>
    public abstract class BaseNonFileBackedTaskDocumentType
    {
    }

    /// <summary>Base of a task document that is saved to a file.</summary>
    public abstract class BaseUnifiedTaskDocumentType
    {
        /// <summary>The name of the soft front panel new documents of this type open.</summary>
        protected abstract string DefaultSoftFrontPanel { get; }
    }

    public abstract class BaseTaskInitializeEnvoyFactory
    {
    }

    public abstract class BaseUnifiedTaskInitializeEnvoyFactory
    {
    }

    public abstract class BaseUnifiedTaskProjectItemInfoFactory
    {
    }

    /// <summary>Exports a document type that is not saved to a file; keeps its images.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportDocumentTypeAttribute : ExportAttribute
    {
        public ExportDocumentTypeAttribute(Type resourceTableType, string modelDefinitionType, string nameResourceKey,
            string smallImageUri, string largeImageUri, string fileExtension)
            : base(typeof(object))
        {
            SmallImageUri = smallImageUri;
            LargeImageUri = largeImageUri;
        }

        public string SmallImageUri { get; }

        public string LargeImageUri { get; }

        public bool UserAddable { get; set; }

        public double Relevance { get; set; }
    }

    /// <summary>Exports a document type and its file type; keeps where its strings are, and its images.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportDocumentAndFileTypeAttribute : ExportAttribute
    {
        public ExportDocumentAndFileTypeAttribute(string modelDefinitionType,
            Type nameResourceTableType, string nameResourceKey,
            Type fileNameResourceTableType, string fileNameResourceKey,
            Type fileExtensionResourceTableType, string fileExtensionResourceKey,
            string smallImageUri, string largeImageUri)
            : base(typeof(object))
        {
            NameResourceTableType = nameResourceTableType;
            NameResourceKey = nameResourceKey;
            FileNameResourceTableType = fileNameResourceTableType;
            FileNameResourceKey = fileNameResourceKey;
            FileExtensionResourceTableType = fileExtensionResourceTableType;
            FileExtensionResourceKey = fileExtensionResourceKey;
            SmallImageUri = smallImageUri;
            LargeImageUri = largeImageUri;
        }

        public Type NameResourceTableType { get; }

        public string NameResourceKey { get; }

        public Type FileNameResourceTableType { get; }

        public string FileNameResourceKey { get; }

        public Type FileExtensionResourceTableType { get; }

        public string FileExtensionResourceKey { get; }

        public string SmallImageUri { get; }

        public string LargeImageUri { get; }

        public bool IncludeAllUsersTemplatesDirectory { get; set; }

        public bool CreateNewFileFromInternalTemplate { get; set; }

        public double Relevance { get; set; }

        public bool UserAddable { get; set; }

        /// <summary>The command line that opens a document; "{0}" stands for its path.</summary>
        public string LaunchDesignExperienceCommandLine { get; set; }

        public bool LabVIEWCompileMenu { get; set; }

        public bool ExpressVIs { get; set; }

        public bool CCompileMenu { get; set; }

        public bool CppCompileMenu { get; set; }

        public string SmallIconSpecifier { get; set; }

        public string LargeIconSpecifier { get; set; }
    }

    /// <summary>Exports a factory of the envoy service its argument names.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportEnvoyServiceFactoryAttribute : ExportAttribute
    {
        public ExportEnvoyServiceFactoryAttribute(Type serviceType)
            : base(typeof(object))
        {
        }
    }

    /// <summary>Names the model definition type an envoy service factory serves.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BindsToModelDefinitionTypeAttribute : Attribute
    {
        public BindsToModelDefinitionTypeAttribute(string modelDefinitionType)
        {
        }
    }

    /// <summary>Names a further interface an envoy service factory's service provides.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ProvidedInterfaceAttribute : Attribute
    {
        public ProvidedInterfaceAttribute(Type interfaceType)
        {
        }
    }
}
