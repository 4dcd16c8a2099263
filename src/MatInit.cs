/*
 * Initializes the MATSDK binding once per process from the serialized keys and measures a session.
 * Purchase then reports purchase events tagged with the saved user id.
 */
using UnityEngine;

public class MatInit : MonoBehaviour
{
	[SerializeField]
	private string advertiserId = string.Empty;
	
	[SerializeField]
	private string conversionKey = string.Empty;
	
	/// <summary>
	/// Static, so only the first instance with both keys filled initializes, and Purchase does
	/// nothing until then.
	/// </summary>
	private static bool init;
	
	private void Start()
	{
		if(init)
		{
			return;
		}
		if(string.IsNullOrEmpty(advertiserId) || string.IsNullOrEmpty(conversionKey))
		{
			return;
		}
		MATSDK.MATBinding.Init(advertiserId, conversionKey);
		MATSDK.MATBinding.MeasureSession();
		init = true;
	}
	
	public static void Purchase(double revenue, string currencyCode, string refId)
	{
		if(!init)
		{
			return;
		}
		if(SaveData.instance != null && SaveData.instance.data != null)
		{
			MATSDK.MATBinding.SetUserId(SaveData.instance.data.user_id.ToString());
		}
		MATSDK.MATBinding.MeasureEvent(new MATSDK.MATEvent("purchase")
			{
				revenue = revenue,
				currencyCode = currencyCode,
				advertiserRefId = refId
			}
		);
	}
}
