namespace Torvevik.Core.Mobile.Common.Data
{
    /// <summary>
    /// The cache database, registered apart from the data database.
    /// </summary>
    public interface ICacheContext : IDbContext
    {
    }
}
