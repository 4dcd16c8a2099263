/*
 * Runs a Facebook friend-invite flow. An open call checks login and the load flag, fetches
 * friends, and asks the server which of them may be invited. The allowed friends are laid out as a
 * grid of buttons, with a row of needUserNum decision slots below it. SetDecision fills and clears
 * those slots as friends are toggled, and it shows the OK button only when every slot holds a user
 * id. AppRequest sends a Facebook request to the checked friends, and AppRequestFinish passes the
 * recipients to the server's Invite. Success grants the reward picked by successType, and
 * timeLimit and needUserNum shape both requests and the layout.
 */
using UnityEngine;
using System.Collections.Generic;
public class FacebookInviteManager : MonoBehaviour
{
	/// <summary>
	/// Friend buttons per grid row; with Scale 0.8 and DistanceX 150, neighbouring columns sit 120
	/// units apart.
	/// </summary>
	private const int Row = 3;
	/// <summary>
	/// Multiplies both the size of each grid button and the grid spacing.
	/// </summary>
	public const float Scale = 0.8f;
	public const float DistanceX = 150;
	private const float DistanceY = 150;
	public const float ScaleFacebookIcon = 0.6666f;
	/// <summary>
	/// Horizontal spacing of the decision slots, which are not scaled.
	/// </summary>
	public const float UnderDistanceX = 100;

	/// <summary>
	/// The integer value is sent to the server as the invite type and also selects the reward in
	/// Success.
	/// </summary>
	public enum SuccessType
	{
		None,
		StagePlayLock,
		Heart,
	}

	[SerializeField]
	private GameObject activeFalse;
	[SerializeField]
	private GameObject okButton;
	[SerializeField]
	private MessageWindow facebookInviteWindow;
	[SerializeField]
	private MessageWindow facebookInviteSuccessWindow;
	[SerializeField]
	private MessageWindow facebookInviteErrorWindow;
	[SerializeField]
	private MessageWindow facebookInviteDesWindow;
	[SerializeField]
	private UILabel facebookInviteWindowTitleLabel;
	[SerializeField]
	private UILabel facebookInviteWindowNotesLabel;
	[SerializeField]
	private UILabel facebookInviteDesWindowTitleLabel;
	[SerializeField]
	private FacebookInviteButton facebookInviteButton;
	[SerializeField]
	private FacebookInviteButton facebookInviteButtonDecision;
	[SerializeField]
	private List<FacebookInviteButton> facebookInviteButtonList = new List<FacebookInviteButton>();
	[SerializeField]
	private List<FacebookInviteButton> facebookInviteButtonDecisionList = new List<FacebookInviteButton>();
	/// <summary>
	/// True from the start of a friend load until the list is built or any failure runs; while
	/// true, new opens are refused.
	/// </summary>
	private bool facebookInviteUserLoad = false;
	/// <summary>
	/// Number of decision slots, so the number of friends that must be picked before OK appears: 1
	/// for Heart, 3 for StagePlayLock.
	/// </summary>
	private int needUserNum = 1;
	private Vector3 pos;

	private System.Action success;
	/// <summary>
	/// Sent with both server calls; null for StagePlayLock and 60 * 24 for Heart. A null value also
	/// fails the timeLimit &gt; 0 test, which picks the "once each" note.
	/// </summary>
	private int? timeLimit;
	/// <summary>
	/// Friend result kept from ReceiveFacebookID for LoadFacebookInviteListSuccess, which nulls out
	/// entries the server did not allow.
	/// </summary>
	private Cross.FacebookResult fr;
	/// <summary>
	/// Ids of the checked friends, captured in AppRequest and compared with Facebook's recipient
	/// count in AppRequestFinish.
	/// </summary>
	private List<string> trueFriendIdList = new List<string>();
	private SuccessType successType = SuccessType.None;

	private void Start()
	{
	}
	
	private void Update()
	{
	}

