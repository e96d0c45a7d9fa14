// Stand-in for the archive server's stored credentials: what a credential is for, its
// description and its settings by name.
using System;
using System.Collections.Generic;

namespace RalviRio.Common.Types
{
    public enum CredentialType
    {
        None = 0,
        Office365_Modern = 1,
        SignedEnvelope = 2
    }

    [Serializable]
    public class CredentialInfo
    {
        public long CredentialId { get; set; }

        public string Description { get; set; }

        public CredentialType Type { get; set; }

        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();
    }

    [Serializable]
    public class CredentialSet : List<CredentialInfo>
    {
    }
}
