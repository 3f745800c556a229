/*
 * Records whether a document was posted; NotPosted is 0 and the default.
 */
namespace Spotter.Contracts
{
    public enum PEStateContract
    {
        NotPosted,
        DocumentPosted
    }
}
