// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and share service that is not rebuilt:
// Init calls back at once, nobody is ever logged in, and ShareLink prints the link and calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult { }

	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;
		public string UserId;
		public IEnumerable<string> Permissions = new string[0];
	}

	public static class FB
	{
		class ShareResult : IShareResult
		{
			public bool Cancelled { get { return false; } }
			public string Error { get { return null; } }
			public string PostId { get { return null; } }
		}

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("FB.ActivateApp"); }

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("FB.ShareLink: " + contentURL + " \"" + contentTitle + "\"");
			callback(new ShareResult());
		}
	}
}
