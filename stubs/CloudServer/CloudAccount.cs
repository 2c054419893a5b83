// Stands in for the cloud's account store: the one account that the stand-in keeps, its organisations,
// the tokens it has issued and the data plans of its loggers.

using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace CloudServer
{
    /// <summary>
    /// The account the stand-in keeps. Each token is issued for one of its organisations; a switch of
    /// organisation issues a new one.
    /// </summary>
    public class CloudAccount
    {
        public const string UserName = "user@example.org";
        public const string Password = "secret";
        public const long UserId = 1001;
        public const int PassKey = 4321;
        public const string FirstName = "Test";
        public const string LastName = "User";
        public static readonly Guid Uuid = new Guid("5d1f0f6e-3c1b-4b53-9a45-0a6f2f1c9b01");

        public class Organisation
        {
            public Guid Uuid { get; init; }
            public string Name { get; init; }
            public string GatewayToken { get; init; }
            public string PassKey { get; init; }

            /// <summary>
            /// Serial number of each logger of the organisation, with its data plan (null for none).
            /// </summary>
            public ConcurrentDictionary<string, DataPlan> Devices { get; } = new();
        }

        public class DataPlan
        {
            public Guid Uuid { get; init; }
            public string ProductCode { get; init; }
            public long PlanStartDateMillis { get; init; }
            public long PlanEndDateMillis { get; init; }
        }

        public IReadOnlyList<Organisation> Organisations { get; } = new List<Organisation>
        {
            new Organisation { Uuid = new Guid("8b0c7d52-61a4-4c1e-9f2b-3d5e7a9c1001"), Name = "Field Team", GatewayToken = "field-gateway", PassKey = "1111" },
            new Organisation { Uuid = new Guid("8b0c7d52-61a4-4c1e-9f2b-3d5e7a9c1002"), Name = "Lab", GatewayToken = "lab-gateway", PassKey = "2222" },
        };

        private readonly ConcurrentDictionary<string, Guid> _tokens = new();
        private readonly ConcurrentDictionary<string, string> _paidPlans = new();

        /// <summary>
        /// The organisation that a sign-in starts in.
        /// </summary>
        public Organisation CurrentOrganisation { get; private set; }

        public CloudAccount()
        {
            CurrentOrganisation = Organisations[0];
        }

        public bool Accepts(string userName, string password)
        {
            return string.Equals(userName, UserName, StringComparison.OrdinalIgnoreCase) && password == Password;
        }

        public string IssueToken(Organisation organisation)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            _tokens[token] = organisation.Uuid;
            CurrentOrganisation = organisation;
            return token;
        }

        /// <summary>
        /// The organisation the token was issued for; null for a token this account never issued.
        /// </summary>
        public Organisation OrganisationOf(string token)
        {
            return token != null && _tokens.TryGetValue(token, out var uuid) ? Find(uuid) : null;
        }

        public Organisation Find(Guid uuid)
        {
            return Organisations.FirstOrDefault(o => o.Uuid == uuid);
        }

        /// <summary>
        /// Marks the data plan of a logger paid, so that its activation succeeds. Billing is not
        /// stood in for: only a test's own call does this.
        /// </summary>
        public void SetDataPlanPaid(string serialNumber, string productCode)
        {
            _paidPlans[serialNumber] = productCode;
        }

        /// <summary>
        /// Activates the logger's data plan in the organisation when its plan has been paid; null
        /// when it has not.
        /// </summary>
        public DataPlan Activate(Organisation organisation, string serialNumber)
        {
            if (!_paidPlans.TryRemove(serialNumber, out var productCode))
            {
                return null;
            }

            var start = DateTimeOffset.UtcNow;
            var plan = new DataPlan
            {
                Uuid = Guid.NewGuid(),
                ProductCode = productCode,
                PlanStartDateMillis = start.ToUnixTimeMilliseconds(),
                PlanEndDateMillis = start.AddYears(1).ToUnixTimeMilliseconds()
            };
            organisation.Devices[serialNumber] = plan;
            return plan;
        }
    }
}
