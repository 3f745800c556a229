/*
 * The inputs for starting an inspection from a template in a vault, with a name and a return id.
 */
namespace Spotter.Common.Inspections
{
    public class StartInspectionCommand
    {
        public int TemplateId { get; set; }
        public int VaultId { get; set; }
        public string Name { get; set; }
        public int ReturnId { get; set; }
    }
}
