using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Resources;
using NationalInstruments.Core;
using NationalInstruments.DAQmx.ModelFramework;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.Internal;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Shell;
using NationalInstruments.InstrumentFramework.Shell.SourceModel;
using NationalInstruments.ModelFramework;
using NationalInstruments.Restricted;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Envoys;
using NationalInstruments.Utility.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Defines the RF Signal Generator component level and session level configuration lexicon.
    /// </summary>
    public sealed class ConfigurationLexicon : BaseConfigurationLexicon
    {
        #region Resources

        /// <summary>
        /// The lexicon returns these literals as they are, not through a localized lookup.
        /// </summary>
        private const string LOSourceSpecificationKey = "LO Source Specification";
        /// <summary>
        /// This text doubles as the instrument category. Changing it changes the category the
        /// framework sees.
        /// </summary>
        private const string InstrumentCategoryKey = "RF Signal Generator";

        /// <summary>
        /// Gets the value for LOSourceSpecification.
        /// </summary>
        /// <value>The value for LOSourceSpecification.</value>
        public static string LOSourceSpecification => LOSourceSpecificationKey;

        #endregion Resources

        #region Core

        /// <inheritdoc />
        public override string InstrumentCategory => InstrumentCategoryKey;
        #endregion Core
    }
}
