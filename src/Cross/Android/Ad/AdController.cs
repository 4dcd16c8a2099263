/*
 * A component holding one ADCVideoZoneType setting, the kind AdManager.AdEnabled checks.
 */
using UnityEngine;

namespace Cross.Android.Ad
{
	public class AdController : MonoBehaviour
	{
		public ADCVideoZoneType adSetting;
	}
}
