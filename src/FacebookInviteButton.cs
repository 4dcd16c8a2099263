/*
 * One friend entry in an invite list. A click asks the invite manager whether to flip the check
 * mark. The friend's large profile picture is fetched asynchronously and fitted into a square
 * icon.
 */
using UnityEngine;
using Cross;

public class FacebookInviteButton : MonoBehaviour 
{
	public FacebookInviteManager facebookInviteManager;
	public Renderer friendIcon;
	public UILabel friendName;
	public UISprite checkSprite;
	public UISprite dummySprite;
	public int score;
	public string userId;

	void Start () {
		if(checkSprite != null) checkSprite.gameObject.SetActive(false);
	}

	void OnClick()
	{
		// Passes the checked state from before the flip; the sprite changes only when SetDecision
		// returns true.
		if(facebookInviteManager.SetDecision(this, checkSprite.gameObject.activeSelf))
		{
			checkSprite.gameObject.SetActive(!checkSprite.gameObject.activeSelf);
		}
	}

	public void InitFriendIcon()
	{
		Cross.FacebookManager.GetPicture(userId, Cross.FacebookManager.PictureType.large, delegate(string str, FBResult fbr){
			SetFriendIcon(fbr.Texture);
		});
	}

	public void SetFriendIcon(Texture2D texture)
	{
		// An icon that already has a texture is left as it is, so repeated loads don't replace it.
		if(texture == null || friendIcon == null || friendIcon.material == null || friendIcon.material.mainTexture != null)
		{
			return;
		}
		float size = 99.99f;
		if(texture.width > texture.height)
		{
			// Keeps the aspect ratio inside a 99.99 square, so a 200x100 texture gives a scale of
			// 99.99 by about 50.
			float x = size * texture.height / texture.width;
			friendIcon.transform.localScale = new Vector3(size , x, friendIcon.transform.localScale.z);
			dummySprite.SetDimensions((int)size, (int)size);
		}
		else
		{
			float y = size * texture.width / texture.height;
			friendIcon.transform.localScale = new Vector3(y, size, friendIcon.transform.localScale.z);
			dummySprite.SetDimensions((int)size, (int)size);
		}
		
		friendIcon.material.mainTexture = texture;
		friendIcon.gameObject.SetActive(true);
	}
}
