/*
 * Command to save an update entry for a platform, with version text, release notes and a force
 * flag. It is answered with an UpdateDto, and Id is nullable.
 */
using System;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;

namespace Spotter.Common.Updates
{
    public class SaveUpdateCommand : ICommand<UpdateDto>
    {
        public int? Id { get; set; }

        public int PlatformId { get; set; }

        public bool ForceUpdate { get; set; }

        public string Version { get; set; }

        public string ReleaseNotes { get; set; }
    }
}
