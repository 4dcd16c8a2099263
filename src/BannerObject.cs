/*
 * Counts started banner objects in a static counter and keeps the latest one's AdController
 * statically.
 */
using UnityEngine;

public class BannerObject : MonoBehaviour
{
    //number of banner views on screen
    public static int bannerviewCount;

    public static Cross.Android.Ad.AdController controller;

    void Start()
    {
        bannerviewCount++;

        controller = gameObject.GetComponent<Cross.Android.Ad.AdController>();
    }
}
