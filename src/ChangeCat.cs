/*
 * Two components animate an ad character sprite, swapping between frames "_4" and "_5" on a 1.5
 * second cycle, with one of five variants picked at start. CageHamsterButton shows its display
 * object only while DiamondShop allows it and neither hide object is active, and it opens a URL
 * when clicked. ChangeCat turns itself off at start when ads are disabled or visit mode is on.
 */
using UnityEngine;
using Cross.Android.Ad;

public class CageHamsterButton : MonoBehaviour
{
    private int catnum = 0;
    private float timer = 0f;

    public UISprite cat;

    [SerializeField] private bool hamster;
    private string spriteName = string.Empty;

    [SerializeField] private GameObject dispObject;
    [SerializeField] private GameObject isHideObject;
    [SerializeField] private GameObject isHideObject2;

    void Start()
    {
        // The integer overload excludes the upper bound, so catnum is 1 to 5.
        catnum = UnityEngine.Random.Range(1, 6);
        spriteName = hamster ? "hamster_" : "ad_cat";
    }

    void Update()
    {
        this.dispObject.SetActive(DiamondShop.CheckDispCageHamsterButton() && !this.isHideObject.activeInHierarchy && !this.isHideObject2.activeInHierarchy);

        timer += Time.deltaTime;
        // From 0 to 0.75 seconds frame _4 shows, after that _5. Once past 1.5 the timer resets,
        // e.g. at 1.6 it still shows _5 this frame and then restarts.
        if (timer > 0.75f)
        {
            if (timer > 1.5f)
            {
                timer = 0f;
            }
            cat.spriteName = spriteName + catnum + "_5";
        }
        else
        {
            cat.spriteName = spriteName + catnum + "_4";
        }
    }

    public void Click()
    {
        Application.OpenURL(DiamondShop.CageHamsterButtonURL);
    }
}

public class ChangeCat : MonoBehaviour {

	private int catnum  = 0;
	private float timer = 0f;

	public UISprite cat;

	[SerializeField] private bool hamster;
	public AdController ad;
	private string spriteName = string.Empty;

	void Start () {
		catnum = UnityEngine.Random.Range (1,6);

		// Deactivating here also stops Update, so a hidden ad never animates.
		gameObject.SetActive (AdManager.AdEnabled (ad.adSetting) && !VisitManager.VisitMode);

		spriteName = hamster ? "hamster_" : "ad_cat";
	}
	
	void Update () {
		timer += Time.deltaTime;
		if (timer > 0.75f) {
			if (timer > 1.5f) {
				timer = 0f;
			}
			cat.spriteName = spriteName + catnum + "_5";
		} else {
			cat.spriteName = spriteName + catnum + "_4";	
		}
	}
}
