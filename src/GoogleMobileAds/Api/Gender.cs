/*
 * Gender values for the ad API: unknown, male or female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
