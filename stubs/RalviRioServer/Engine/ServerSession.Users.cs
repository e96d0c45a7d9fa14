// Stand-in for the archive engine: the users' e-mail addresses. The stand-in's users have no
// e-mail address, so no address maps to a user.
using System;
using System.Collections.Generic;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public Dictionary<string, string> UserGetPrimarySmtpMappings()
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
