/*
 * Update entry with version, release notes and a force flag, holding both a PlatformId and a
 * PlatformDto object.
 */
using System;
using Torvevik.Core.Common;
using Spotter.Common.Platforms;

namespace Spotter.Common.Updates
{
    public class UpdateDto
    {
        public int Id { get; set; }

        public bool ForceUpdate { get; set; }

        public string Version { get; set; }

        public string ReleaseNotes { get; set; }

        public int PlatformId { get; set; }

        public PlatformDto Platform { get; set; }
    }
}
