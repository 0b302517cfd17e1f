/*
 * Loads the packaged PNG icons as frozen WPF bitmaps. Each icon property passes its relative path
 * to GetResource, which resolves it against this assembly and decodes the resource stream.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Resources
{
    /// <summary>
    /// Image resources.
    /// </summary>
    public class Images
    {
        /// <summary>
        /// Icon for 16x16 scaling.
        /// </summary>
        public const String RFSigGen_16x16Source = "resources/images/rfsiggen_16x16.png";

        /// <summary>
        /// Icon for 32x32 scaling.
        /// </summary>
        public const String RFSigGen_32x32Source = "resources/images/rfsiggen_32x32.png";

        /// <summary>
        /// Private, so code outside the class cannot create instances; every member is static.
        /// </summary>
        private Images()
        {
        }

        public static BitmapImage GetResource(String name)
        {
            System.Windows.Resources.StreamResourceInfo info;
            try
            {
                // If the lookup throws IOException, the method returns null instead of an image,
                // so callers must handle null.
                info = Application.GetResourceStream(ResourceHelpers.MakeResourceUri(typeof(Images), name));
            }
            catch (IOException)
            {
                return null;
            }

            var image = new BitmapImage();
            {
                // BeginInit and EndInit bracket the setup so that decoding from the stream happens
                // once, at EndInit.
                image.BeginInit();
                image.StreamSource = info.Stream;
                image.EndInit();
            }
            // Freezing makes the bitmap read-only, which lets WPF share it across threads.
            image.Freeze();
            return image;
        }

        /// <summary>
        /// 16x16 icon.
        /// </summary>
        public static BitmapImage RFSigGen_16x16
        {
            get
            {
                // Each read loads and decodes the file again, because nothing here is cached.
                return GetResource(RFSigGen_16x16Source);
            }
        }

        /// <summary>
        /// 32x32 icon.
        /// </summary>
        public static BitmapImage RFSigGen_32x32
        {
            get
            {
                return GetResource(RFSigGen_32x32Source);
            }
        }
    }

}
