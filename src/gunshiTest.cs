/*
 * Bridges the game to Android-side payment, install and social-share code, then turns payment
 * results into diamond and gold saves on the current role and refreshes the main view. A payment
 * result handler picks diamonds and gold, and the save goes through a fixed chain: diamonds are
 * saved first, and that save's callback saves gold, then either the UI is refreshed or gift
 * fashions are processed. The field saveGoldNum carries the pending gold from the diamond step to
 * its callback. The `sharing` flag blocks overlapping share coroutines until they finish or the
 * share callback clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class gunshiTest : MonoBehaviour 
{
	private
	
	GlobalMethod	mGlobalMethod									;
	/// <summary>
	/// Filled by install with the UnityPlayer class and its current activity; the share and payment
	/// methods create their own local Java class handles instead.
	/// </summary>
	AndroidJavaClass jc												;
	AndroidJavaObject jo											;	

	/// <summary>
	/// Gold waiting to be saved after the next diamond save returns; SaveDiamond(int, int) sets it
	/// and saveDiamondCallback resets it to 0 before saving the gold.
	/// </summary>
	int saveGoldNum													;
	
	/// <summary>
	/// Set while a share is running so a second ShareWX or ShareSina call exits at once; ShareWX
	/// clears it itself, while after ShareSina it stays set until SinaWeiboCallback runs.
	/// </summary>
	bool sharing													;
	
	/// <summary>
	/// The scoring window's transform, looked up once by ShareSina and kept; SinaWeiboCallback
	/// removes the loading indicator only when it has been found.
	/// </summary>
	Transform mTransform											;
	
	public static string YDMMAPPID = "YOUR_MM_APP_ID"				;
	public static string YDMMAPPKEY = "YOUR_MM_APP_KEY"				;
	
	void Awake()
	{
		mGlobalMethod = GetComponent<GlobalMethod>();
	}
	
	
	public void zhifu(string payCode)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
	}
	
	public void zhifu(int payfree)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
	}
	
	public void install(string apkname)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) 
		{
			return;
		}
		
		// Looks up the running activity through the UnityPlayer class and calls its "install"
		// method with the given name.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("install", apkname);
	}
	
	/// <summary>
	/// Keeps the gold amount for saveDiamondCallback; with goldNum 0 only diamonds are saved and
	/// the callback goes straight to UpdateNum.
	/// </summary>
	private void SaveDiamond(int diamondNum, int goldNum)
	{
		saveGoldNum = goldNum;
		SaveDiamond(diamondNum);
	}
	
	private void SaveDiamond(int diamondNum)
	{
		// The server is sent the new total rather than the increment, e.g. 120 current diamonds
		// plus 50 bought gives Num 120 + 50 = 170.
		int newDiamondNum = diamondNum + Global.CurrentRole.DiamondNum;
		
		SaveGoldConfig config = new SaveGoldConfig()
		{
			Num 											= newDiamondNum							,
			RoleId 											= Global.CurrentRole._id				,
			starNum 										= Global.CurrentRole.starNum			,
		};
		
		mGlobalMethod.SaveDiamond(config, saveDiamondCallback);
	}
	
	private void saveDiamondCallback(Role mRole)
	{
		if(mRole == null)
		{
			Debug.LogWarning("mRole is null");
		}
		else
		{
			Debug.LogWarning("mRole's name is: " + mRole.name);
		}
		
		// A returned role is applied only if it belongs to the same owner as the current role; a
		// null role only logs, so no gold save or UI refresh follows.
		if(mRole != null && mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole = mRole;

			if(saveGoldNum!=0)
			{
				SaveGoldConfig tConfig = new SaveGoldConfig()
				{
					Num 											= Global.CurrentRole.money+saveGoldNum		,
					RoleId 											= Global.CurrentRole._id					        ,
					starNum                                                                                                                         = Global.CurrentRole.starNum
				};
				
				// Cleared before the gold request goes out, so the callback of a later
				// diamond-only save does not add this gold again.
				saveGoldNum = 0;
    			
    			mGlobalMethod.SaveGold(tConfig, saveGoldCallback);
            }
			else
			{
				UpdateNum();
			}
		}
	}
	
	private void saveGoldCallback(Role mRole)
	{
		// Same owner check as saveDiamondCallback: a role for a different owner is ignored and the
		// UI is not refreshed.
		if(mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole = mRole;
			UpdateNum();
		}
	}
	
	/// <summary>
	/// Shows the current role's diamond and gold totals on the main view; called at the end of each
	/// save chain.
	/// </summary>
	public void UpdateNum()
	{
		mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString());
		
		mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
	}
	
	public IEnumerator ShareWX()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			yield break;
		}
		
		if(sharing)
		{
    		yield break;
    	}

    	sharing = true;
    	
		AndroidJavaClass cls = new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		
		string path = Application.persistentDataPath + "/share.png";
		
		// The screenshot is written with a relative name, which ends up under persistentDataPath,
		// the same folder as `path`; the half-second wait below gives the capture time to reach
		// the file before it is handed to the share call.
		Application.CaptureScreenshot("share.png");
		
		yield return new WaitForSeconds(0.5f);
		
		cls.CallStatic("sinaweiboShare", path);
		
		sharing = false;
		
		yield return null;
	}
	
	public IEnumerator ShareSina()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			yield break;
		}
		
		if(sharing)
		{
    		yield break;
    	}

    	sharing = true;
		
		AndroidJavaClass cls = new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		
		string path = Application.persistentDataPath + "/share.png";
		
		Application.CaptureScreenshot("share.png");
		
		yield return new WaitForSeconds(0.5f);
		
		cls.CallStatic("sinaweiboShare", path);
		
        // Finds the scoring window once, so the loading indicator can be placed on it while the
        // share runs.
        if(mTransform == null)
        {
        	mTransform = GameObject.Find("gameStart_001_Win_Scoring(Clone)").transform;
        }
        
	    if(mTransform != null)
	    {
	        // The loading indicator and the `sharing` flag stay in place until SinaWeiboCallback
	        // clears them.
	        mGlobalMethod.CreateLoading(mTransform);
	    }
		
		yield return null;
	}
	
	IEnumerator cap()
	{
		CaptureScreenshot();
		
		yield return null;
	}
	
	/// <summary>
	/// Saves the current screen as a PNG at a fixed path and returns that path, but only on
	/// Android; on other platforms the path stays empty and the method returns null without
	/// capturing anything.
	/// </summary>
	string CaptureScreenshot()
	{
		string dataPath = string.Empty;
		
        if (Application.platform == RuntimePlatform.Android) 
        {
        	dataPath = "/mnt/sdcard/Assetbundles/share.png";
        }
        
        if(string.IsNullOrEmpty(dataPath))
        {
        	return null;
        }
        
        Texture2D screenImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        
		// Copies the full screen area into the texture, and Apply uploads the pixels before they
		// are encoded.
		screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		
		screenImage.Apply();
		
		byte[] dataToSave = screenImage.EncodeToPNG();
		
		// The texture is only needed to produce the PNG bytes, so it is destroyed right after
		// encoding.
		Destroy(screenImage);
		
		// FileMode.Create overwrites any earlier screenshot at the same path.
		FileStream file = new FileStream(dataPath, FileMode.Create);
		
		file.Write(dataToSave, 0, dataToSave.Length);
		file.Close();
		
		return dataPath;
	}
	
	public void AppChinaOnline()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
	
		AndroidJavaClass cls = new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		cls.CallStatic("appchinaonline");
	}
	
	public void AppChinaOnlineCheck()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		AndroidJavaClass cls = new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		cls.CallStatic("appchinaonlinecheck");
		
	}
	
	public void AppChinaBuy(int money, string productName)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		AndroidJavaClass cls = new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		cls.CallStatic("appchinabuy", money, productName);
	}
	
	private void appChinaBuyCallback(string money)
	{
		int diamondNum = 0;
		int goldNum = 0;
		
		// The amount arrives as text that may be decimal, so it is parsed as a double and rounded
		// to an int; "2.0" becomes 2, which grants 20 diamonds.
		int mCoin = Convert.ToInt32(Convert.ToDouble(money));
		
		switch(mCoin)
		{
			case 2:
        		diamondNum = 20;
        	break;
        	
        	case 4:
        		diamondNum = 50;
        	break;
        	case 6:
        		diamondNum = 80;
        		break;
        		
        	// Grants both currencies: SaveDiamond(70, 5000) saves the diamonds first, and its
        	// callback then adds 5000 gold.
        	case 5:
        		diamondNum = 70;
        		goldNum = 5000;
        		break;
        		
        	// Revives the player on the resurgence window. diamondNum stays 0, so the method
        	// returns below without saving anything.
        	case 1:
        		gameStart_002_Win_Resurgence mgameStart_002_Win_Resurgence = GameObject.Find("gameStart_002_Win_Resurgence(Clone)").GetComponent<gameStart_002_Win_Resurgence>();
        		
        		if(mgameStart_002_Win_Resurgence != null)
        		{
        			mgameStart_002_Win_Resurgence.SetResurgence();
        		}
               break;
        	default:
        		diamondNum = 0;
        		goldNum = 0;
        		break;
		}
		
		// Amounts not handled above, and the revive case, leave diamondNum at 0 and skip the save
		// chain.
		if (diamondNum == 0)
		{
			return;
		}
		
		SaveDiamond(diamondNum, goldNum);
	}
	
	public void YDMMInit(string appid, string appkey)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		using (AndroidJavaClass ajc = new AndroidJavaClass("com.zenlerix.zhangxiaohe.CustomUnityPlayerActivity"))
        {
        	using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("payWrapperMM"))
       	 	{
            	ajo.Call("Unity_Init");
        	}
    	}
	}
	
	public void YDMMBuy(string produceId, int num)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// An empty product id is never sent to the Java payment call.
		if(string.IsNullOrEmpty(produceId))
		{
			return;
		}
		
		using (AndroidJavaClass ajc = new AndroidJavaClass("com.Company.sdkdemo.GameSdk"))
		{
			ajc.CallStatic("pay", produceId, 1);
		}
	}
	
	/// <summary>
	/// Handles each gift id only once. If the id is not yet in Global.HaveGiftNum, it calls Cost
	/// for each fashion in Global.GiftFashionId, waiting half a second between calls. It then
	/// appends the id followed by "_" to HaveGiftNum, saves that string under "haveGiftNum" in
	/// PlayerPrefs, and refreshes the buttons of the GiftManager on the object named after the id.
	/// A known id skips straight to the UI refresh. The check is a substring match on the joined
	/// string.
	/// </summary>
	IEnumerator SaveGift(string ydmmId)
	{
		if(!Global.HaveGiftNum.Contains(ydmmId))
		{
			for(int i =0; i < Global.GiftFashionId.Count; ++ i) 
			{
				
				Debug.Log("Global.GiftFashionId[i].ToString(): " + Global.GiftFashionId[i] + " Price: " + Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
				
				mGlobalMethod.Cost(Global.GiftFashionId[i].ToString(), delegate(Role role2)
			    {
					Debug.Log("role2: " + role2.money + "DiamondNum: " + role2.DiamondNum);
			    	Global.CurrentRole = role2;
			    });
			    
			    yield return new WaitForSeconds(0.5f);
			}
			
			Global.HaveGiftNum += ydmmId + "_";
			
			PlayerPrefs.SetString("haveGiftNum", Global.HaveGiftNum);
			
			GameObject.Find(ydmmId).GetComponent<GiftManager>().InitializeBtnState();
		}
		
		UpdateNum();
	}
	
	private void PayReturn(string val)
	{
		// "-1" discards the gift fashions queued for this purchase, and nothing is granted.
		if(val == "-1")
		{
			Global.GiftFashionId = new List<int>();
			return;
		}
		
		int diamondNum = 0;
		int newGold = 0;
		
		switch(val)
		{
			// The three gift cases add up the prices of the queued fashions and add that sum to
			// the gold grant; for example, prices 300 and 200 give newGold 5000 + 500 = 5500 here,
			// together with 60 diamonds. Diamonds are saved first, then gold on top of the money
			// of the returned role, and then SaveGift runs.
			case "30000824934006":
			
						int fashionCost1 = 0;
						
						newGold = 0;
						for(int i = 0; i < Global.GiftFashionId.Count; ++ i)
						{
							fashionCost1 += Convert.ToInt32(Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
						}
						
						diamondNum = 60;
						
						newGold = 5000 + fashionCost1;
						
						int newDiamondNum1 = diamondNum + Global.CurrentRole.DiamondNum;
						
						SaveGoldConfig saveDiamond1 = new SaveGoldConfig()
						{
							Num 											= newDiamondNum1							,
							RoleId 											= Global.CurrentRole._id					,
							starNum                                                                                 = Global.CurrentRole.starNum
						};
						
						mGlobalMethod.SaveDiamond(saveDiamond1, delegate(Role role)
				    	{
							SaveGoldConfig tConfig1 = new SaveGoldConfig()
							{
								Num 											= role.money+newGold			,
								RoleId 											= role._id						                            ,
								starNum                                                                                         = role.starNum
							};
						
						    newGold =0;
						
						    mGlobalMethod.SaveGold(tConfig1, delegate(Role role1)
						    {
						    	Global.CurrentRole = role1;
						    	StartCoroutine(SaveGift("30000824934006"));
						    });
				    	});
						// Returns before the list reset at the end of the method, because SaveGift
						// still reads Global.GiftFashionId when the callbacks finish.
						return;
			case "30000824934014":
						int fashionCost2 = 0;
						
						newGold = 0;
						for(int i = 0; i < Global.GiftFashionId.Count; ++ i)
						{
							fashionCost2 += Convert.ToInt32(Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
							
							Debug.Log("Global.GiftFashionId[i]: " + Global.GiftFashionId[i]);
							
							Debug.Log("Price: " +  Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
						}
						diamondNum = 10;
						
						newGold = 5000 + fashionCost2;
						
						Debug.Log("newGold: " + newGold+"fashionCost: "+fashionCost2);
						
						int newDiamondNum2 = diamondNum + Global.CurrentRole.DiamondNum;
						
						SaveGoldConfig saveDiamond2 = new SaveGoldConfig()
						{
							Num 											= newDiamondNum2							,
							RoleId 											= Global.CurrentRole._id					,
							starNum                                                                                 = Global.CurrentRole.starNum
						};
						saveDiamond2.starNum = Global.CurrentRole.starNum;
						
						mGlobalMethod.SaveDiamond(saveDiamond2, delegate(Role role)
				    	{
							Debug.Log("role: " + role.money + "DiamondNum: " + role.DiamondNum);
							SaveGoldConfig tConfig1 = new SaveGoldConfig()
							{
								Num 											= role.money+newGold			,
								RoleId 											= role._id					
							};
							tConfig1.starNum = role.starNum;
						
						    newGold =0;
						
						    mGlobalMethod.SaveGold(tConfig1, delegate(Role role1)
						    {
						    	Debug.Log("role1: " + role1.money + "DiamondNum: " + role1.DiamondNum);
						    	Global.CurrentRole = role1;
						    	StartCoroutine(SaveGift("30000824934014"));
						    });
				    	});
						
						return;
			case "30000824934015":
						int fashionCost3 = 0;
						
						newGold = 0;
						for(int i = 0; i < Global.GiftFashionId.Count; ++ i)
						{
							fashionCost3 += Convert.ToInt32(Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
							
							Debug.Log("Global.GiftFashionId[i]: " + Global.GiftFashionId[i] + "  Price: " + Global.Fashions[Global.GiftFashionId[i].ToString()].Price);
						}
						diamondNum = 80;
						
						newGold = 60000 + fashionCost3;
						
						Debug.Log("newGold: " + newGold+"  fashionCost: "+fashionCost3);
						
						int newDiamondNum3 = diamondNum + Global.CurrentRole.DiamondNum;
						
						SaveGoldConfig saveDiamond3 = new SaveGoldConfig()
						{
							Num 											= newDiamondNum3							,
							RoleId 											= Global.CurrentRole._id					,
							starNum                                                                                 = Global.CurrentRole.starNum
						};
						saveDiamond3.starNum = Global.CurrentRole.starNum;
						
						mGlobalMethod.SaveDiamond(saveDiamond3, delegate(Role role)
				    	{
				    			Debug.Log("role: " + role.money + "DiamondNum: " + role.DiamondNum);
							SaveGoldConfig tConfig1 = new SaveGoldConfig()
							{
								Num 											= role.money+newGold			,
								RoleId 											= role._id						                            ,
								starNum                                                                                         = role.starNum
							};
						
						    newGold =0;
						
						    mGlobalMethod.SaveGold(tConfig1, delegate(Role role1)
						    {
						    	Debug.Log("role1: " + role1.money + "DiamondNum: " + role1.DiamondNum);
						    	Global.CurrentRole = role1;
						    	StartCoroutine(SaveGift("30000824934015"));
						    });
				    	});
						
						return;
			// The plain diamond codes only set diamondNum; newGold stays 0, so SaveDiamond below
			// saves the diamonds and then refreshes the UI.
			case "30000824934007":
					diamondNum = 20;
					break;
					
			case "30000824934008":
					diamondNum = 45;
					break;
					
			case "30000824934009":
					diamondNum = 110;
					break;
					
			case "30000824934010":
					diamondNum = 190;
					break;
					
			case "30000824934011":
					diamondNum = 280;
					break;
					
			case "30000824934012":
					diamondNum = 420;
					break;
					
			case "30000824934013":
						gameStart_002_Win_Resurgence mgameStart_002_Win_Resurgence = GameObject.Find("gameStart_002_Win_Resurgence(Clone)").GetComponent<gameStart_002_Win_Resurgence>();
		        		
		        		// When a resurgence window exists, the player is revived; otherwise the
		        		// role's current diamond count is saved unchanged and the returned role is
		        		// stored. diamondNum stays 0 in both branches.
		        		if(mgameStart_002_Win_Resurgence != null)
		        		{
		        			mgameStart_002_Win_Resurgence.SetResurgence();
		        		}
		        		else
		        		{
		        			SaveGoldConfig mConfig = new SaveGoldConfig()
							{
								Num 											= Global.CurrentRole.DiamondNum			,
								RoleId 											= Global.CurrentRole._id						                            
							};
							mConfig.starNum = Global.CurrentRole.starNum;
							mGlobalMethod.SaveDiamond(mConfig, delegate(Role mRole)
					    	{
					    		Global.CurrentRole = mRole;
							});
		        		}
						break;
						
			default:
					diamondNum = 0;
					newGold = 0;
					break;
		}
		
		// Each result that falls through to here clears the queued gift fashions.
		Global.GiftFashionId = new List<int>();
		
		if (diamondNum == 0)
		{
			return;
		}
		
		SaveDiamond(diamondNum, newGold);
	}
	
	private void SinaWeiboCallback(string data)
	{
		// "1" hides the share button; every result clears `sharing` and removes the loading
		// indicator that ShareSina created.
		if(data == "1")
		{
			GameObject shareButton = GameObject.Find("007_Btn_Share");
			
			if(shareButton != null)
			{
				NGUITools.SetActive(shareButton, false);
			}
		}
		
		sharing = false;
		
		if(mTransform != null)
		{
		    mGlobalMethod.DeleteLoading();
		}
	}
}
