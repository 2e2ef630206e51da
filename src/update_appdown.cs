/*
 * Shows an update dialog with the description from mainstart.results and, on Android only,
 * downloads the file at DownAddress to a local path and hands it to an Android installer. The
 * update button starts the Downloadver coroutine, which exposes its request through webreq so that
 * Update can draw progress each frame. When the download succeeds, the coroutine sets
 * install_ready, and the next Update calls the static installAPK method once and then destroys the
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class update_appdown : MonoBehaviour
{
	public Button close_button;
	public Button update_button;
	public Text update_exp;
	public Image Progressimage;
	public Text ProgressText;
	private string apk_path = "";
    UnityWebRequest webreq;
	void Start()
    {
		update_exp.text =mainstart.results.data.Describe;//描述

		update_button.onClick.AddListener(()=>
		{
			call_all_data(mainstart.results.data.DownAddress);
		});
		close_button.onClick.AddListener(close_update_windows);
		Progressimage.gameObject.SetActive(false);
	}
	void close_update_windows()
	{
		Destroy(this.gameObject);
	}
    void Update()
    {
        // webreq is set only while Downloadver runs, so progress is drawn only during a download;
        // a downloadProgress of 0.5 shows as 50.00%.
        if(webreq!=null && !webreq.isDone)
		{//准备下载中
			ProgressText.text = string.Format("下载进度:{0:F}%", webreq.downloadProgress * 100);//显示进度
			Progressimage.fillAmount = webreq.downloadProgress;//设置显示的百分比
		}
		if(install_ready && apk_path.Length>1)
		{//调用安装程序去安装
			// The flag is cleared before the call so the installer runs once, even though Destroy
			// only takes effect at the end of the frame.
			install_ready=false;
			using (AndroidJavaClass javaclas = new AndroidJavaClass("com.mask.park.voice.unityinsertapp"))
			{
				Debug.Log(javaclas.CallStatic<bool>("installAPK",apk_path));//调用全静态的对象
			}
			Destroy(this.gameObject);
		}
    }
	private bool install_ready=false;//开始安装APP.
	void call_all_data(string url)
	{
		switch(Application.platform) 
		{
			case RuntimePlatform.Android://安卓直接下载APK
				update_ver_data(url);
				break;
			// On iOS and every other platform, pressing the update button does nothing.
			case RuntimePlatform.IPhonePlayer:
				break;
			default:
				break;
		}
	}

	void update_ver_data(string url)
	{
		Progressimage.gameObject.SetActive(true);//设置为等待数据下载按键
		apk_path=mainstart.PathForFile("newapk.apk", "downapk");
		StartCoroutine(Downloadver(url, apk_path));
	}


	public IEnumerator Downloadver(string url, string localPath)
	{
		Debug.Log(url);
		UnityWebRequest webRequest = new UnityWebRequest(url);
		DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
		webRequest.downloadHandler = downloadTexture;
		webreq = webRequest;
		yield return webRequest.SendWebRequest();
		// On an error the file is not written, install_ready stays false and the progress image
		// stays visible, so the dialog stays open.
		if (webRequest.isDone && downloadTexture.isDone && string.IsNullOrEmpty(webRequest.error))
		{
			System.IO.File.WriteAllBytes(localPath, downloadTexture.data);
			Progressimage.gameObject.SetActive(false);//设置为等待数据下载按键
			install_ready =true;
		}
		webreq = null;
		webRequest.Dispose();
	}
}
