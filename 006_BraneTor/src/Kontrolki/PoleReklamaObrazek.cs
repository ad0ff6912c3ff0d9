/*
 * Plain data holder that pairs a BitmapImage with an integer width and height, with no change
 * notification.
 */
using System.Windows.Media.Imaging;

namespace BraneTor.Kontrolki
{
    public class PoleReklamaObrazek
    {
        public int Width { get; set; }
        public int Height { get; set; }

        private BitmapImage _Image;

        public BitmapImage Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }
    }
}
