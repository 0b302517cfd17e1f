namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Common constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Represents the default channel context.
        /// </summary>
        public const string EmptyContextSpecifier = "";

        /// <summary>
        /// Represents the value "Do not export" (for use with RTSI and other terminals export).
        /// </summary>
        public const string DoNotExport = "Do not export";

        /// <summary>
        /// Represents the value "CLK IN" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string ClockIn = "CLK IN";

        /// <summary>
        /// Represents the value "CLK OUT" (for use with RTSI and PXI terminals).
        /// </summary>
        /// <remarks>Also known as timebase output</remarks>
        public const string ClockOut = "CLK OUT";

        /// <summary>
        /// Represents the value "Onboard clock" (for use with reference sources).
        /// </summary>
        public const string OnboardClock = "Onboard clock";

        /// <summary>
        /// Represents the value "REF IN" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string ReferenceIn = "REF IN";

        /// <summary>
        /// Represents the value "REF IN2" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string ReferenceIn2 = "REF IN2";

        /// <summary>
        /// Represents the value "REF OUT" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string ReferenceOut = "REF OUT";

        /// <summary>
        /// Represents the value "REF OUT2" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string ReferenceOut2 = "REF OUT2";

        /// <summary>
        /// Represents the value "PXI_CLK" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXIClock = "PXI_CLK";

        /// <summary>
        /// Represents the value "PXI_ClkMaster" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXIClockMaster = "PXI_ClkMaster";

        /// <summary>
        /// Represents the value "PFI 0" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI0 = "PFI 0";

        /// <summary>
        /// Represents the value "PFI 1" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI1 = "PFI 1";

        /// <summary>
        /// Represents the value "PFI 2" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI2 = "PFI 2";

        /// <summary>
        /// Represents the value "PFI 3" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI3 = "PFI 3";

        /// <summary>
        /// Represents the value "PFI 4" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI4 = "PFI 4";

        /// <summary>
        /// Represents the value "PFI 5" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PFI5 = "PFI 5";

        /// <summary>
        /// Represents the value "PXI Star" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXIStar = "PXI Star";

        /// <summary>
        /// Represents the value "PXIe DStar B" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXIeDStarB = "PXIe DStar B";

        /// <summary>
        /// Represents the value "PXIe DStar C" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXIeDStarC = "PXIe DStar C";

        /// <summary>
        /// Represents the value "PXI_Trig0" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig0 = "PXI_Trig0";

        /// <summary>
        /// Represents the value "PXI_Trig1" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig1 = "PXI_Trig1";

        /// <summary>
        /// Represents the value "PXI_Trig2" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig2 = "PXI_Trig2";

        /// <summary>
        /// Represents the value "PXI_Trig3" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig3 = "PXI_Trig3";

        /// <summary>
        /// Represents the value "PXI_Trig4" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig4 = "PXI_Trig4";

        /// <summary>
        /// Represents the value "PXI_Trig5" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig5 = "PXI_Trig5";

        /// <summary>
        /// Represents the value "PXI_Trig6" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig6 = "PXI_Trig6";

        /// <summary>
        /// Represents the value "PXI_Trig7" (for use with RTSI and PXI terminals).
        /// </summary>
        public const string PXITrig7 = "PXI_Trig7";

        /// <summary>
        /// Represents the value "TRIG IN".
        /// </summary>
        public const string TriggerInput = "TRIG IN";

        /// <summary>
        /// Represents the value "TRIG OUT".
        /// </summary>
        public const string TriggerOutput = "TRIG OUT";

        /// <summary>
        /// Represents the value "Onboard" (for use with local oscillator sources).
        /// </summary>
        public const string Onboard = "Onboard";

        /// <summary>
        /// Represents the value "LO In".
        /// </summary>
        public const string LOIn = "LO In";

        /// <summary>
        /// Represents the value "Secondary".
        /// </summary>
        public const string Secondary = "Secondary";

        /// <summary>
        /// Represents the value "SG SA Shared"
        /// </summary>
        public const string SGSAShared = "SG SA Shared";

        /// <summary>
        /// Represents the value "Auto SG SA Shared"
        /// </summary>
        public const string AutoSGSAShared = "Auto SG SA Shared";

        /// <summary>
        /// Represents the value "No waveform selected".
        /// </summary>
        public const string NoWaveformSelected = "No waveform selected";

        /// <summary>
        /// Represents a virtual waveform which contains a waveform attributes and driver persistence, but no actual downloaded IQ samples.
        /// </summary>
        public const string UnnamedWaveformName = "";

        /// <summary>
        /// Represents the value "PulseIn".
        /// </summary>
        public const string PulseIn = "PulseIn";

        /// <summary>
        /// Represents the value "marker0".
        /// </summary>
        public const string Marker0 = "marker0";

        /// <summary>
        /// Represents the value "marker1".
        /// </summary>
        public const string Marker1 = "marker1";

        /// <summary>
        /// Represents the value "marker2".
        /// </summary>
        public const string Marker2 = "marker2";

        /// <summary>
        /// Represents the value "marker3".
        /// </summary>
        public const string Marker3 = "marker3";

        /// <summary>
        /// Represents the value "PulseOut".
        /// </summary>
        public const string PulseOut = "PulseOut";
    }
}
