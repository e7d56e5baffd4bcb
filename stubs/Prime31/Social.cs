// Stand-in for the Prime31 Facebook and Twitter Android plug-ins (not their code), written from how
// the game's scripts call them. A login signs the player in a frame later, as the device answers, and
// the session lasts until an engine reset; a post or a share is answered as done a frame later, with
// what was posted or shared. Only a test may set testLoginFails to have a login fail.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FacebookAndroid
	{
		// For tests only, nothing else sets it: while true, a login answers loginFailedEvent.
		public static bool testLoginFails = false;
		// The device the session was opened on: an engine reset makes a new one, so the session is forgotten.
		static PluginDevice session;

		public static void init(bool debug)
		{
			Debug.Log("FacebookAndroid.init");
		}

		public static bool isSessionValid()
		{
			return session != null;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			Debug.Log("FacebookAndroid.loginWithReadPermissions " + string.Join(", ", permissions));
			bool fails = testLoginFails;
			PluginDevice.Later(delegate
			{
				if (fails)
				{
					FacebookManager.loginFailed("Facebook login failed");
					return;
				}
				session = PluginDevice.Get();
				FacebookManager.sessionOpened();
			});
		}

		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			Debug.Log("FacebookAndroid.showDialog " + dialogType);
			Dictionary<string, object> shared = new Dictionary<string, object>();
			foreach (KeyValuePair<string, string> p in parameters)
			{
				shared.Add(p.Key, p.Value);
			}
			PluginDevice.Later(delegate { FacebookManager.shareDialogSucceeded(shared); });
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
		internal static void sessionOpened() { PluginDevice.Raise(sessionOpenedEvent); }
		internal static void shareDialogSucceeded(Dictionary<string, object> shared) { PluginDevice.Raise(shareDialogSucceededEvent, shared); }
	}
#pragma warning restore 67

	public static class TwitterAndroid
	{
		// For tests only, nothing else sets it: while true, a login answers loginFailedEvent.
		public static bool testLoginFails = false;
		// The device the player signed in on: an engine reset makes a new one, so the login is forgotten.
		static PluginDevice session;

		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("TwitterAndroid.init");
		}

		public static bool isLoggedIn()
		{
			return session != null;
		}

		public static void showLoginDialog()
		{
			Debug.Log("TwitterAndroid.showLoginDialog");
			bool fails = testLoginFails;
			PluginDevice.Later(delegate
			{
				if (fails)
				{
					TwitterManager.loginFailed("Twitter login failed");
					return;
				}
				session = PluginDevice.Get();
				TwitterManager.loginSucceeded("player");
			});
		}

		public static void postStatusUpdate(string status)
		{
			Debug.Log("TwitterAndroid.postStatusUpdate " + status);
			PluginDevice.Later(delegate { TwitterManager.requestDidFinish(status); });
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
		internal static void loginSucceeded(string username) { PluginDevice.Raise(loginSucceededEvent, username); }
		internal static void requestDidFinish(object response) { PluginDevice.Raise(requestDidFinishEvent, response); }
	}
#pragma warning restore 67
}
