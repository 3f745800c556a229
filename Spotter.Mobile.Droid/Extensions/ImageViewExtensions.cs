/*
 * Loads bitmaps into an ImageView, either from a local file, scaled by the resolved image scaling
 * service by default, or from a URL downloaded on a background task.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using Spotter.Mobile.Droid.Features.Images;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class ImageViewExtensions
    {
        /// <summary>
        /// Callers cannot await this; the bitmap appears once the scaling completes.
        /// </summary>
        public static async void SetImage(this ImageView view, string filePath, bool scale = true)
        {
            var imageScalingService = App.Resolve<IImageScalingService>();

            var image = scale
                ? await imageScalingService.ScaleImageAsync(filePath, 150)
                : BitmapFactory.DecodeFile(filePath);

            view.SetImageBitmap(image);
        }
        public static async Task SetImageFromUrl(this ImageView view, string url)
        {
            Bitmap imageBitmap = null;
            // The download runs off the calling thread; any error is logged and leaves the bitmap
            // null.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var webClient = new WebClient())
                    {
                        var imageBytes = webClient.DownloadData(url);
                        if (imageBytes != null && imageBytes.Length > 0)
                        {
                            imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.Logger.LogError(ex.Message);
                }
            });

            // Runs after the await, so a failed or empty download sets a null bitmap and clears
            // the view.
            view.SetImageBitmap(imageBitmap);
        }
    }
}