	private string GetTitleText(){
		return LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "ハムスターライフ" : "Hamster Life";
	}
	private string GetMessageText(){
		return LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "いっしょにあそぼう！！" : "Let's play together!";
	}
	public void OpenFacebookInviteWindowStagePlayLock()
	{
		// needUserNum, successType and timeLimit are set only when a load was actually started.
		if (OpenFacebookInviteWindow()) {
			needUserNum = 3;
			successType = SuccessType.StagePlayLock;
			timeLimit = null;
		}
	}
	public void OpenFacebookInviteWindowHeart()
	{
		// facebookInviteNum is raised by each Heart success, so a fourth attempt gets the "can not
		// invite today" message.
		if (SaveData.instance.data.facebookInviteNum >= 3) {
			activeFalse.SetActive(true);
			LoadFacebookInviteListFailure (null, LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "今日はもう招待出来ないよ！" : "You can not invite today.");
			return;
		}
		if (OpenFacebookInviteWindow()) {
			needUserNum = 1;
			successType = SuccessType.Heart;
			timeLimit = 60 * 24;
		}
	}
	/// <summary>
	/// Returns true only when a load was started. When not logged in, it starts a login and returns
	/// false, so the caller must open again afterwards. It also returns false while the window is
	/// open or a load is running.
	/// </summary>
	public bool OpenFacebookInviteWindow(){
		if(!FB.IsLoggedIn){
			Cross.FacebookManager.Login();
			return false;
		}
		if (facebookInviteWindow.window.gameObject.activeSelf || facebookInviteUserLoad) {
			return false;
		}
		LoadFacebookInviteList ();
		return true;
	}
	private void LoadFacebookInviteList()
	{
		// The flag is set before the request so repeated taps are rejected until a callback clears
		// it.
		facebookInviteUserLoad = true;
		activeFalse.SetActive(true);
		// Passes 100 and asks only for first_name, which later labels each button.
		Cross.FacebookManager.GetFriends(100, delegate(FBResult fbr){
			ReceiveFacebookID(Cross.FBResultCustom.Deserialize(fbr));
		}, Cross.FacebookManager.Fields.first_name);
	}
	private void ReceiveFacebookID(Cross.FacebookResult facebookResult)
	{
		fr = facebookResult;
		if (fr == null) {
			LoadFacebookInviteListFailure(null);
			return;
		}
		// The "no friends" message is shown for both a missing friends object and an empty array.
		if (fr.friends == null || fr.friends.data.Length <= 0) {
			LoadFacebookInviteListFailureNoFriends();
			return;
		}
		// Joins the ids with underscores, for example ids a, b, c give "a_b_c".
		string friendIds = string.Empty;
		for(int i=0,ni=fr.friends.data.Length;i<ni;i++){
			if (fr.friends.data [i] == null) {
				continue;
			}
			if(i == 0){
				friendIds += fr.friends.data [i].id;
			} else {
				friendIds += "_" + fr.friends.data [i].id;
			}
		}
		Cross.FacebookService.LoadCanInvite (Global.deviceId, fr.id, (int)successType, friendIds, timeLimit, LoadFacebookInviteListSuccess, LoadFacebookInviteListFailure);
	}
	private void LoadFacebookInviteListSuccess(Cross.JsonOperation json)
	{
		// The server reply is read as the list of Facebook ids that may be invited.
		Cross.FacebookRecceiver.FacebookInviteList list = json.GetJson<Cross.FacebookRecceiver.FacebookInviteList>();
		if (fr == null || list == null) {
			LoadFacebookInviteListFailure(null);
			return;
		}
		if (fr.friends == null || fr.friends.data.Length <= 0 || list.list == null || list.list.Count <= 0) {
			LoadFacebookInviteListFailureNoFriends();
			return;
		}
		bool find = false;
		// Any friend whose id is absent from the server list is set to null rather than removed,
		// so the later loops skip it.
		for(int i=fr.friends.data.Length-1;i>=0;i--){
			if (fr.friends.data [i] == null) {
				continue;
			}
			find = false;
			for(int j=0,nj=list.list.Count;j<nj;j++){
				if (list.list [j]==null) {
					continue;
				}
				if(fr.friends.data[i].id == list.list[j].facebookId){
					find = true;
				}
			}
			if(!find){
				fr.friends.data [i] = null;
			}
		}
		// Buttons from an earlier opening are destroyed here, before both lists are cleared below.
		for(int i=0, ni=facebookInviteButtonList.Count;i < ni;i ++){
			if (facebookInviteButtonList [i] == null) {
				continue;
			}
			Destroy (facebookInviteButtonList[i].gameObject);
		}
		for(int i=0, ni=facebookInviteButtonDecisionList.Count;i < ni;i ++){
			if (facebookInviteButtonDecisionList [i] == null) {
				continue;
			}
			Destroy (facebookInviteButtonDecisionList[i].gameObject);
		}

		facebookInviteWindowTitleLabel.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "友達招待" : "Invitation";
		// Heart gets the daily-limit note; StagePlayLock, whose timeLimit is null, gets the
		// once-per-friend note.
		if (timeLimit > 0) {
			facebookInviteWindowNotesLabel.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "お友達を招待出来るのは一日三回までだよ！" : "Friend can be invited only three times in a day.";
		} else {
			facebookInviteWindowNotesLabel.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "お友達を招待出来るのはそれぞれ一回までだよ！" : "Each friend can be invited only once.";
		}
		facebookInviteWindow.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "どのお友達を誘いますか？" : "Which friend do you want to invite?";
		facebookInviteWindow.openFlag = true;
		facebookInviteUserLoad = false;
		// Templates are activated so their clones start active, and they are hidden again after
		// cloning.
		facebookInviteButton.gameObject.SetActive(true);
		facebookInviteButtonList.Clear();
		facebookInviteButtonDecision.gameObject.SetActive(true);
		facebookInviteButtonDecisionList.Clear();

		FacebookInviteButton obj = null;

		// Centres the columns: -(3-1)*150*0.8*0.5 = -120, so the columns sit at -120, 0 and 120.
		float startPosX = -(Row - 1) * DistanceX * Scale * 0.5f;
		float startPosY = facebookInviteButton.transform.localPosition.y;
		int inviteNum = 0;
		for(int i=0,ni=fr.friends.data.Length;i < ni;i ++){
			if (fr.friends.data [i] == null) {
				continue;
			}
			obj = Instantiate(facebookInviteButton);
			obj.transform.name = "facebookInviteButton " + inviteNum;
			obj.transform.parent = facebookInviteButton.transform.parent;
			obj.transform.localScale = facebookInviteButton.transform.localScale * Scale;
			obj.transform.localEulerAngles = facebookInviteButton.transform.localEulerAngles;
			pos = facebookInviteButton.transform.localPosition;
			// For example, inviteNum 4 gives column 4 % 3 = 1 and row 4 / 3 = 1, so x = 0 and y =
			// startPosY - 120.
			pos.x = startPosX + DistanceX * (inviteNum % Row) * Scale;
			pos.y = startPosY - DistanceY * (inviteNum / Row) * Scale;
			obj.transform.localPosition = pos;
			obj.friendName.text = fr.friends.data [i].first_name;
			obj.userId = fr.friends.data [i].id;
			obj.InitFriendIcon();
			facebookInviteButtonList.Add(obj);
			inviteNum ++;
		}
		obj = null;
		// Centres the slots: with needUserNum 3 the start is -100 and the slots sit at -100, 0 and
		// 100; with 1 the single slot sits at 0. The value of i % needUserNum is always i here.
		startPosX = -(needUserNum - 1) * UnderDistanceX / 2;
		for(int i=0,ni=needUserNum;i<ni;i++){
			obj = Instantiate(facebookInviteButtonDecision);
			obj.transform.name = "facebookInviteButtonDecision " + i;
			obj.transform.parent = facebookInviteButtonDecision.transform.parent;
			obj.transform.localScale = facebookInviteButtonDecision.transform.localScale;
			obj.transform.localEulerAngles = facebookInviteButtonDecision.transform.localEulerAngles;
			pos = facebookInviteButtonDecision.transform.localPosition;
			pos.x = startPosX + UnderDistanceX * (i % needUserNum);
			obj.transform.localPosition = pos;
			obj.friendName.text = string.Empty;
			facebookInviteButtonDecisionList.Add(obj);
		}
		facebookInviteButton.gameObject.SetActive(false);
		facebookInviteButtonDecision.gameObject.SetActive(false);
		// OK stays hidden until SetDecision finds every slot filled.
		okButton.SetActive (false);
	}
	/// <summary>
	/// Clears the load flag so the window can be opened again. An empty errorText shows the network
	/// error text, and the json argument is not read.
	/// </summary>
	private void LoadFacebookInviteListFailure(Cross.JsonOperation json, string errorText = "")
	{
		facebookInviteUserLoad = false;
		if (string.IsNullOrEmpty (errorText)) {
			facebookInviteErrorWindow.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "通信エラーです。" : "Network Error.";
		} else {
			facebookInviteErrorWindow.text = errorText;
		}
		facebookInviteErrorWindow.openFlag = true;
	}

