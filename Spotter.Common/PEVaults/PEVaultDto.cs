/*
 * A vault record with its id, PE id and name; the constructor is empty.
 */
using System;

namespace Spotter.Common.PEVaults
{
    public class PEVaultDto
    {
        public PEVaultDto()
        {
        }

        public int Id { get; set; }
        public int PEId { get; set; }
        public String Name { get; set; }

    }
}
