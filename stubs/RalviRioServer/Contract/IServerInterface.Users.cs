// Stand-in for the archive server's interface: the users' e-mail addresses.
using System.Collections.Generic;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        /// <summary>
        /// Each user's primary SMTP address with the user's name, by address.
        /// </summary>
        Dictionary<string, string> UserGetPrimarySmtpMappings();
    }
}
