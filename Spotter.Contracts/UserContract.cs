namespace Spotter.Contracts
{
    /// <summary>
    /// A user a device holds (UserFilterQueryContract.Users). No member of it is read here.
    /// </summary>
    public class UserContract
    {
    }
}
