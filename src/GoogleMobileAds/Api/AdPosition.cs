/*
 * Two banner placements for Google Mobile Ads: Top is zero, Bottom one.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1
	}
}
