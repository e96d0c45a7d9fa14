// Stand-in for the archive server's profile list: the profiles of one owner and type.
using System;
using System.Collections.Generic;
using RalviRio.Common.Interfaces;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class ProfileInfoList : List<ProfileInfo>
    {
        /// <summary>
        /// Null where the list holds no such profile, or an exception where throwIfMissing is set.
        /// </summary>
        public ProfileInfo FindByProfileID(long profileID, bool throwIfMissing)
        {
            ProfileInfo profile = Find(p => p.ProfileID == profileID);
            if (profile == null && throwIfMissing)
                throw new ServerException("The profile " + profileID + " does not exist.");
            return profile;
        }
    }
}
