/*
 * Gender values; Undefined is 0, so an unset field reads as Undefined.
 */
namespace GameAnalyticsSDK
{
    public enum GAGender
    {
        Undefined,
        male,
        female

    }
} 
