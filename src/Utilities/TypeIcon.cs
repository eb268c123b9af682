using System.Collections.Generic;
using System.Drawing;
using System.IO;
using galmeRo.mSecure.Controllers;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Finds the picture of a type or record icon: a bitmap of the program's resources (a name
    /// with or without ".png"; C# words such as lock are stored as _lock), or a custom icon in the
    /// vault's resources folder.
    /// </summary>
    public static class TypeIcon
    {
        private static readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        /// <summary>
        /// Gives null when no picture has the name.
        /// </summary>
        public static Image GetImage(string iconName)
        {
            Image image;
            if (images.TryGetValue(iconName, out image))
            {
                return image;
            }
            string name = Path.GetFileNameWithoutExtension(iconName);
            image = (Properties.Resources.ResourceManager.GetObject(name) ?? Properties.Resources.ResourceManager.GetObject("_" + name)) as Image;
            if (image == null && DataController.DB != null)
            {
                string file = Path.Combine(Path.GetDirectoryName(DataController.DB.Filename), Path.GetFileNameWithoutExtension(DataController.DB.Filename) + "_Resources", "Icons", Path.HasExtension(iconName) ? iconName : iconName + ".jpg");
                if (File.Exists(file))
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
                    using (Bitmap loaded = new Bitmap(ms))
                    {
                        image = new Bitmap(loaded);
                    }
                    return image;
                }
            }
            images[iconName] = image;
            return image;
        }
    }
}
