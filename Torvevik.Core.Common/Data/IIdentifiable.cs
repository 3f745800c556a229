namespace Torvevik.Core.Common.Data
{
    /// <summary>
    /// A stored row with an integer key.
    /// </summary>
    public interface IIdentifiable
    {
        int Id { get; set; }
    }
}
