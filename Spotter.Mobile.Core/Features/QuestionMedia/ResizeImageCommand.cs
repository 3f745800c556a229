/*
 * ResizeImageCommand names an image file. ResizeImageCommandHandlerBase turns the user's stored
 * "PhotoQuality" setting into a maximum dimension for that image, with values of 1000 for Fast,
 * 2000 for Good and 15000 for Best.
 */
using Torvevik.Core.Common.Commands;
using System;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.QuestionMedia;
using System.Collections.Generic;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class ResizeImageCommand : ICommand
    {
        public string FilePath { get; set; }
    }

    public class ResizeImageCommandHandlerBase
    {
        private readonly IKeyValueStorageService storageService;
        private readonly Dictionary<MediaQuality, int> dimensionMapping;

        public ResizeImageCommandHandlerBase(IKeyValueStorageService storageService)
        {
            dimensionMapping = new Dictionary<MediaQuality, int>();
            dimensionMapping.Add(MediaQuality.Fast, 1000);
            dimensionMapping.Add(MediaQuality.Good, 2000);
            dimensionMapping.Add(MediaQuality.Best, 15000);

            this.storageService = storageService;
        }

        /// <summary>
        /// A missing or empty setting falls back to Fast, which is 1000. The setting "Good" returns
        /// 2000. Enum.Parse is case-sensitive and throws ArgumentException for an unknown name. A
        /// numeric string such as "7" parses even when it is not defined in the enum, and the
        /// dictionary lookup then throws KeyNotFoundException.
        /// </summary>
        public int GetMaxDimension()
        {
            var qualityString = this.storageService.GetByKey("PhotoQuality");

            if (string.IsNullOrEmpty(qualityString))
            {
                return this.dimensionMapping[MediaQuality.Fast];
            }
            else
            {
                var quality = (MediaQuality)Enum.Parse(typeof(MediaQuality), qualityString);
                return this.dimensionMapping[quality];
            }
        }
    }
}
