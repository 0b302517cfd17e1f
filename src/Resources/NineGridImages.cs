using System.Windows;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Resources
{
    /// <summary>
    /// Provides access to the new Nine Grid images.
    /// </summary>
    public class NineGridImages
    {
        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 16x16 icon.
        /// </summary>
        public const string RFSigGen_16x16Source = "resources/ninegridimages/rfsiggen_16x16.xml";
        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 24x24 icon.
        /// </summary>
        public const string RFSigGen_24x24Source = "resources/ninegridimages/rfsiggen_24x24.xml";
        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 255x100 icon.
        /// </summary>
        public const string RFSigGen_255x100Source = "resources/ninegridimages/rfsiggen_255x100.xml";
        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 32x32 icon.
        /// </summary>
        public const string RFSigGen_32x32Source = "resources/ninegridimages/rfsiggen_32x32.xml";

        /// <summary>
        /// Private so the class is used only through its static members and is never instantiated.
        /// </summary>
        private NineGridImages()
        {
           // no-op
        }

        /// <summary>
        /// Gets the resource with the specified name from the global ose resource manager.
        /// </summary>
        /// <param name="name">The name of the resource to get from the OSE global resource manager</param>
        /// <returns>The nine grid</returns>
        public static NineGridData GetResource(string name)
        {
            // Builds the URI relative to this type's assembly, so the path constants must match
            // where the files are embedded in this assembly.
            var result = NineGridData.FromUri(ResourceHelpers.MakeResourceUri(typeof(NineGridImages), name));
            // A missing or unreadable resource yields null, which is passed straight to the caller
            // rather than thrown.
            if (result == null)
                return null;
            // Stretch on both axes lets the image fill whatever space its host gives it instead of
            // keeping its loaded size.
            result.HorizontalAlignment = HorizontalAlignment.Stretch;
            result.VerticalAlignment = VerticalAlignment.Stretch;
            return result;
        }

        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 16x16 icon.
        /// </summary>
        public static NineGridData RFSigGen_16x16
        {
            get
            {
                // Each read loads and returns a new result, so callers should cache it rather than
                // read the property repeatedly.
                return GetResource(RFSigGen_16x16Source);
            }
        }

        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 24x24 icon.
        /// </summary>
        public static NineGridData RFSigGen_24x24
        {
            get
            {
                return GetResource(RFSigGen_24x24Source);
            }
        }

        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 255x100 icon.
        /// </summary>
        public static NineGridData RFSigGen_255x100
        {
            get
            {
                // 255x100 is the only non-square size here, so its stretched image can distort in
                // a square host.
                return GetResource(RFSigGen_255x100Source);
            }
        }

        /// <summary>
        /// New Image for Direct Sig Gen instrument icon. Equivalent to destroking a 32x32 icon.
        /// </summary>
        public static NineGridData RFSigGen_32x32
        {
            get
            {
                return GetResource(RFSigGen_32x32Source);
            }
        }
    }
}
