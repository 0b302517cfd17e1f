/*
 * Shared names and lookup values for the RF signal generator. The tier-two settings window
 * identifier is the instrument name followed by " Settings".
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal static class Constants
    {
        public const string InstrumentName = "RF Signal Generator";
        public const string InstrumentSettingsTierTwoWindowIdentifier = InstrumentName + " Settings";
        public const int StartingPlotColorOffset = 6;

        //KeyValue pairs {"LoSourceAttributeValue","LoSourceAttributeDisplayString"}
        public static IDictionary<string, string> LOSourceEnumValuePairs => new Dictionary<string, string>
        {
            {"Onboard", Strings.Onboard},
            {"LO In", "LO In"},
            {"Secondary", Strings.Secondary},
            {"SG SA Shared", Strings.SGSAShared},
            {"Auto SG SA Shared", Strings.AutoSGSAShared},   
        };
    }
}
