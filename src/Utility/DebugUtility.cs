namespace SyreVik.Utility
{
    public class DebugUtility : IDebugUtility
    {
#if DEBUG
        public bool IsDebug => true;
#else
        public bool IsDebug => false;
#endif
    }
}
