/*
 * Describes a role by Id and Name, with a NotDeletable flag that defaults to false.
 */
namespace Spotter.Contracts
{
    public class RoleContract
    {
        public int Id { get; set; }

        public bool NotDeletable { get; set; }

        public string Name { get; set; }
    }
}
