using System.IO;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// The custom bitfile the device runs: one of the files in the device's bitfile folder whose
    /// names start with the device's model name. The first one found is chosen until the user
    /// picks another.
    /// </summary>
    internal sealed class BitfileAttribute : PlainEnumAttribute<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BitfileAttribute"/> class.
        /// </summary>
        /// <param name="folder">The folder the custom bitfiles are in.</param>
        /// <param name="prefix">The start of the bitfiles' names.</param>
        public BitfileAttribute(string folder, string prefix)
            : this(FindBitfiles(folder, prefix))
        {
        }

        private BitfileAttribute(string[] bitfiles)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.RestartRequired, new HelpSource("Rfsg.Bitfile"),
                bitfiles.ToDictionary(bitfile => bitfile, bitfile => bitfile), bitfiles.FirstOrDefault() ?? string.Empty)
        {
        }

        private BitfileAttribute(BitfileAttribute clone)
            : base(clone)
        {
        }

        /// <inheritdoc/>
        public override IEnumAttribute<string> DuplicateEnum()
        {
            return new BitfileAttribute(this);
        }

        /// <summary>
        /// A folder that is not given or does not exist holds no bitfiles.
        /// </summary>
        private static string[] FindBitfiles(string folder, string prefix)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new string[0];
            }

            return Directory.GetFiles(folder, prefix + "*").Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }
    }
}
