using System;
using System.Collections;
using Boomlagoon.JSON;
using UnityEngine;

public static class Server
{
	/// <summary>
	/// The signed-in player; null while no account is signed in.
	/// </summary>
	public static AuthorizationInfo authorizationInfo;

	private static MonoBehaviour runner;

	public static AbstractRequest WrapRequest(AbstractRequest request)
	{
		return authorizationInfo == null ? request : new AuthorizedRequest(request, authorizationInfo);
	}

	/// <summary>
	/// Posts the request's JSON to the lobby; the reply or the failure reaches the callback in a later frame.
	/// </summary>
	public static void SendPostRequest(AbstractRequest request, Action<WWWRequest> callback)
	{
		if (runner == null)
			runner = new GameObject("Server").AddComponent<Runner>();
		runner.StartCoroutine(Wait(new WWWRequest(ServerSetup.LobbyServerAddress + request.url, request.Serialize()), callback));
	}

	private static IEnumerator Wait(WWWRequest www, Action<WWWRequest> callback)
	{
		do
			yield return null;
		while (!www.done);
		callback(www);
	}

	private class Runner : MonoBehaviour
	{
	}

	private class AuthorizedRequest : AbstractRequest
	{
		private readonly AbstractRequest request;
		private readonly AuthorizationInfo info;

		public AuthorizedRequest(AbstractRequest request, AuthorizationInfo info)
		{
			this.request = request;
			this.info = info;
		}

		public override string url
		{
			get { return request.url; }
		}

		public override string Serialize()
		{
			JsonObject ret = new JsonObject();
			ret.Add("_t", "AuthorizedRequest");
			ret.Add("auth", info.SerializeJson());
			ret.Add("request", JsonObject.Parse(request.Serialize()));
			return ret.ToString();
		}
	}
}
