// Stand-in for the instrument host framework's document strings (namespace NationalInstruments.InstrumentFramework.Document.Resources):
// only the strings the RF signal generator plug-in names, each the plain English text of its name.
namespace NationalInstruments.InstrumentFramework.Document.Resources
{
    public static class Strings
    {
        public static string FileExtensionName => "File Extension Name";
    }
}
