/// <summary>
/// Sends a referral uid as JSON to the "integration/referral" endpoint. ReportRefererRequest builds
/// the request, passes it through Server.WrapRequest, and posts it with a callback that ignores the
/// response. Serialization tags the object with "_t" and writes uid when it is set; deserialization
/// reads uid back and returns null for a null source.
/// </summary>
public class ReferralRequest : AbstractRequest
{
	public string  uid;
	private static System.Action<WWWRequest> rp;

	public ReferralRequest(){}
		public ReferralRequest(string uid){
			this.uid = uid;
		}

	public static ReferralRequest Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	public static ReferralRequest DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if(source == null) return null;
			
		return new ReferralRequest() {
					uid = source.GetString("uid")};
	}
		
	public override string Serialize()
	{
		return (SerializeJson().ToString());
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		Boomlagoon.JSON.JsonObject ret = new Boomlagoon.JSON.JsonObject();
		ret.Add("_t", "ReferralRequest");
	
		
		// A null uid leaves the key out entirely rather than writing a JSON null.
		if(uid != null)
		{
			ret.Add("uid", uid);
		}

		return ret;
	}

	public override string url
	{
		get
		{
			return "integration/referral";
		}
	}


	public static AbstractRequest ReportReferer( string uid)
	{
		var req = new ReferralRequest(uid);
		return Server.WrapRequest(req);
	}

	public static void ReportRefererRequest( string referer )
	{
		Server.SendPostRequest(ReferralRequest.ReportReferer(referer), (WWWRequest request) => { } );
	}
}
