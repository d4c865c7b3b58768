/*
 * Ad placement values, with Top as 0 and Bottom as 1.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
    }
}
