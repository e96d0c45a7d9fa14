namespace RalviRio
{
    internal static class TestHooks
    {
        /// <summary>
        /// Set by a user interface self test: windows are built without a session.
        /// </summary>
        public static bool __UISelfTestContext;
    }
}
