/*
 * Scales the command's image to the base class's maximum dimension, writes it as PNG into Media
 * under the same file name and frees the bitmap.
 */
using System.IO;
using Android.Graphics;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.QuestionMedia;

namespace Spotter.Mobile.Droid.Features.Images
{
	public class ResizeImageCommandHandler : ResizeImageCommandHandlerBase, ICommandHandler<ResizeImageCommand>
	{
	  private readonly IFileStorageService fileStorageService;

    private readonly IImageScalingService imageScalingService;

    public ResizeImageCommandHandler(
      IFileStorageService fileStorageService,
      IKeyValueStorageService storageService,
      IImageScalingService imageScalingService) : base(storageService)
    {
      this.imageScalingService = imageScalingService;
	    this.fileStorageService = fileStorageService;
    }

    public CommandResultBase Execute(ResizeImageCommand request)
		{
      // .Result blocks the calling thread until the worker decode finishes.
      var scaledBitmap = this.imageScalingService.ScaleImageAsync(request.FilePath, this.GetMaxDimension()).Result;

      using (var ms = new MemoryStream())
      {
        // PNG is lossless, so the quality value 0 is ignored.
        scaledBitmap.Compress(Bitmap.CompressFormat.Png, 0, ms);
        
        // Rewinds the stream so Save reads it from the start.
        ms.Position = 0;

        this.fileStorageService.Save(ms, "Media", Path.GetFileName(request.FilePath));
      }

      scaledBitmap.Recycle();

      return new CommandResultBase();
		}
	}
}
