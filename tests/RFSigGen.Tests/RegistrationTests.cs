/*
 * Checks through reflection that the plug-in's export attributes point at string and image
 * resources that exist, and that usage logging records the generation mode by name. The first test
 * reads the attributes from the factory and document types, then resolves every string key and
 * image path against the assembly. The second test calls the logger once and searches the usages
 * recorded by the core event source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigGen;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.RFSigGen.SourceModel;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;
using Xunit;

namespace RFSigGen.Tests
{
    /// <summary>Job 10: the host finds the plug-in by its exports; usage logging.</summary>
    public class RegistrationTests
    {
        [Fact]
        public void ExportsNameStringsAndImagesThatResolve()
        {
            var factory = typeof(InstrumentFactory).GetCustomAttribute<ExportInstrumentFactoryAttribute>();
            var task = typeof(TaskDocumentType).GetCustomAttribute<ExportDocumentTypeAttribute>();
            var unified = typeof(UnifiedTaskDocumentType).GetCustomAttribute<ExportDocumentAndFileTypeAttribute>();

            // A resource table exposes each of its keys as a static property of that name.
            (Type Table, string Key)[] strings =
            {
                (factory.ResourceStringTableType, factory.InstrumentNameKey),
                (factory.ResourceStringTableType, factory.InstrumentDescriptionKey),
                (unified.NameResourceTableType, unified.NameResourceKey),
                (unified.FileNameResourceTableType, unified.FileNameResourceKey),
                (unified.FileExtensionResourceTableType, unified.FileExtensionResourceKey),
            };
            // Each key must name a public static property on its table that returns a non-null
            // value.
            Assert.All(strings, entry => Assert.NotNull(entry.Table.GetProperty(entry.Key, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)));

            // WPF keeps an assembly's resources in "<assembly>.g.resources", under lower-case paths.
            var assembly = factory.NineGridImageResourceType.Assembly;
            var name = assembly.GetName().Name;
            using var reader = new ResourceReader(assembly.GetManifestResourceStream(name + ".g.resources"));
            var resources = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
            // Each image URI must be a pack URI into this assembly; removing the prefix leaves the
            // resource path.
            var packUriPrefix = $"pack://application:,,,/{name};component/";
            var imageUris = new[] { task.SmallImageUri, task.LargeImageUri, unified.SmallImageUri, unified.LargeImageUri };
            Assert.All(imageUris, uri => Assert.StartsWith(packUriPrefix, uri));
            // The nine-grid icon entries are added as they stand, with no prefix to remove, and
            // every path is lower-cased before it is looked up among the resource names.
            Assert.All(imageUris.Select(uri => uri.Substring(packUriPrefix.Length)).Append(factory.NineGridSmallIconResource).Append(factory.NineGridLargeIconResource),
                path => Assert.Contains(path.ToLowerInvariant(), resources));
        }

        [Fact]
        public void GenerationModeIsLoggedByName()
        {
            RfsgCeipLogger.LogRfsgDebugControlGenerationMode(GenerationMode.Script);

            // The recorded usage must carry the debug control key, the ActiveMode category and the
            // mode's enum name as a string.
            Assert.Contains(CoreEventSource.Log.Usages, usage => usage.Key == RfsgCeipLogger.RfsgDebugControlKey
                && usage.Attributes.Contains(new KeyValuePair<string, object>(RfsgCeipLogger.DebugControlCategoryKey, nameof(RfsgCeipLogger.DebugControlCategory.ActiveMode)))
                && usage.Attributes.Contains(new KeyValuePair<string, object>(RfsgCeipLogger.DebugControlGenerationModeKey, nameof(GenerationMode.Script))));
        }
    }
}
