/*
 * Checks Server's posts to a local LobbyServer. A referrer from launch options is sent bare while
 * nobody is signed in, and is wrapped in an AuthorizedRequest with the caller's AuthorizationInfo
 * once someone is. A stopped lobby hands the callback an error, and AuthorizationInfo survives
 * serialization and maps its source to a PartnerKind. Replies arrive over later frames, so
 * FramesUntil pumps the engine with sleeps between frames while Post waits on the callback.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests {
    static void FramesUntil(Func<bool> done) {
        // Waits at most 250 frames with a 20 ms sleep each, about five seconds of sleep, before
        // giving up; callers then assert on what arrived.
        for (int i = 0; i < 250 && !done(); i++) {
            Thread.Sleep(20);
            Engine.Frame();
        }
    }

    static WWWRequest Post(AbstractRequest request) {
        WWWRequest reply = null;
        Server.SendPostRequest(request, r => reply = r);
        // The callback must not run inside SendPostRequest; the reply lands only during later
        // frames.
        Assert.Null(reply);
        FramesUntil(() => reply != null);
        return reply;
    }

    [Fact]
    public void ReferrerReportReachesTheLobbyWrappedOnlyWhenSignedIn() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        The.progress = null;
        // Cleared so the launch below reports the referrer without authorization.
        Server.authorizationInfo = null;
        LobbyServer lobby = new LobbyServer();
        string url = lobby.Start(0);
        try {
            SceneBuilder.LaunchOptions(new[] { "play", "--lobby", url, "--referrer", "friend7" });
            SceneBuilder.Launch();
            FramesUntil(() => !lobby.Received.IsEmpty);
            Assert.Equal(new[] { "/integration/referral {\"_t\":\"ReferralRequest\",\"uid\":\"friend7\"}" }, lobby.Received);

            Server.authorizationInfo = new AuthorizationInfo("p1", "GOOGLE");
            WWWRequest reply = Post(ReferralRequest.ReportReferer("friend8"));
            Assert.Equal("{\"_t\":\"OkResponse\"}", reply.text);
            Assert.Null(reply.error);
            Assert.Contains("/integration/referral {\"_t\":\"AuthorizedRequest\",\"auth\":{\"_t\":\"AuthorizationInfo\",\"uid\":\"p1\",\"source\":\"GOOGLE\"},\"request\":{\"_t\":\"ReferralRequest\",\"uid\":\"friend8\"}}", lobby.Received);
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));
        } finally {
            lobby.Stop();
            Server.authorizationInfo = null;
        }
    }

    [Fact]
    public void FailureReachesTheCallbackWhenNoLobbyListens() {
        Engine.Reset();
        Server.authorizationInfo = null;
        LobbyServer lobby = new LobbyServer();
        ServerSetup.LobbyServerAddress = lobby.Start(0);
        // Stopping the lobby at once leaves the address with nothing listening.
        lobby.Stop();
        WWWRequest reply = Post(new ReferralRequest("u"));
        Assert.True(reply.done);
        Assert.NotNull(reply.error);
        Assert.Null(reply.text);
    }

    [Theory]
    [InlineData("FACEBOOK", PartnerKind.Facebook)]
    [InlineData("GOOGLE", PartnerKind.GooglePlus)]
    [InlineData("ODNOKLASSNIKI_RU", PartnerKind.OkAndroid)]
    [InlineData("google", null)]
    public void AuthorizationInfoRoundTripAndSource(string source, PartnerKind? kind) {
        AuthorizationInfo copy = AuthorizationInfo.Deserialize(new AuthorizationInfo("p1", source).Serialize());
        Assert.Equal(new[] { "p1", source }, new[] { copy.uid, copy.source });
        if (kind == null)
            Assert.Throws<NotImplementedException>(() => copy.GetPartnerKind());
        else
            Assert.Equal(kind.Value, copy.GetPartnerKind());
    }
}
