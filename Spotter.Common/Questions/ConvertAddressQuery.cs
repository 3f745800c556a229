/*
 * Query carrying a free-text address, answered with a LocationDto.
 */
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Questions
{
    public class ConvertAddressQuery : IQuery<LocationDto>
    {
        public string Address { get; set; }
    }
}
