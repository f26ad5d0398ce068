// Stand-in for the Prime31 Facebook plug-in (a sign-in service, not rebuilt): a session that the
// host's user opens and closes, and Graph answers from a table that the host fills.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET, POST }
	public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

	public class P31Error
	{
		public string message;
		public P31Error(string message) { this.message = message; }
		public override string ToString() { return message; }
	}

	public class FacebookMeResult
	{
		public string id, name;
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent, reauthorizationSucceededEvent;
		public static event Action<P31Error> loginFailedEvent, dialogFailedEvent, graphRequestFailedEvent, reauthorizationFailedEvent, shareDialogFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;

		internal static void Raise(Action e) { if (e != null) e(); }
		internal static void SessionOpened() { Raise(sessionOpenedEvent); }
		internal static void Reauthorized() { Raise(reauthorizationSucceededEvent); }
		internal static void Failed(Action<P31Error> e, string message) { if (e != null) e(new P31Error(message)); }
		internal static void LoginFailed() { Failed(loginFailedEvent, "no user to log in"); }
		internal static void ReauthorizationFailed() { Failed(reauthorizationFailedEvent, "no open session"); }
		internal static void Shared(Dictionary<string, object> dict) { if (shareDialogSucceededEvent != null) shareDialogSucceededEvent(dict); }
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		/// <summary>Host side: who logs in, and the Graph's answers by path.</summary>
		public static FacebookMeResult user;
		public static readonly Dictionary<string, object> graph = new Dictionary<string, object>();
		internal static List<object> permissions;

		/// <summary>
		/// Answers at once from the local session state, whereas the real plug-in asks Facebook's
		/// servers before calling back.
		/// </summary>
		public void checkSessionValidityOnServer(Action<bool> completionHandler) { completionHandler(FacebookCombo.isSessionValid()); }

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			if (FacebookCombo.isSessionValid()) completionHandler(null, user);
			else completionHandler("no open session", null);
		}

		public void getSessionPermissionsOnServer(Action<string, object> completionHandler)
		{
			if (FacebookCombo.isSessionValid()) completionHandler(null, permissions);
			else completionHandler("no open session", null);
		}

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			object result;
			// Graph requests never reach the network here: they are answered at once from the
			// host's graph table, and a path missing from it gives an error, whereas the real
			// plug-in sends an HTTP request to the Graph API.
			if (!FacebookCombo.isSessionValid()) completionHandler("no open session", null);
			else if (graph.TryGetValue(graphPath, out result)) completionHandler(null, result);
			else completionHandler("unknown path " + graphPath, null);
		}
	}

	public static class FacebookCombo
	{
		public static void init() { }
		public static bool isSessionValid() { return Facebook.permissions != null; }
		public static List<object> getSessionPermissions() { return Facebook.permissions ?? new List<object>(); }
		public static void logout() { Facebook.permissions = null; }

		public static void loginWithReadPermissions(string[] permissions)
		{
			if (Facebook.user == null) { FacebookManager.LoginFailed(); return; }
			Facebook.permissions = new List<object>(permissions);
			FacebookManager.SessionOpened();
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			if (!isSessionValid()) { FacebookManager.ReauthorizationFailed(); return; }
			Facebook.permissions.AddRange(permissions);
			FacebookManager.Reauthorized();
		}

		/// <summary>
		/// No dialog opens: success is reported at once with the given parameters, whatever they
		/// hold.
		/// </summary>
		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			Debug.Log("Facebook share dialog: " + parameters["name"]);
			FacebookManager.Shared(parameters);
		}
	}

	public static class Json
	{
		public static T decodeObject<T>(object obj)
		{
			return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(obj), new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(JsonSerializer.Serialize(obj)); }
	}
}
