/*
 * Treats every ADCVideoZoneType except None as enabling ads.
 */
namespace Cross.Android.Ad
{
	public static class AdManager
	{
		public static bool AdEnabled(ADCVideoZoneType setting)
		{
			return setting != ADCVideoZoneType.None;
		}
	}
}
