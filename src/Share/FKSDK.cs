/*
 * Shares an image through a singleton component. TakeScreenShotAndShare starts a coroutine that
 * saves either the current screen or a default texture as a PNG in the temporary cache, then
 * passes that path and the callbacks to OnShareimage. OnShareimage stores the success and failure
 * callbacks, and ShareCallBack calls one of them later when a result string arrives.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Share{
	public class FKSDK:MonoBehaviour{

		private static FKSDK   _singleton;
		private ShareFunction OKShareCallBack;
		private ShareFunction FailShareCallBack;

		[SerializeField]
		private Texture2D picDefault;


		public static FKSDK Instance
		{
			get { return _singleton; }
		}

		void  Awake()
		{
			_singleton  =  this;
		}


		public void OnShareimage(string shareTitle ,string imageUrl,string shareUrl,ShareFunction OKCallback,ShareFunction  FailCallBack   )
		{
			OKShareCallBack  =  OKCallback;
			FailShareCallBack =  FailCallBack;

			if (string.IsNullOrEmpty(imageUrl)) {
				// An empty image path falls back to a capture saved under persistentDataPath.
				ScreenCapture.CaptureScreenshot (Application.persistentDataPath+"/Screenshot.png");
				imageUrl = Application.persistentDataPath + "/Screenshot.png"; 
				Debug.Log ("*****截屏");
			} 

		}


		public  void   ShareCallBack(string  result)
		{


			// Only the exact string "Success" with a success callback set counts as success. Any
			// other result, or "Success" with no success callback, goes to the failure callback if
			// one is set. Callbacks are not cleared, so repeated results call them again.
			if(result =="Success"     &&   OKShareCallBack!=null)
			{
				Debug.Log ("分享成功");

				OKShareCallBack();

			}else{

				if(FailShareCallBack!=null)
				{
				
					Debug.Log ("分享失败");
				
					FailShareCallBack();

				}


			}


		}

		/// <summary>
		/// 截屏并分享
		/// </summary>
		/// <param name="shareTitle"></param>
		/// <param name="shareUrl"></param>
		/// <param name="OKCallback"></param>
		/// <param name="FailCallBack"></param>
		public void TakeScreenShotAndShare(string shareTitle, string shareUrl, ShareFunction OKCallback, ShareFunction FailCallBack,bool useScreenShot)
		{
			StartCoroutine (TakeScreenShot (shareTitle, shareUrl, OKCallback, FailCallBack,useScreenShot));
		}

		IEnumerator TakeScreenShot(string shareTitle, string shareUrl, ShareFunction OKCallback, ShareFunction FailCallBack,bool  useScreenShot)
		{
			string ssname="lastss.png";
			string sspath = Path.Combine(Application.temporaryCachePath, ssname);
			if(File.Exists(sspath))
			{
				File.Delete(sspath);
				Debug.Log(ssname + " deleted first!");
			}
			// Screen pixels can only be read once the frame has fully rendered, so the wait comes
			// before GetTexture.
			yield return new WaitForEndOfFrame();
			var texture = GetTexture(useScreenShot);
			texture.Apply();

			yield return 0;
			byte[] bytes = texture.EncodeToPNG();
			File.WriteAllBytes(sspath, bytes);
			// Only the screenshot is this call's own texture; picDefault stays.
			if (useScreenShot) {
				Destroy (texture);
			}
			Debug.Log("Screenshot saved: " + sspath);
			OnShareimage(shareTitle ,sspath ,shareUrl ,OKCallback,FailCallBack);
		}

		Texture2D  GetTexture(bool  useScreenShot)
		{
			if (useScreenShot) {
				Texture2D texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
				texture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
				return texture;
			} else {
				return  picDefault;
			}
		}


		public void  OpenComments( string  appId)
		{
		
			if(appId==null)
			{
				return;
			}

		}

		




	}




}
