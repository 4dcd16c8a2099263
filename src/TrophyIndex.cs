/*
 * A component holding a UILabel titleText and a UISprite trophy, with no behavior.
 */
using UnityEngine;

public class TrophyIndex : MonoBehaviour
{
	public UILabel titleText;
	public UISprite trophy;
}
