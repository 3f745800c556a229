using System.Threading.Tasks;
using Android.Graphics;

namespace Spotter.Mobile.Droid.Features.Images
{
    /// <summary>
    /// Decodes a stored image scaled down to fit within maxDimension on its longer side.
    /// </summary>
    public interface IImageScalingService
    {
        Task<Bitmap> ScaleImageAsync(string filePath, int maxDimension);
    }
}
