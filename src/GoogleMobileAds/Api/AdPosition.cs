/*
 * Lists the two placement values, Top and Bottom, that banner creation accepts.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom

	}
}
