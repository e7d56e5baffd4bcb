// Stand-in for the Prime31 Facebook and Twitter Android plug-ins (not their code), written from how
// the game's scripts call them. Never signed in: a login answers with its failed event a frame
// later; the other calls only log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FacebookAndroid
	{
		public static void init(bool debug)
		{
			Debug.Log("FacebookAndroid.init");
		}

		public static bool isSessionValid()
		{
			return false;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			Debug.Log("FacebookAndroid.loginWithReadPermissions " + string.Join(", ", permissions));
			PluginDevice.Later(delegate { FacebookManager.loginFailed("Facebook login failed"); });
		}

		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			Debug.Log("FacebookAndroid.showDialog " + dialogType);
		}
	}

#pragma warning disable 67
	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<string> shareDialogFailedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;

		internal static void loginFailed(string error) { PluginDevice.Raise(loginFailedEvent, error); }
	}
#pragma warning restore 67

	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("TwitterAndroid.init");
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog()
		{
			Debug.Log("TwitterAndroid.showLoginDialog");
			PluginDevice.Later(delegate { TwitterManager.loginFailed("Twitter login failed"); });
		}

		public static void postStatusUpdate(string status)
		{
			Debug.Log("TwitterAndroid.postStatusUpdate " + status);
		}
	}

#pragma warning disable 67
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void loginFailed(string error) { PluginDevice.Raise(loginFailedEvent, error); }
	}
#pragma warning restore 67
}
