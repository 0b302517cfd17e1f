/*
 * Presents the instrument's bitfile attribute in a header as a set of checkable options. The
 * constructor builds an enum view model attribute from the memento's bitfile attribute and hands
 * that attribute's action lists to the instrument view model. It then wraps each supported value
 * in a CheckableEnumValue. Every option reads and writes the one shared attribute through its
 * string value. Visibility needs the custom-bitfile feature toggle and more than one option, and
 * editing needs standalone mode with a local server.
 */
using NationalInstruments;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#nullable enable

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "internal type")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "internal type")]
    internal sealed class CustomHeaderViewModel : BaseInstrumentHeaderViewModel
    {
        /// <summary>
        /// Kept so BitfileEnabled reads the monitor mode, debug status and server values as they
        /// stand each time it is evaluated.
        /// </summary>
        private readonly IInstrumentMemento _memento;

        public CustomHeaderViewModel(InstrumentViewModel instrumentViewModel)
            : base(instrumentViewModel)
        {
            var instrument = instrumentViewModel.Instrument;
            _memento = instrumentViewModel.InstrumentMemento;

            var bitfileViewModelAttribute = _memento.BitfileAttribute.CreateEnumViewModelAttribute(instrument);
            AddAttributeActionLists(instrumentViewModel, bitfileViewModelAttribute);
            // Select is deferred, so each enumeration of BitfileOptions reruns the projection and
            // creates new CheckableEnumValue objects, including the Count() call in
            // BitfileVisible.
            BitfileOptions = bitfileViewModelAttribute.SupportedValuesAndInformation.Select(
                enumValueInfo => new CheckableEnumValue(enumValueInfo, bitfileViewModelAttribute));
        }

        public IEnumerable<CheckableEnumValue> BitfileOptions { get; }
        public double BitfileOptionsWeight => 1901;
        /// <summary>
        /// With the toggle on, one supported value keeps the options hidden, while two or more show
        /// them.
        /// </summary>
        public bool BitfileVisible => IFConvertersFeatureToggles.IsCustomBitfileSupportEnabled &&
            BitfileOptions.Count() > 1;

        /// <summary>
        /// Both checks must pass: the monitor mode must count as standalone for the current debug
        /// status, and the server must not be remote.
        /// </summary>
        public bool BitfileEnabled =>
            _memento.MonitorMode.CurrentValue.IsStandaloneMode(_memento.DebugStatus.CurrentValue) &&
            !_memento.Server.CurrentValue.IsRemote;

        private static void AddAttributeActionLists(IInstrumentViewModel instrumentViewModel, IViewModelAttribute viewModelAttribute)
        {
            foreach (var viewModelAttributeActionList in viewModelAttribute.CreateViewModelAttributeActionLists())
            {
                instrumentViewModel.AddAttributeActionList(viewModelAttributeActionList);
            }
        }

        /// <summary>
        /// View model for enum values UI representation.
        /// </summary>
        internal sealed class CheckableEnumValue : BaseViewModel
        {
            /// <summary>
            /// Every option built in one constructor shares this attribute, so checking one option
            /// changes what the others' IsChecked reports.
            /// </summary>
            private readonly IEnumViewModelAttribute _enumViewModelAttribute;

            /// <summary>
            /// Initializes a new instance of the <see cref="CheckableEnumValue"/> class.
            /// </summary>
            /// <param name="enumValueInformation">Enum value.</param>
            /// <param name="enumViewModelAttribute">View model attribute.</param>
            public CheckableEnumValue(IEnumValueInformation enumValueInformation, IEnumViewModelAttribute enumViewModelAttribute)
            {
                _enumViewModelAttribute = enumViewModelAttribute;

                // The value's string form serves both as the display name and as the key compared
                // against, and written to, the attribute.
                Name = enumValueInformation.ValueAsString;
            }

            /// <summary>
            /// Gets name of enum value associated with CheckableEnumValue.
            /// </summary>
            public string Name { get; }

            /// <summary>
            /// Get or sets value indicating whether enum value is checked.
            /// </summary>
            public bool IsChecked
            {
                get
                {
                    // An option is checked only while the attribute's current string equals its
                    // Name, so among distinct names at most one option reports true.
                    return _enumViewModelAttribute.CurrentValueAsString == Name;
                }

                // Only checking selects this value; unchecking, as when another option is checked,
                // leaves the attribute to that option.
                set
                {
                    if (value)
                    {
                        _enumViewModelAttribute.CurrentValueAsString = Name;
                    }

                    // Raised even when the value is false, so a bound control re-reads the getter
                    // and keeps showing checked if the attribute still holds this option's value.
                    NotifyPropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
