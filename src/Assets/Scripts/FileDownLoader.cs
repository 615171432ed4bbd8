/*
 * Runs the startup download screen. With no network it shows the offline popup. Otherwise
 * ServerCheck reads a base URL from Constant.DOWNLOAD_SERVER and pings it, and GetDownLoadFileInfo
 * fetches lines of name,md5. CheckDownLoadFile downloads missing or mismatching files through
 * WriteFileData, and each good file raises procCounter. Update turns procCounter into the progress
 * bar and calls NextScene once every file counts. Any server failure shows serverOut and ends the
 * chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;

public class FileDownLoader : MonoBehaviour {

	//ダウンロードファイルの名前とチェックサム
	private const string DOWNLOAD_INFO_SOUND_FILE = "download_info_sound.txt";

	private const string MINICHARA_DIR = "MiniChara/Adventure/0/";
	private string[] MINICHARA_RUN = new string[] {"run0", "run1", "run2", "run3", "run4"};
	
	public GameObject miniChara;
	public Image charaImg;

	private GameObject game;
	private GameData gameData;
	private SoundManager sound;
	private LocalizeData localize;
	/// <summary>
	/// fileName, fileCheck, checkCounter and downloadInfo are parallel arrays indexed by list line,
	/// all sized in GetDownLoadFileInfo.
	/// </summary>
	private string[] fileName;
	private string[] fileCheck;
	private int[] checkCounter;
	private int procCounter;
	private int tmpProcCounter;
	/// <summary>
	/// Set only after the list is parsed, so Update never reads fileName while it is null.
	/// </summary>
	private bool updateFlg;

	private string[] downloadInfo;
	private string downloadPath;
	
	private int walkFlg;
	
	private float actionTimer;
	private float walkChangeTime = 0.3f;

	public Image nowLoading;
	public Image fill;
	public Text tips;
	public TipsData tipsData;
	public GameObject networkOutSet;
	public GameObject errorAlert;
	public GameObject serverOut;

	void Awake(){
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
    void Start() {
        name = "FileDownLoad";
        transform.SetParent(GameObject.Find("ui_popup_place").transform);
        transform.localPosition = Vector2.zero;
        transform.localScale = Vector2.one;
        
        // Integer Random.Range excludes its upper bound, so Count is a valid limit.
        tips.text = tipsData.sheets[0].list[UnityEngine.Random.Range(0,tipsData.sheets[0].list.Count)].tips;
        
        if(Application.internetReachability == NetworkReachability.NotReachable){
        	Instantiate(networkOutSet);
        }else{
        	StartCoroutine("ServerCheck");        	
        	StartCoroutine("LoadingAction");
        }
    }
	
	/// <summary>
	/// サーバーの死活確認
	/// </summary>
	IEnumerator ServerCheck(){

        WWW www_download_file = new WWW(Constant.DOWNLOAD_SERVER);
        yield return www_download_file;
        if(string.IsNullOrEmpty(www_download_file.error) == false){
        	//ホスト名取得失敗
        	Instantiate(serverOut);
        	yield break;
        }
        //DownLoadサーバのデータがない時
        if(www_download_file.text == null || www_download_file.text.Trim() == string.Empty){
        	//DownLoadサーバのデータがない時
        	Instantiate(serverOut);
			yield break;
		}
		// The reply body becomes the base URL that every later request appends a name to.
		downloadPath = www_download_file.text;

		WWW www = new WWW(downloadPath+Constant.SERVER_CHECK);
		yield return www;
        if(string.IsNullOrEmpty(www.error) == false){
        	//死活チェック失敗
        	Instantiate(serverOut);
        	yield break;
        }

		StartCoroutine("GetDownLoadFileInfo");
	}

	/// <summary>
	/// DownLoadすべきファイルの情報をサーバから取得する
	/// </summary>
	IEnumerator GetDownLoadFileInfo(){

		WWW www = new WWW(downloadPath+Constant.DOWNLOAD_INFO_FILE);
		yield return www;
		if(string.IsNullOrEmpty(www.error) == false){
        	//DownLoadサーバのデータ取得失敗時
        	Instantiate(serverOut);
			yield break;
		}
		if(string.IsNullOrEmpty(www.error) == false){
			//サーバー情報取得失敗
			Instantiate(serverOut);
			yield break;
		}
		//何もデータがない時
		if(www.text == null || www.text.Trim() == string.Empty){
			//サーバー情報取得失敗
			Instantiate(serverOut);
			yield break;
		}

		string fileStr = www.text;

		//改行で分ける
		string[] fileInfoLine = fileStr.Split(new char[]{"\n"[0]}, System.StringSplitOptions.RemoveEmptyEntries);
		fileName = new string[fileInfoLine.Length];
		fileCheck = new string[fileInfoLine.Length];
		checkCounter = new int[fileInfoLine.Length];
		downloadInfo = new string[fileInfoLine.Length];
		for (int i = 0; i < fileInfoLine.Length; i++) {
			//,で分ける
			string[] fileInfo = fileInfoLine [i].Split ("," [0]);
			fileName [i] = fileInfo [0];
			fileCheck [i] = fileInfo [1];
			// A name resolving outside persistentDataPath aborts the whole list before anything is
			// written.
			if(IsInsideDataPath(fileName [i]) == false){
				//サーバー情報が不正
				Instantiate(serverOut);
				yield break;
			}
		}

		updateFlg = true;
		StartCoroutine ("CheckDownLoadFile");
	}

	/// <summary>
	/// DownLoadファイルをチェックする
	/// </summary>
	IEnumerator CheckDownLoadFile(){
		
		//取得するファイル数だけ処理
		for (int i = 0; i < fileName.Length; i++){
			string file = Application.persistentDataPath+"/"+fileName[i];	
			if (!System.IO.File.Exists (file)) {
				//ファイルなし
				if(i%10 == 0){
					yield return StartCoroutine("WriteFileData", i);	
				}else{
					StartCoroutine("WriteFileData", i);	
				}
			}else{
				//ファイルあり
				if(CheckFile(file, i) == false){
					if(i%10 == 0){
						yield return StartCoroutine("WriteFileData", i);	
					}else{
						StartCoroutine("WriteFileData", i);	
					}
				}else{
					yield return new WaitForSeconds(0.001f);
					procCounter++;
				}
			}
		}
	}

	/// <summary>
	/// ファイルダウンロード＆正常性チェック
	/// </summary>
	IEnumerator WriteFileData(int procNo)
	{

		WWW www = new WWW (downloadPath + fileName[procNo]);
		while (!www.isDone) {
			yield return null;
		}
		
		//ダウンロードファイル書き出し
		string file = Application.persistentDataPath+"/"+fileName[procNo];	
		// The body is written before it is checked, so a bad download replaces the local file
		// until a retry passes.
		System.IO.File.WriteAllBytes(file, www.bytes);

		if(CheckFile(file, procNo) == false){
			// Each index gets three downloads. On the third bad checksum the error popup appears
			// once, found by its DownLoadError name, and procCounter never reaches the total.
			checkCounter[procNo]++;
			if(checkCounter[procNo] == 3){
				if(GameObject.Find("DownLoadError") == false){
					Instantiate(errorAlert);
				}
				yield break;
			}
			StartCoroutine("WriteFileData", procNo);	
		}else{
			procCounter++;
		}

	}

	/// <summary>
	/// ファイル名が保存先フォルダの中を指しているかチェック
	/// </summary>
	private bool IsInsideDataPath(string name){
		try{
			// GetFullPath resolves segments such as .. before the prefix test. The appended
			// separator stops a sibling folder with the same leading name from passing. Any
			// exception counts as outside.
			string basePath = System.IO.Path.GetFullPath(Application.persistentDataPath);
			string full = System.IO.Path.GetFullPath(basePath + "/" + name);
			string prefix = basePath.TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
			return full.StartsWith(prefix, System.StringComparison.Ordinal);
		}catch(System.Exception){
			return false;
		}
	}

	/// <summary>
	/// チェックサムがあってるかチェック
	/// </summary>
	bool CheckFile(string file, int procNo){
		bool flg;
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		byte[] bs = MD5.ComputeHash(fs);
		// Uppercase hex without dashes; Equals is case-sensitive, so list checksums must match
		// this form.
		string check = System.BitConverter.ToString(bs).Replace("-", string.Empty);
		downloadInfo[procNo] = fileName[procNo]+","+check;

		//check
		if (check.Equals(fileCheck[procNo])) {
			flg = true;
		} else {
			flg = false;
		}
		fs.Close ();
		
		return flg;
	}

    void Update(){

		ActionWalk();

		if(updateFlg){
			// With 40 of 80 files done the fill is 0.5 and the mini character sits at 320 * 0.5 -
			// 160 = 0, walking from -160 to 160.
			fill.GetComponent<Image>().fillAmount = (float)procCounter / (float)fileName.Length;

			if(procCounter != tmpProcCounter){
				tmpProcCounter = procCounter;
				miniChara.transform.localPosition = new Vector2(320 * fill.GetComponent<Image>().fillAmount - 160, miniChara.transform.localPosition.y);
			}
			if(procCounter == fileName.Length){
				// Cleared first so NextScene runs only once.
				updateFlg = false;
				NextScene();
			}
		}
    }

    IEnumerator LoadingAction(){
    	
    	Hashtable hashNow = new Hashtable();
		hashNow.Add("from", 1.0f);
    	hashNow.Add("to", 0.0f);
    	hashNow.Add("time", 1.0f);
    	hashNow.Add("looptype", iTween.LoopType.pingPong);
		hashNow.Add("onupdate", "BlinkStartImg");
		hashNow.Add("easetype", iTween.EaseType.linear);
    	iTween.ValueTo(this.gameObject, hashNow);
    	
    	yield return new WaitForSeconds(2.0f);
    	StartCoroutine("LoadingAction");
    }

	//保存されたファイルからボイスデータをセットする
	public void SetSound()
	{
		StartCoroutine("SetSoundData");
	}
    
	//保存されたファイルからボイスデータをセットする
	IEnumerator SetSoundData()
	{
		//取得終了していたら
		AudioClip[] tmpSound = sound.BGM;
		// The array grows to the ENUM_BGM count with old clips copied over, so the enum must not
		// be shorter than the old array.
		sound.BGM = new AudioClip[System.Enum.GetNames(typeof(SoundManager.ENUM_BGM)).Length];
		for(int i = 0; i < tmpSound.Length; i++)
		{
			sound.BGM[i] = tmpSound[i];
		}
		
		for(int i = 0; i < sound.BGM.Length-1; i++)
		{
			yield return StartCoroutine("SetVoiceDataProc", i);		
		}
		PlayerPrefs.SetInt ("DownLoad", 1);
		yield return null;
		NextScene();
	}
	
	//保存されたファイルからボイスデータをセットする
	IEnumerator SetVoiceDataProc(int procNo)
	{
		string path = Constant.WITTE_FILE_PATH; 
		yield return null;
	}

    void BlinkStartImg(float value){
        nowLoading.color = new Color(1,1,1, value);
    }

	public void NextScene(){
		//DLしたよフラグを
		PlayerPrefs.SetInt ("DownLoad", 1);
       
		// First launch goes to Opening, an empty girl name to NameMaking, anything else to
		// GameMain. GameData is found by object name here, not by tag.
		if(GameObject.Find("GameData").GetComponent<GameData>().saveData.firstFlg == true){
			SceneManager.LoadScene("Opening");
		}else if(GameObject.Find("GameData").GetComponent<GameData>().activeGirl.name == string.Empty){
			SceneManager.LoadScene("NameMaking");
		}else{
			SceneManager.LoadScene("GameMain");
		}
	}
	
	/// <summary>
	/// 待機アクションのミニキャラ
	/// </summary>
	private void ActionWalk(){
		
		actionTimer += Time.deltaTime;
		// Every 0.3 s the run frame advances, wrapping from run4 to run0.
		if(actionTimer>= walkChangeTime){
			actionTimer = 0f;
			
			walkFlg++;
			if(walkFlg >= MINICHARA_RUN.Length){
				walkFlg = 0;
			}
			charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR+MINICHARA_RUN[walkFlg]);
			charaImg.SetNativeSize();
		}
		
		
	}
}
