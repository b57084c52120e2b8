/*
 * Shows the game notice text and, when Global.isUpDateNoti is set, an update button. Update
 * disables both buttons and then either asks DownloadUpdatePanelScript to download
 * Global.NewVersion into MUiSlider's progress, or closes the notice when no version is set. After
 * the download, FinishLoadScene renames the file to an .apk beside it and passes it to
 * gunshiTest.install. SaveVersion then records the version in PlayerPrefs and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class mainView_011_noti : MonoBehaviour {
	public UISlider MUiSlider;

	public GameObject updateBtn;
	public GameObject cancelBtn;
	public UILabel MUiLabel;

	bool isClickUpdateBtn=false;

	GlobalMethod mGlobalMethod;
	DownloadUpdatePanelScript mDownloadUpdatePanelScript;
	gunshiTest mGunshiTest;
	void Awake(){
		UIEventListener.Get(updateBtn).onClick = ClickUpdate;
		UIEventListener.Get(cancelBtn).onClick = ClickCancel;
		mGlobalMethod = GetComponent<GlobalMethod>();
		mDownloadUpdatePanelScript = DownloadUpdatePanelScript.Init;
		mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
	}
	// Use this for initialization
	void Start () {
		MUiLabel.text = Global.Noti;
		NGUITools.SetActive(updateBtn,Global.isUpDateNoti);
	}
//游戏公告的取消按钮
	void ClickCancel(GameObject go)
	{
		Destroy(gameObject);

	}
//更新按钮回调函数
	void ClickUpdate(GameObject go)
	{
		// The flag plus the disabled colliders stop a second download from starting while one is
		// running.
		if(isClickUpdateBtn){return;}
		mGlobalMethod.CreateLoading(transform);
		isClickUpdateBtn = true;
		updateBtn.GetComponent<BoxCollider>().enabled =false;
		cancelBtn.GetComponent<BoxCollider>().enabled =false;
		UpdateVersion();
	}
// 更新公告
	IEnumerator UpdateNoti(){

		WWW www = new WWW(Global.NotiSource);

		yield return www;
		string[] mNoti = www.text.Split('#');
		MUiLabel.text = mNoti[1];
		isClickUpdateBtn=false;
		mGlobalMethod.DeleteLoading();
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}
	void UpdateVersion()
	{
		
		if(!string.IsNullOrEmpty(Global.NewVersion))
		{
			mDownloadUpdatePanelScript.LoadScene(Global.NewVersion,MUiSlider,FinishLoadScene);
		}
		else
		{
			Global.isUpDateNoti=false;
			isClickUpdateBtn=false;
			Destroy(gameObject);
		}
		
	}
	public void FinishLoadScene()
	{
		// The text before the first dot becomes the apk name; for example "abc.zip" becomes
		// "abc.apk" in the same folder.
		string[] nameParts = Global.NewVersion.Split('.');
		Debug.Log(nameParts[0]);
		// File.Move throws if the destination exists, so any earlier apk of that name is removed
		// first.
		System.IO.File.Delete(FileSystemPath()+ nameParts[0]+".apk");
		System.IO.File.Move(FileSystemPath()+Global.NewVersion,FileSystemPath()+ nameParts[0]+".apk");
		Global.isUpDateNoti=false;
		isClickUpdateBtn=false;
		mGunshiTest.install(FileSystemPath()+nameParts[0]+".apk");

		SaveVersion();

	}
	
	/// <summary>
	/// The default is an Assetbundles folder under the working directory, replaced by a fixed
	/// sdcard path on Android and by persistentDataPath on iOS.
	/// </summary>
	private string FileSystemPath()
	{
		//文件系统路径
		string path = System.IO.Directory.GetCurrentDirectory() 
			+ System.IO.Path.DirectorySeparatorChar+"Assetbundles"
				+System.IO.Path.DirectorySeparatorChar;
		
		if (Application.platform == RuntimePlatform.Android) 
		{			
			path = "/mnt/sdcard/Assetbundles/" ;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{			
			path = Application.persistentDataPath + "/Assetbundles/" ;
		}
		
		return path;
	}
	void SaveVersion()
	{
		PlayerPrefs.SetString("NotiData",Global.NewVersion);
		
		Destroy(gameObject);
	}
}
