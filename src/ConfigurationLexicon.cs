using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Resources;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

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
