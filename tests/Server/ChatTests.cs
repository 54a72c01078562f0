/*
 * Checks chat delivery between two logins and the login requirement for sending. The first test
 * creates a receiver, logs it in on a second client and waits there for the chat event. The second
 * test checks that sending without a login throws both in process and through the second client.
 */
using System;
using System.Reflection;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class ChatTests
    {
        /// <summary>
        /// This is the shared server from the "Server" collection; only its Port is used.
        /// </summary>
        readonly ServerFixture server;

        public ChatTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Legt einen Mitarbeiter an und wartet, bis die Verwaltung des Servers ihn in die Mitarbeiterliste bringt.
        /// </summary>
        internal static Mitarbeiter NeuerMitarbeiter(AufgabenApi api, string name, string passwort)
        {
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = name, PASSWORD = passwort, IsActive = true });
            var bis = DateTime.Now.AddSeconds(10);
            // Polls every 100 ms for up to 10 seconds until the new user shows up in the list. The
            // assertion fails the test if it never appears.
            while (api.Mitarbeiterliste[name] == null && DateTime.Now < bis)
                Thread.Sleep(100);
            Assert.NotNull(api.Mitarbeiterliste[name]);
            return api.Mitarbeiterliste[name];
        }

        [Fact]
        public void SendeChatNachricht_ErreichtDenEmpfaenger()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var name = "chat" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var empfänger = NeuerMitarbeiter(api, name, "geheim");

            using (var zweiter = ZweiterClient.Starte(server.Port, name, "geheim"))
            {
                api.SendeChatNachricht(empfänger.USER_ID, "Hallo " + name);

                // The event text is "Chat:" followed by the sender ID, the receiver ID and the
                // message, separated by colons.
                Assert.Equal($"Chat:{api.DieserMitarbeiter.USER_ID}:{empfänger.USER_ID}:Hallo {name}", zweiter.WarteAuf("Chat:"));
            }
            api.Disconnect();
        }

        [Fact]
        public void SendeChatNachricht_OhneLogin_WirftLoginRequiredException()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.Throws<LoginRequiredException>(() => api.SendeChatNachricht(1, "Hallo"));
            api.Disconnect();

            // Aus einem Client in einer eigenen AppDomain kommt sie ebenso an.
            using (var zweiter = ZweiterClient.Starte(server.Port, null, null))
                Assert.IsType<LoginRequiredException>(Assert.Throws<TargetInvocationException>(() => zweiter.Rufe("SendeChatNachricht", 1, "Hallo")).InnerException);
        }
    }
}
