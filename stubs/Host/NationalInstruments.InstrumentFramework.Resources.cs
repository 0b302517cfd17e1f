// Stand-in for the instrument host framework's shared strings (namespace NationalInstruments.InstrumentFramework.Resources):
// only the strings the RF signal generator plug-in reads, each the plain English text of its name.
namespace NationalInstruments.InstrumentFramework.Resources
{
    public static class Strings
    {
        public static string True => "True";

        public static string False => "False";

        public static string Enabled => "Enabled";

        public static string Disabled => "Disabled";
    }
}
