// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): not Facebook's code, and no
// network. Init initializes and calls back; an app invite answers completed (a test may make it
// cancelled or failed); a photo upload answers with an id; Canvas.Pay is billing and answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}
	public interface IAppInviteResult : IResult { }
	public interface IPayResult : IResult { }
	public interface IGraphResult : IResult { }

	class Result : IAppInviteResult, IPayResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
	}

	public enum InviteAnswer { Completed, Cancelled, Failed }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		/// <summary>Stand-in only: how the next app invite answers, and the calls made.</summary>
		public static InviteAnswer inviteAnswer = InviteAnswer.Completed;
		public static List<string> calls = new List<string>();

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}
		public static void ActivateApp() { calls.Add("ActivateApp"); }

		/// <summary>Graph API call; a photo upload answers with a new id.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			calls.Add(method + " " + query + (formData == null ? "" : " " + formData.fields.Count + " field(s)"));
			callback?.Invoke(new Result { RawResult = "{\"id\":\"" + calls.Count + "\"}" });
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				calls.Add("AppInvite " + appLinkUrl);
				Result r = new Result();
				if (inviteAnswer == InviteAnswer.Completed) r.RawResult = "{\"didComplete\":true}";
				else if (inviteAnswer == InviteAnswer.Cancelled) { r.Cancelled = true; r.RawResult = "{\"cancelled\":true}"; }
				else r.Error = "invite failed";
				callback?.Invoke(r);
			}
		}

		public static class Canvas
		{
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
			{
				calls.Add("Pay " + product + " " + action + " " + quantity);
				callback?.Invoke(new Result { Error = "payment not completed", RawResult = "{\"status\":\"unpaid\"}" });
			}
		}

		internal static void Reset() { IsInitialized = false; inviteAnswer = InviteAnswer.Completed; calls.Clear(); }
	}
}

namespace UnityEngine
{
	/// <summary>Form data for an upload (part of the engine in Unity; here for the Graph call).</summary>
	public class WWWForm
	{
		internal Dictionary<string, object> fields = new Dictionary<string, object>();
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { fields[fieldName] = contents; }
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}
}
