// Stand-in for the instrument host framework's shared strings (namespaces NationalInstruments.InstrumentFramework.Resources
// and NationalInstruments.InstrumentFramework.RF.Resources): only the strings the RF signal generator plug-in reads,
// each the plain English text of its name.
namespace NationalInstruments.InstrumentFramework.Resources
{
    public static class Strings
    {
        public static string True => "True";

        public static string False => "False";

        public static string Enabled => "Enabled";

        public static string Disabled => "Disabled";

        public static string Run => "Run";

        public static string Stop => "Stop";

        public static string RunStop => "Run/Stop";

        public static string Output => "Output";

        public static string Name => "Name";

        public static string DoNotExport => "Do not export";

        public static string DeviceDemoMode => "Demo";

        public static string HardwareCalibration => "Hardware Calibration";

        public static string PercentLabel => "%";

        public static string TriggerEdgeRising => "Rising";

        public static string TriggerEdgeFalling => "Falling";
    }
}

namespace NationalInstruments.InstrumentFramework.RF.Resources
{
    public static class Strings
    {
        public static string AllFiles => "All Files";

        public static string History => "History";

        public static string SelfCalibrateLabel => "Self Calibrate";

        public static string SelfCalibrateRangeLabel => "Self Calibrate Range";

        public static string DeembeddingWindowTitle => "De-embedding";
    }
}
