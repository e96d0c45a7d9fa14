// Stand-in for the archive server's interface: the users and their e-mail addresses.
using System.Collections.Generic;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        /// <summary>
        /// Each user's primary SMTP address with the user's name, by address.
        /// </summary>
        Dictionary<string, string> UserGetPrimarySmtpMappings();

        /// <summary>
        /// The names of the archive's users.
        /// </summary>
        string[] UserList();

        /// <summary>
        /// Sets the user's primary SMTP address; an empty one removes it. Administrators only.
        /// </summary>
        void UserSetPrimarySmtpAddress(string userName, string address);
    }
}
