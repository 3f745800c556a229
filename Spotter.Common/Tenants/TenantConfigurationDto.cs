namespace Spotter.Common.Tenants
{
    /// <summary>
    /// The answer to GetTenantConfigurationQuery. No member of it is read here.
    /// </summary>
    public class TenantConfigurationDto
    {
    }
}
