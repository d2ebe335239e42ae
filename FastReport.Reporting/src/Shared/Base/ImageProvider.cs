/*
 * Loads one PNG per ImageProviderKey value from the assembly's embedded resources when the class
 * is first used. Each image is kept in ImageDictionary, in ImageList16x16 in loading order, and as
 * an Icon in IconDictionary. The static constructor runs addEmbeddedResourceLibrary once, and if
 * any resource is absent it throws, leaving the type unusable. GetImage and GetIcon then only look
 * up those dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Linq;

namespace FastReport.Reporting.Shared.Base
{
    public static class ImageProvider
    {

        /// <summary>
        /// The collections are created first because addEmbeddedResourceLibrary fills them.
        /// </summary>
        static ImageProvider()
        {
            ImageList16x16 = new ImageList();
            ImageDictionary = new Dictionary<ImageProviderKey, Image>();
            IconDictionary = new Dictionary<ImageProviderKey, Icon>();
            addEmbeddedResourceLibrary();
        }

        public static ImageList ImageList16x16 { get; private set; }

        public static Dictionary<ImageProviderKey, Image> ImageDictionary { get; private set; }

        public static Dictionary<ImageProviderKey, Icon> IconDictionary { get; private set; }

        /// <summary>
        /// Create PNGs from Images. Not needed, but shows, what&#39;s inside.
        /// </summary>
        public static void DumpImages(ImageList imageList, string dir)
        {
            var keys = Enum.GetValues(typeof(ImageProviderKey)).Cast<ImageProviderKey>();
            keys.ForEachWithIndex((i, key) =>
            {
                // The key's numeric value is used as the index into imageList, so the list order
                // must match the enum values; a value of -1 has no image and is skipped.
                var iKey = (int)key;
                if (iKey == -1) return;
                var path = String.Format(@"{0}\{1}.png", dir, key);
                imageList.Images[iKey].Save(path);
            });
        }

        private static Bitmap _emptyImage;

        public static Image GetImage(ImageProviderKey image)
        {
            // Once the static constructor has succeeded, every defined key has an entry; a cast
            // value outside the enum throws KeyNotFoundException.
            return ImageDictionary[image];
        }

        public static Icon GetIcon(ImageProviderKey image)
        {
            return IconDictionary[image];
        }

        /// <summary>
        /// Read Images from the embedded ressources of the current Assembly
        /// </summary>
        private static void addEmbeddedResourceLibrary()
        {
            List<string> missingImages = new List<string>();
            var keys = Enum.GetValues(typeof(ImageProviderKey)).Cast<ImageProviderKey>();
            var assembly = typeof(ImageProvider).Assembly;
            keys.ForEach(key => {
                // The resource name is fixed; the project file embeds each image under it.
                string imgPath = string.Format(@"FastReport.Reporting.Shared.Base.ImageProvider.Images.{0}.png", key);
                // GetManifestResourceStream returns null for a missing name. Such names are
                // collected below so that all missing images are reported together instead of
                // stopping at the first.
                Stream stream = Stream.Null;
                try
                {
                     stream = assembly.GetManifestResourceStream(imgPath);
                }
                catch (Exception)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("cannot find image {0}->{1}", key, imgPath));
                    throw;
                }

                if (stream == null)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("cannot find image {0}->{1}", key, imgPath));
                    missingImages.Add(key.ToString());
                }
                else
                {
                    // The stream is left open because Image.FromStream needs it for the whole
                    // lifetime of the image.
                    Image img = Image.FromStream(stream);
                    
                    ImageList16x16.Images.Add(img);
                    
                    ImageDictionary.Add(key, img);
                }
            });
            // Throwing here, inside the static constructor, surfaces as a
            // TypeInitializationException on the first use of ImageProvider.
            if(missingImages.Any())
                throw new Exception("Image not found. Check Embedded Ressouces\r\n" + string.Join("\r\n",missingImages));

            foreach (var key in ImageDictionary.Keys)
            {
                // Icons are made only after all images have loaded, each from a Bitmap copy that
                // is converted to an icon handle.
                var icon = Icon.FromHandle((new Bitmap(ImageDictionary[key])).GetHicon());
                IconDictionary.Add(key, icon);
            }
        }

        /// <summary>
        /// "Einmalige" Funktion zum Auslesen der ImageList aus der Resource
        /// Achtung: ImageKeys gehen Verloren
        /// </summary>
        private static void extractImagesToDisk()
        {
            ResourceManager res = new ResourceManager(typeof(ImageProvider));
            ImageList16x16.ImageStream = (ImageListStreamer)(res.GetObject("myImageList.ImageStream"));

            DumpImages(ImageList16x16, @"C:\WS\Images"); // Create PNG from Resource iconas
        }
    }
}
