// Stands in for the Auth0.OidcClient package (Android). Sign-in services are not rebuilt: every login ends
// in an error result of the real IdentityModel.OidcClient.LoginResult.
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }

        public string ClientId { get; set; }

        public string Scope { get; set; }
    }

    public class Auth0Client
    {
        private readonly Auth0ClientOptions options;

        public Auth0Client(Auth0ClientOptions options)
        {
            this.options = options;
        }

        public Task<LoginResult> LoginAsync(object extraParameters = null, CancellationToken cancellationToken = default(CancellationToken)) =>
            Task.FromResult(new LoginResult("unavailable", $"No sign-in service for {options.Domain} on this device"));
    }
}
