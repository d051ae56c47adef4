/*
 * Holds a user id and its login source, maps the source string to a PartnerKind, and round-trips
 * both through JSON. Serializing writes a type tag and only the non-null fields, while
 * deserializing reads uid and source back.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;

public class AuthorizationInfo : RequestDecoder<AuthorizationInfo>
{
	public string uid;
	public string source;

	public AuthorizationInfo(string uid, string source)
	{
		this.uid = uid;
		this.source = source;
	}

	public AuthorizationInfo()
	{
	}
	
	/// <summary>
	/// Only the three listed strings map; any other value, including null, throws
	/// NotImplementedException.
	/// </summary>
	public PartnerKind GetPartnerKind()
	{
		switch (source) {
		case "FACEBOOK": return PartnerKind.Facebook;
		case "GOOGLE": return PartnerKind.GooglePlus;
		case "ODNOKLASSNIKI_RU": return PartnerKind.OkAndroid;
		default: throw new NotImplementedException();
		}
	}
	
	public static AuthorizationInfo Deserialize (string s)
	{
		return DeserializeJson(JsonObject.Parse(s));
	}

	public static AuthorizationInfo DeserializeJson(JsonObject source)
	{
		// A null object yields null rather than an empty instance.
		if (source==null)
		{
			return null;
		}
		else
		{
			return new AuthorizationInfo{
				uid=source.GetString("uid"),
				source=source.GetString("source"),
			};
		}
	}

	public override string Serialize ()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject result=new JsonObject();
		// DeserializeJson never reads this tag.
		result.Add("_t", "AuthorizationInfo");
		if(uid!=null) result.Add("uid", uid);
		if(source!=null) result.Add("source", source);

		return result;
	}
}
