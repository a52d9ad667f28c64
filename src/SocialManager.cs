using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.IO;
public class SocialManager : MonoBehaviour {

	[HideInInspector]
	public bool SNSshareFlg = true;

	private bool SS_Mode;
	// Reference to the Singleton instance
	static SocialManager myInstance;
	public List<string> Twitter_HashTag = new List<string>() {
		"#ネハンサガ"
	};
	public List<string> PushText = new List<string>() {
		"クリアしたよ"
	};
	public List<string> PicturePath = new List<string>() {
		"Clear9_1.png"
	}; 
	
	public string Android_URL;
	public string iOS_URL;
	
	public string email = "";
	
	private string MainPath = "SocialConnectorTexture/";
	
	private bool file_Check = false;
	
	public static SocialManager Instance
	{
		get { return myInstance; }
	}

	void Awake ()
	{
		// if there is no Instance already
		if ( myInstance == null )
		{
			myInstance = this;
		}
	}
	
	public void call_ReviewURL()
	{
#if UNITY_IOS && !UNITY_EDITOR
		Application.OpenURL(iOS_URL);
#else
		Application.OpenURL(Android_URL);
#endif
	}

	public void call_SNS_Default()
	{
		call_SNS(0,"");
	}
	public void call_SNS_SS_Default()
	{
		call_SNS_SS(0,"");
	}

	public void call_SNS(int m_Index, string m_AddText)
	{
		//いったんSNSに送る処理を止める
		if (SNSshareFlg == false)
			return;
		
		SNSshareFlg = false;
		string TargetPushText = PushText[m_Index] + m_AddText;
		string TargetPicture = MainPath + PicturePath[m_Index];

		StartCoroutine(IE_SettingPicPath(TargetPushText, TargetPicture));
	}

	// 画面全体をシェアしたいとき用
	public void call_SNS_SS(int m_Index, string m_AddText)
	{
		//いったんSNSに送る処理を止める
		if (SNSshareFlg == false)
			return;
		
		SNSshareFlg = false;
		string TargetPushText = PushText[m_Index] + m_AddText;
		
		StartCoroutine(IE_SettingPicPath(TargetPushText));
	}
	// 画面全体をシェアしたいとき用
	IEnumerator IE_SettingPicPath(string m_stPushText,string m_stPicPath="")
	{

#if UNITY_ANDROID && !UNITY_EDITOR
		int OS_Type =1;
#elif UNITY_IOS && !UNITY_EDITOR
		int OS_Type =2;
#else
		int OS_Type =0;
#endif

		file_Check = false;
		if (string.Empty == m_stPicPath) {

			SS_Mode = true;
			string StrSSFileName = "PicSNSimg.png";
//ここから他処理
			yield return new WaitForEndOfFrame();

			//スーパーサイジングを1（なし）で出力する
			Application.CaptureScreenshot(StrSSFileName, 1);


			yield return new WaitForEndOfFrame();

			m_stPicPath = Application.persistentDataPath + "/" + StrSSFileName;
			yield return null;

			file_Check = true;//ファイル出来たよ

		}
		else
		{
			//ファイルアクセスパス
			string Path = "file://" + Application.dataPath + "/StreamingAssets/" + m_stPicPath;
#if UNITY_ANDROID && !UNITY_EDITOR
			//Android専用
			Path = "jar:file://" + Application.dataPath + "!/assets/" + m_stPicPath;
#elif UNITY_IOS && !UNITY_EDITOR
			Path = "file://" + Application.dataPath + "/Raw/" + m_stPicPath;
#endif
			// まずはPath（Androidではjarの中、アプリケーションパスは読み取り専用のため）を読み込む
			using (WWW www = new WWW(Path))
			{
				yield return StartCoroutine(WWW_TimeOutCheck(www, 10.0f));
				
				if (www.error != null)
				{
					Debug.Log("DEBUG www.error"+ www.error);
					SNSshareFlg = true;
					yield break;
				}
				
				if(www.isDone)
				{
					// 読み込みが完了したら書き出し
					m_stPicPath = Application.persistentDataPath + "/" + "PicSNSimg" + System.IO.Path.GetExtension(Path);
					System.IO.File.WriteAllBytes(m_stPicPath, www.bytes);

					file_Check = true;//ファイル出来たよ

				yield return null;

				}
			}
		}
		SNS_Share(OS_Type,m_stPushText,m_stPicPath);
	}

	IEnumerator WWW_TimeOutCheck(WWW www,float timeout)
	{
		float requestTime = Time.time;
		while (false == www.isDone) {
			if (Time.time - requestTime < timeout) {
				yield return null;
			} else {
				Debug.Log("WWW_TimeOutCheck TimeOut");
				break;
			}
		}
		yield return null;
	}

	private void SNS_Share(int m_OSType,string m_Text,string m_picPath)
	{
		if (m_OSType == 1) {
			m_Text = m_Text + "\t [Android]" + Android_URL;

		} else if (m_OSType == 2) {
			m_Text = m_Text + "\t  [iOS]" + iOS_URL;
		} else if (m_OSType == 3) {
			m_Text = m_Text + "\t  [Android]" + Android_URL + "\t  [iOS]" + iOS_URL;
		}
		m_Text += " #樹海で祝い ";

		
		
		if(SS_Mode == true)
		{
			SS_Mode = false;
		}
	
		if (file_Check)
		SocialConnector.Share(m_Text, null,m_picPath);

	  SNSshareFlg = true;
		
	}
	

	public void Call_Mall()
	{
		string BuildOS;
		string SubjectText = "";
		string MassageText = "";

		//Android
#if !UNITY_EDITOR && !UNITY_IOS
		BuildOS = "Android";
#else
		BuildOS = "iOS";
#endif
		

		SubjectText = "[問い合わせ:"+Application.productName+"("+BuildOS+")]";


		Application.OpenURL("mailto:" + email + "?subject=" + SubjectText + "&body=" + MassageText);
	}
}
