// Stand-in for the MAT tracking SDK (a tracking service, not rebuilt): each call logs what it was given.
using UnityEngine;

namespace MATSDK
{
	public class MATEvent
	{
		public string name;
		public double? revenue;
		public string currencyCode;
		public string advertiserRefId;

		public MATEvent(string name)
		{
			this.name = name;
		}
	}

	public static class MATBinding
	{
		public static void Init(string advertiserId, string conversionKey) => Debug.Log("MAT Init " + advertiserId + " " + conversionKey);

		public static void MeasureSession() => Debug.Log("MAT MeasureSession");

		public static void SetUserId(string userId) => Debug.Log("MAT SetUserId " + userId);

		public static void MeasureEvent(MATEvent matEvent) =>
			Debug.Log("MAT MeasureEvent " + matEvent.name + " " + matEvent.revenue + " " + matEvent.currencyCode + " " + matEvent.advertiserRefId);
	}
}
