// Stand-in for the instrument host framework's controls (namespace NationalInstruments.InstrumentFramework.Controls):
// only what the RF signal generator plug-in names.
using System;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>How a numeric text box steps its value.</summary>
    public enum NumericTextBoxInteractionModes
    {
        MaxDecimalAndAdaptiveStep
    }

    /// <summary>Makes a custom visual of a panel when the panel shows it.</summary>
    public sealed class CustomVisualFactory
    {
        public CustomVisualFactory(Func<FrameworkElement> createVisual)
        {
        }
    }

    /// <summary>Where a settings panel section leads in tier two.</summary>
    public interface ISettingsPanelGroupTierTwoInformation
    {
    }

    /// <summary>The panel resources the plug-in's views use.</summary>
    public sealed class InstrumentPanelsResources : ResourceDictionary
    {
        private static InstrumentPanelsResources _instance;

        private InstrumentPanelsResources()
        {
            Add("LeftmostCellStyle", new Style(typeof(FrameworkElement)));
            Add("RightmostCellStyle", new Style(typeof(FrameworkElement)));
            Add("TierTwoButtonStyle", new Style(typeof(System.Windows.Controls.Button)));
            Add("TierTwoControlWidth", 168.0);
            Add("TierTwoRowHeight", new GridLength(24));
        }

        public static InstrumentPanelsResources Instance => _instance ??= new InstrumentPanelsResources();
    }

    public static class TriggerConfigurationUtilities
    {
        /// <summary>A trigger source on the renamed device is renamed with it; the source list follows.</summary>
        public static bool TryUpdateTriggerSourceAttributeForRenamedDevice(IEnumAttribute<string> triggerSourceAttribute, string oldDeviceName, string newDeviceName)
        {
            var prefix = "/" + oldDeviceName + "/";
            string Rename(string source) => source.StartsWith(prefix, StringComparison.Ordinal) ? "/" + newDeviceName + "/" + source.Substring(prefix.Length) : source;

            var renamedPairs = triggerSourceAttribute.SupportedEnumValueInformationPairs.ToDictionary(pair => Rename(pair.Key), pair => pair.Value);
            var renamedValue = Rename(triggerSourceAttribute.CurrentValue);
            if (renamedValue == triggerSourceAttribute.CurrentValue && renamedPairs.Keys.SequenceEqual(triggerSourceAttribute.SupportedEnumValueInformationPairs.Keys))
            {
                return false;
            }

            triggerSourceAttribute.UpdateSupportedEnumValueInformationPairsAndValue(renamedPairs, renamedValue);
            return true;
        }
    }
}
