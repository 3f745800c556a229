namespace Spotter.Common.Tenants
{
    /// <summary>
    /// A tenant a user can sign in to.
    /// </summary>
    public class TenantDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
