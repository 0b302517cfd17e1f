// Stand-in for the instrument host framework's de-embedding namespace: only what the RF signal generator plug-in
// names. The de-embedding tables themselves are loaded by the driver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RF.Deembedding
{
    /// <summary>De-embedding driver calls.</summary>
    public interface IDeembeddingOperations
    {
        void LoadDeembeddingTableFromFile(DeembeddingParameters deembeddingParameters, string source);
    }

    /// <summary>What de-embedding a device offers.</summary>
    public interface IDeembeddingCapabilities
    {
        bool DeembeddingSupported { get; }
    }

    /// <summary>A de-embedding table file and the port it applies to.</summary>
    public sealed class DeembeddingParameters
    {
        public DeembeddingParameters(string filePath, string tableName, string port)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }

    /// <summary>The de-embedding settings of a channel.</summary>
    public interface IDeembeddingConfiguration
    {
        IDeembeddingConfiguration Duplicate();

        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        IEnumerable<IAttribute> GetAttributesCausingLayoutChange();

        void Query(InstrumentFramework.IDriverOperations driverOperations, string source, string port, bool queryDesired);
    }

    /// <summary>The tables themselves live in the driver, so the channel keeps no de-embedding attribute.</summary>
    public sealed class DeembeddingConfiguration : IDeembeddingConfiguration
    {
        public DeembeddingConfiguration(IDeembeddingCapabilities capabilities)
        {
        }

        public IDeembeddingConfiguration Duplicate() => (IDeembeddingConfiguration)MemberwiseClone();

        public IEnumerable<IAttribute> CollectSynchronizedAttributes() => Enumerable.Empty<IAttribute>();

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange() => Enumerable.Empty<IAttribute>();

        public void Query(InstrumentFramework.IDriverOperations driverOperations, string source, string port, bool queryDesired)
        {
        }
    }

    /// <summary>The panel's de-embedding button and settings.</summary>
    public class DeembeddingConfigurationViewModel
    {
        public DeembeddingConfigurationViewModel(IDeembeddingConfiguration configuration, Action<DeembeddingParameters, string> loadDeembeddingTableFromFile,
                                                 IInstrumentViewModel instrumentViewModel, IEnumAttribute<string> source, IPinMapService pinMapService)
        {
        }

        public FrameworkElement DeembeddingButton => new Button { Content = "De-embedding" };

        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists() => Enumerable.Empty<IViewModelAttributeActionList>();

        public IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectDeembeddingTierTwoCommandSources()
            => Enumerable.Empty<InstrumentPanelsAuxiliaryTierTwoCommandSource>();

        public void AddTierTwoViewModelAttributes(ITierTwoViewModelAttributeBuilder builder, IEnumAttribute<string> port)
        {
        }

        /// <summary>The de-embedding settings of the port, as a tier-two item.</summary>
        public IInstrumentPanelsTierTwoListItem CreateDeembeddingTierTwoListItem(IEnumAttribute<string> port)
            => InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem("De-embedding", "Deembedding", () =>
            {
                var builder = new TierTwoViewModelAttributeBuilder(null);
                AddTierTwoViewModelAttributes(builder, port);
                return builder.ViewModelAttributes;
            });
    }
}