	private void LoadFacebookInviteListFailureNoFriends()
	{
		LoadFacebookInviteListFailure (null,  LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "招待出来るお友達が\nいません。" : "No friends to invite.");
	}

	/// <summary>
	/// Collects the userId of each grid button whose check sprite is visible; nothing is sent when
	/// none is checked.
	/// </summary>
	private void AppRequest()
	{
		trueFriendIdList = new List<string> ();
		for(int i=0, ni=facebookInviteButtonList.Count;i < ni;i ++){
			if (facebookInviteButtonList [i] == null) {
				continue;
			}
			if (facebookInviteButtonList [i].checkSprite.gameObject.activeSelf) {
				trueFriendIdList.Add (facebookInviteButtonList [i].userId);
			}
		}
		if (trueFriendIdList.Count <= 0) {
			return;
		}
		Cross.FacebookManager.AppRequest(GetTitleText(), GetMessageText(), AppRequestFinish, trueFriendIdList.ToArray());
	}
	private void AppRequestFinish(FBResult fbr)
	{
		if (fbr == null) {
			LoadFacebookInviteListFailure(null);
			return;
		}
		Cross.FacebookResult fr = Cross.FBResultCustom.Deserialize (fbr);
		// Fails with "try again" unless Facebook reports exactly as many recipients as were
		// checked.
		if (fr == null || fr.to == null || fr.to.Length <= 0 || trueFriendIdList == null || trueFriendIdList.Count <= 0 || fr.to.Length != trueFriendIdList.Count) {
			LoadFacebookInviteListFailure(null, LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "もう一度お試し下さい。" : "Please try again.");
			return;
		}
		string toIds = string.Empty;
		for(int i=0,ni=trueFriendIdList.Count;i<ni;i++){
			if (trueFriendIdList [i] == null) {
				continue;
			}
			if(i == 0){
				toIds += trueFriendIdList [i];
			} else {
				toIds = toIds + "_" + trueFriendIdList [i];
			}
		}
		// The same underscore-joined format as the load request, without the user's own Facebook
		// id.
		Cross.FacebookService.Invite(Global.deviceId, (int)successType, toIds, timeLimit, AppRequestSuccess, AppRequestFailure);
	}
	private void AppRequestSuccess(Cross.JsonOperation json)
	{
		// Only shows the success window; the reward is granted in Success.
		facebookInviteSuccessWindow.text = LocalizationCustom.Japanese (LocalizationCustom.LocalizeType.Normal) ? "通信が成功しました！" : "Success!";
		facebookInviteSuccessWindow.openFlag = true;
	}
	private void AppRequestFailure(Cross.JsonOperation json)
	{
		LoadFacebookInviteListFailure(null);
	}

