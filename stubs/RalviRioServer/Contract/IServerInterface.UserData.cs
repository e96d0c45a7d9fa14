// Stand-in for the archive server's interface: data that the client keeps on the server per user,
// such as saved searches (category "SearchCriteria").
namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        /// <summary>
        /// The names stored for the owner in the category, unsorted.
        /// </summary>
        string[] UserDataList(string owner, string category);

        /// <summary>
        /// Null where nothing is stored under the name.
        /// </summary>
        string UserDataLoad(string owner, string category, string name);

        /// <summary>
        /// Stores the data under the name, replacing what was there.
        /// </summary>
        void UserDataSave(string owner, string category, string name, string data);

        void UserDataDelete(string owner, string category, string name);
    }
}
