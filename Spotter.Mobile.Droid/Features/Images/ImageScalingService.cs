/*
 * Loads an image reduced by a power of two: a bounds-only decode gives its size,
 * CalculateInSampleSize picks the factor, and a second decode on a worker task loads the smaller
 * bitmap.
 */
using System.Threading.Tasks;
using Android.Graphics;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Droid.Features.Images
{
  public class ImageScalingService : IImageScalingService
  {
    private IFileStorageService fileStorageService;

    public ImageScalingService(IFileStorageService fileStorageService)
    {
      this.fileStorageService = fileStorageService;
    }

    public async Task<Bitmap> ScaleImageAsync(string filePath, int maxDimension)
    {
      Bitmap scaledBitmap = null;

      await Task.Factory.StartNew(() =>
      {
        var options = new BitmapFactory.Options
        {
          InJustDecodeBounds = true
        };

        // With InJustDecodeBounds this fills only OutWidth and OutHeight, without loading pixels.
        BitmapFactory.DecodeFile(this.fileStorageService.GetFullPath(filePath), options);

        var sampleSize = CalculateInSampleSize(options, maxDimension, maxDimension);

        scaledBitmap = BitmapFactory.DecodeFile(
            this.fileStorageService.GetFullPath(filePath), 
            new BitmapFactory.Options { InSampleSize = sampleSize });
      });

      return scaledBitmap;
    }

    public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
    {
      var sampleSize = 1;
      var height = options.OutHeight;
      var width = options.OutWidth;

      // Doubles the factor while either half-side divided by it exceeds the limit, so a side can
      // end up about twice the limit; e.g. 4000x3000 with 1000 stops at 2 and decodes 2000x1500.
      // Images within the limit keep 1.
      if (height > reqHeight || width > reqWidth)
      {
        var halfHeight = height / 2;
        var halfWidth = width / 2;

        while ((halfHeight / sampleSize) > reqHeight
               || (halfWidth / sampleSize) > reqWidth)
        {
          sampleSize *= 2;
        }
      }

      return sampleSize;
    }
  }
}
