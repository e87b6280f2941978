/*
 * Logging severity levels from VERBOSE = 0, and output modes from OFF = 0.
 */
namespace Obberel
{
    public enum DEBUG_LOG_LEVEL
    {
        VERBOSE = 0,
        INFO,
        WARN,
        ERROR,
    }

    public enum DEBUG_LOG_MODE
    {
        OFF = 0,
        LOGCAT,
        FILE,
        ALL,
    }
}