	/// <summary>
	/// Closes the invite window and runs the optional callback. Heart adds a chance point and
	/// counts toward the limit of 3 checked when opening, then saves. StagePlayLock records a
	/// Facebook unlock.
	/// </summary>
	private void Success()
	{
		facebookInviteWindow.openFlag = false;
		if (success != null) {
			success();
		}
		if (successType == SuccessType.Heart) {
			SaveData.instance.data.chancePoint ++;
			SaveData.instance.data.facebookInviteNum ++;
			SaveData.instance.Save ();
		} else if (successType == SuccessType.StagePlayLock) {
			SaveData.instance.AddPlayLockStage (SaveData.PlayUnlockType.Facebook);
		}
	}
	/// <summary>
	/// When active is true, the friend was already chosen: its slot is cleared and OK is hidden.
	/// Otherwise the friend goes into the first slot whose userId is null or empty, copying its
	/// name, icon texture and icon scale. It returns false when every slot is taken, so the caller
	/// can refuse the pick.
	/// </summary>
	public bool SetDecision(FacebookInviteButton button, bool active)
	{
		if (active) {	//	解除
			for(int i=0, ni=facebookInviteButtonDecisionList.Count;i < ni;i ++){
				if (facebookInviteButtonDecisionList [i] == null) {
					continue;
				}
				if(facebookInviteButtonDecisionList [i].userId == button.userId){
					facebookInviteButtonDecisionList[i].userId = string.Empty;
					facebookInviteButtonDecisionList[i].friendName.gameObject.SetActive(false);
					facebookInviteButtonDecisionList[i].friendIcon.gameObject.SetActive(false);
					facebookInviteButtonDecisionList[i].dummySprite.gameObject.SetActive(true);
					break;
				}
			}
			okButton.SetActive (false);
		} else {
			int findNum = -1;
			for(int i=0, ni=facebookInviteButtonDecisionList.Count;i < ni;i ++){
				if (facebookInviteButtonDecisionList [i] == null || !string.IsNullOrEmpty(facebookInviteButtonDecisionList[i].userId)) {
					continue;
				}
				findNum = i;
				break;
			}
			if(findNum < 0 || findNum >= facebookInviteButtonDecisionList.Count){
				return false;
			}
			if (facebookInviteButtonDecisionList [findNum] == null) {
				return false;
			}
			facebookInviteButtonDecisionList[findNum].userId = button.userId;
			facebookInviteButtonDecisionList[findNum].friendName.text = button.friendName.text;
			facebookInviteButtonDecisionList [findNum].friendIcon.material.mainTexture = button.friendIcon.material.mainTexture;
			facebookInviteButtonDecisionList [findNum].friendIcon.transform.localScale = button.friendIcon.transform.localScale;
			facebookInviteButtonDecisionList[findNum].friendName.gameObject.SetActive(true);
			facebookInviteButtonDecisionList[findNum].friendIcon.gameObject.SetActive(true);
			facebookInviteButtonDecisionList[findNum].dummySprite.gameObject.SetActive(false);
			bool allDecided = true;
			// A single empty slot keeps OK hidden; null slots are ignored.
			for(int i=0, ni=facebookInviteButtonDecisionList.Count;i < ni;i ++){
				if (facebookInviteButtonDecisionList [i] == null) {
					continue;
				}
				if(string.IsNullOrEmpty(facebookInviteButtonDecisionList[i].userId)){
					allDecided = false;
				}
			}
			okButton.SetActive (allDecided);
		}
		return true;
	}
}
