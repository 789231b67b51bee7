/*
 * Covers start-up of the API with the recording client: the callback order after sign-in or
 * without a user name, calls that throw before or after their window, null arguments, several
 * clients, and warnings for calls that no handler takes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GlobeSpotterAPI;
using Xunit;

namespace PanoramaViewerApi.Tests
{
    public class StartUpTests
    {
        /// <summary>
        /// Collects every warning; the handler is static on API, so the test that sets it puts null
        /// back afterwards.
        /// </summary>
        private class Warnings : IWarningHandler
        {
            public readonly List<string> Received = new List<string>();
            public void HandleWarning(string warning) { Received.Add(warning); }
        }

        [Fact]
        public void SigningInMakesTheApiReadyAndOpensTheImage()
        {
            RecordingClient client;
            API api = Start.Api(out client);

            // With a user name, sign-in makes the API ready, and the client's OnAPIReady opens an
            // image, which adds viewer 1.
            Assert.Equal(new[] { "OnComponentReady", "OnAPIReady", "OnViewerAdded", "OnOpenImageResult" }, client.Names);
            // The credentials reach the viewer as two XML strings in one request.
            Assert.Contains(Start.Flash(api).Requests, x => x == Start.Request("setUserNamePassword", "<string>user</string><string>secret</string>"));
            Assert.True(api.GetAPIReadyState());
            Assert.Equal(new object[] { 1u }, client.Last("OnViewerAdded"));
        }

        [Fact]
        public void WithoutUserNameTheApiFailsAndViewerCallsThrow()
        {
            RecordingClient client;
            API api = Start.Api(out client, "");

            // With an empty user name the client never signs in, so the API fails instead of
            // becoming ready.
            Assert.Equal(new[] { "OnComponentReady", "OnAPIFailed" }, client.Names);
            Assert.DoesNotContain(Start.Flash(api).Requests, x => x.Contains("setUserNamePassword"));
            Assert.False(api.GetAPIReadyState());
            // The ready state is answered without a getAPIReadyState request to the viewer.
            Assert.DoesNotContain(Start.Flash(api).Requests, x => x.Contains("getAPIReadyState"));
            Assert.Throws<InvalidOperationException>(() => api.GetPermissions());
            // Setting an API key still works after the failure; no exception is expected here.
            api.SetAPIKey("key");
        }

        [Fact]
        public void CallsOutsideTheirWindowThrow()
        {
            API notStarted = new API(InitType.TYPE_OCX);
            // Before Initialize, the sign-in, key and viewer calls all throw.
            Assert.Throws<InvalidOperationException>(() => notStarted.SetUserNamePassword("user", "secret"));
            Assert.Throws<InvalidOperationException>(() => notStarted.SetAPIKey("key"));
            Assert.Throws<InvalidOperationException>(() => notStarted.GetYaw(1));

            RecordingClient client;
            API api = Start.Api(out client);
            // Once start-up has signed in, signing in again throws as well.
            Assert.Throws<InvalidOperationException>(() => api.SetUserNamePassword("user", "secret"));
        }

        [Fact]
        public void NullArgumentsAreNamed()
        {
            RecordingClient client;
            API api = Start.Api(out client);
            int sent = Start.Flash(api).Requests.Count;

            Assert.Equal("value", Assert.Throws<ArgumentNullException>(() => api.SetAPIKey(null)).ParamName);
            Assert.Equal("layer", Assert.Throws<ArgumentNullException>(() => api.AddWMSLayer("name", "url", null, "1.1.1", true, true)).ParamName);
            Assert.Equal("points", Assert.Throws<ArgumentNullException>(() => api.AddVolumeEntity("name", 1, null, 0)).ParamName);
            // The null checks throw before anything is sent, so the request count is unchanged.
            Assert.Equal(sent, Start.Flash(api).Requests.Count);
        }

        [Fact]
        public void EveryClientGivenToInitializeIsCalled()
        {
            API api = new API(InitType.TYPE_OCX);
            RecordingClient first = new RecordingClient(api, "user");
            RecordingClient second = new RecordingClient(api, "");
            // The second client has an empty user name, yet both clients hear OnAPIReady.
            api.Initialize(new List<IAPIClient> { first, second });

            // Each client opens a viewer in OnAPIReady, and both hear of both viewers.
            foreach (RecordingClient client in new[] { first, second })
            {
                Assert.Equal(new[] { "OnComponentReady", "OnAPIReady" }, client.Names.Where(x => !x.StartsWith("OnViewer") && !x.StartsWith("OnOpen")));
                Assert.Equal(new object[] { 2u }, client.Last("OnViewerAdded"));
            }
        }

        [Fact]
        public void ACallThatNoHandlerTakesReachesTheWarningHandler()
        {
            RecordingClient client;
            API api = Start.Api(out client);
            Warnings warnings = new Warnings();
            API.SetWarningHandler(warnings);
            try
            {
                // An unknown call name is answered <false/> and reported to the warning handler; a
                // known name is answered <true/>.
                Assert.Equal("<false/>", Start.Flash(api).RaiseFlashCall("hst_somethingNew", "<number>1</number>"));
                Assert.Equal("<true/>", Start.Flash(api).RaiseFlashCall("hst_viewerActive", "<number>1</number>"));
            }
            finally
            {
                // Cleared in finally so that a failed assertion does not leave the handler set for
                // later tests.
                API.SetWarningHandler(null);
            }
            // Only the unknown call produces a warning.
            Assert.Single(warnings.Received);
            Assert.Contains("hst_somethingNew", warnings.Received[0]);
        }
    }
}
