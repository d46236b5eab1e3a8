/*
 * Progression states; Undefined is 0 and is followed by Start, Complete and Fail.
 */
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }
}
