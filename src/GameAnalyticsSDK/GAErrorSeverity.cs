/*
 * Severity levels for reported errors, running from Debug up to Critical, with Undefined as 0 for
 * an unset value.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }
} 
