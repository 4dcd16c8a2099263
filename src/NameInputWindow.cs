/*
 * Runs a name-entry window for the player's name, an owned cat's name or a guild name, chosen by
 * the flags set on the component. Start may open the window by itself for a first-time player
 * name. Open, OpenCatName and OpenGuildName reopen it and store the starting text in nameWork.
 * SaveUserName compares the submitted text with nameWork and writes it to the matching place, and
 * ClickRandom fills in a generated suggestion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NameInputWindow : MonoBehaviour {
	public UIInput inputName;
	public MessageWindow window;
	public UILabel titleText;

	public bool catNameFlag = false;
	public bool babyCatNameFlag = false;
	[SerializeField]
	private bool guildNameFlag = false;
	[SerializeField]
	private GuildManager guildManager;
	public HelpManager catHelpManager;

	private const string AlreadyNameInputFlag_SaveKey = "AlreadyNameInputFlag";
	/// <summary>
	/// The getter also repairs the stored flag: if save data already holds a non-empty user name
	/// while the preference is still 0, it writes 1 first, so such saves count as named. The setter
	/// does nothing, and SaveUserName writes the preference directly.
	/// </summary>
	public static bool AlreadyNameInputFlag {
		get {
			if (SaveData.instance != null && SaveData.instance.data != null && 
				!string.IsNullOrEmpty(SaveData.instance.data.userName) && 
				PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 0) {
				//フラグ未設定だったら補正を行う
				PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
			}
			return PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 1;
		}
		private set {
		}
	}

	private string nameWork;

	/// <summary>
	/// Both stay -1 until OpenCatName supplies the cat being renamed, and SaveUserName passes them
	/// to the cat name update.
	/// </summary>
	private int catNo = -1;
	private int identityNo = -1;

	[SerializeField]
	private GameObject randomObject;
	[SerializeField]
	private UILabel randomText;
	private const string RandomJp = "ランダム";
	private const string RandomEn = "Random";

	public void Start() {
		// Since && binds tighter than ||, the window stays closed if the name flag is set, or
		// catFlag is on outside the Cage scene, or catFlag is on with a help manager whose
		// HelpFlag is false.
		if (!catNameFlag && !guildNameFlag) {
			//名前入力済みの場合は、ウィンドウを開かない
			if (AlreadyNameInputFlag || (
				MainManager.instance.catFlag &&
				SceneManager.GetActiveScene().name != "Cage" || (
					MainManager.instance.catFlag && catHelpManager && !catHelpManager.HelpFlag
				))) {
				return;
			}

			nameWork = string.Empty;
			inputName.text = nameWork;

			//ここの文字は
			//ユーザー名前を登録する画面の使用で決まっているので
			inputName.defaultText = LocalizationCustom.Get("477");
			
			window.openFlag = true;
			
			randomObject.SetActive(true);
			randomText.text = LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Button) ? RandomJp : RandomEn;
		}
		else {
			nameWork = string.Empty;
			inputName.text = nameWork;
		}
		
		InitText();
	}

	private void Update() {

	}

	private void SaveUserName() {
		if (!catNameFlag) {
			// Outside cat mode, an empty entry returns before Close, so the window stays open
			// until a name is typed.
			if (inputName.text == string.Empty) {
				return;
			}
		}
		
		window.Close();

		//前回と同じだったら登録しない
		if (nameWork == inputName.text) {
			if (babyCatNameFlag) {
				CatSelectWindow.CatSelectOpenFlag = true;
				//子猫に名前を付けた場合
				SceneManager2.instance.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}
			return;
		}
		
		if (guildNameFlag) {
			//ギルド名登録
			if (guildManager != null) {
				// Guild names are passed on here without SaveData.instance.Save being called.
				guildManager.GuildGen(inputName.text);
			}
		}
		else {
			//ネコの場合は保存先が違う
			if (!catNameFlag) {
				SaveData.instance.data.userName = inputName.text;
				MainManager.instance.InitUserStatus();
				
				PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
			}
			else {
				//所持しているネコの名前を更新する
				SaveData.instance.oRMAccess.UpdateName(ORMAccess.CategoryType.Cat, catNo, identityNo, inputName.text);
			}

			SaveData.instance.Save();

			// Reloads the active scene with CatSelectOpenFlag raised.
			if (babyCatNameFlag) {
				CatSelectWindow.CatSelectOpenFlag = true;
				
				//子猫に名前を付けた場合
				SceneManager2.instance.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}
		}
	}

	private void InitText() {
		if (!catNameFlag) {
			inputName.defaultText = LocalizationCustom.Get("472");
			if (MainManager.instance.catFlag && !guildNameFlag) {
				titleText.text = LocalizationCustom.Get("473");
			}
			else {
				titleText.text = LocalizationCustom.Get("474");
			}
		}
		else {
			inputName.defaultText = LocalizationCustom.Get("475");
			if (babyCatNameFlag) {
				titleText.text = LocalizationCustom.Get("476");
			}
			else {
				titleText.text = LocalizationCustom.Get("477");
			}
		}
	}

	public void Open() {
		// Starting from the saved name makes an unchanged submit skip the write in SaveUserName.
		nameWork = SaveData.instance.data.userName;
		inputName.text = nameWork;
		
		InitText();
		
		window.Open();
		
		randomObject.SetActive(false);
	}

	public void OpenCatName(string name, int catNo, int identityNo) {
		//編集ボタンから呼び出す、現在のネコの番号
		this.catNo = catNo;
		this.identityNo = identityNo;
		
		nameWork = name;
		inputName.text = nameWork;
		
		InitText();
		
		window.Open();
		
		randomObject.SetActive(false);
	}

	public void OpenGuildName() {
		nameWork = string.Empty;
		inputName.text = nameWork;
		
		InitText();
		
		window.Open();
		
		randomObject.SetActive(false);
	}

	private string[] name1Jp = new string[]{"ハム", "ハムハム", "ハムスター", "ハムちゃん", "ハム", "はむはむ", "ハッピー", "はむ", "もふもふ", "ひまわり"};
	private string[] name2Jp = new string[]{"のお家", "のおうち", "ハウス", "のいえ", "のおへや", "ランド", "小屋", "ず", "ライフ", "ホーム"};
	private string[] name1En = new string[]{"pipi", "hamham", "Kawaii", "my", "fluffy", "Ham", "angel", "Sweet", "ham", "Hammy"};
	private string[] name2En = new string[]{"life", "cage", "room", "ham", "cute", "love", "home", "land", "Home", "park"};
	public void ClickRandom() {
		var japaneseFlag = LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal);
		
		var name1 = japaneseFlag ? name1Jp : name1En;
		var name2 = japaneseFlag ? name2Jp : name2En;

		// The int overload of Range excludes its maximum, so each index runs from 0 to 9. For
		// example, name1En[9] plus name2En[6] gives Hammyhome. The Japanese prefix list holds one
		// entry twice, which doubles its chance.
		string name = name1[UnityEngine.Random.Range(0, name1.Length)] + name2[UnityEngine.Random.Range(0, name2.Length)];

		//再度取得
		while (name == inputName.value) {
			name = name1[UnityEngine.Random.Range(0, name1.Length)] + name2[UnityEngine.Random.Range(0, name2.Length)];
		}

		inputName.value = name;
	}
}
