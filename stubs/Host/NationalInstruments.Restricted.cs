// Stand-in for the host's restricted helpers (namespace NationalInstruments.Restricted): only what the RF signal generator plug-in calls.
namespace NationalInstruments.Restricted
{
    public static class StringExtensions
    {
        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
