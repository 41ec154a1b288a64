/*
 * Shows a remote image on a UITexture and opens link when it is clicked. Show uses a locally
 * cached copy if one exists. DownloadAd then loads the image and saves its bytes through
 * NGFileManager. The texture stays hidden until loading succeeds.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ExitAd : MonoBehaviour
{
	public string link;
	void OnClick()
	{
		print("OnClick");
		Application.OpenURL(link);
	}

	public void Show(string url, string link)
	{
		this.link = link;
		UITexture texture;
		texture = GetComponent<UITexture>();
		texture.enabled = false;

		string localPath = NGFileManager.LocalPath(url);
		print("localPath = " + localPath);
		if (File.Exists(localPath))
		{
			// A file URL loads the cached copy instead of downloading it again.
			url = "file://" + localPath;
		}

		print("Show : url = " + url);
		StartCoroutine(DownloadAd(url));
	}

	IEnumerator DownloadAd(string url)
	{

		WWW www = new WWW(url);
		yield return www;

		if (www.error == null)
		{
			UITexture uiTexture = gameObject.GetComponent<UITexture>();
			uiTexture.mainTexture = www.texture;
			uiTexture.enabled = true;

			// 파일 저장
			string localPath = NGFileManager.LocalPath(url);
			print("localPath : " + localPath);
			NGFileManager.SaveFile(www.bytes, localPath);
		}
		else
		{
			print("DownloadAd : " + www.error);
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
