// Stand-in for WpfAnimatedGif's ImageBehavior (not served by any registry): only the member 006 calls; the picture is shown
// as the Image's source, unanimated (its first frame).
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        /// <summary>
        /// Shows the picture in the Image; null clears it.
        /// </summary>
        public static void SetAnimatedSource(Image obj, ImageSource value)
        {
            obj.Source = value;
        }
    }
}
