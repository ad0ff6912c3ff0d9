// Stand-in for WpfAnimatedGif's ImageBehavior (not served): the image source is shown as a still picture.
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        /// <summary>
        /// Shows <paramref name="value"/> in <paramref name="image"/>; null clears it.
        /// </summary>
        public static void SetAnimatedSource(Image image, ImageSource value)
        {
            image.Source = value;
        }
    }
}
