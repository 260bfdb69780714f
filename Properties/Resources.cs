using System.Drawing;
using System.Resources;

namespace MyDrive.Properties
{
    /// <summary>
    /// Images of the Settings help pages, read from Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager =
            new ResourceManager("MyDrive.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap test2 { get { return (Bitmap)resourceManager.GetObject("test2"); } }

        internal static Bitmap scale { get { return (Bitmap)resourceManager.GetObject("scale"); } }
    }
}
