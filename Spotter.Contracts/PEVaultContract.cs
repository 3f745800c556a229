/*
 * Groups inspections under a named vault that has its own Id and a separate PEId;
 * InspectionContract can point back through its PEVaults list.
 */
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public  class PEVaultContract   
    {
       
        public int Id { get; set; }

        public int PEId { get; set; }

        public string Name { get; set; }

        public List<InspectionContract> Inspections { get; set; } 

        
    }
}
