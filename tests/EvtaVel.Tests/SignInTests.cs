/*
 * Tests the sign-in request and the saved sign-in. SignIn posts the form fields to the
 * try_connexion API query through RequestToAPI, and the server's request log shows what was sent.
 * DataSerializer round-trips AuthData through an XML file in the test folder.
 */
using System.Collections.Specialized;
using System.Text;
using System.Web;
using EvtaVel.Properties;
using EvtaVel.Utils;

namespace EvtaVel.Tests
{
    public class SignInTests : TempFolderTest
    {
        // As Login.HandleConnection builds it.
        private static string SignIn(string email, string password)
        {
            NameValueCollection values = new NameValueCollection();
            values["adresseEmailCompte"] = email;
            values["passwordCompte"] = password;
            values["persistLogin"] = "1";
            // The query is built from Settings, which UseAsApi or the test sets beforehand.
            return new RequestToAPI(Settings.Default.api_url + "?skey=" + Settings.Default.skey_api + "&try_connexion", values).GetResult();
        }

        [Fact]
        public void SignInRequest_PostsTheLoginFormAndReturnsTheAnswer()
        {
            using TestServer server = new TestServer();
            server.UseAsApi();
            string answer = "{\"response\":\"OK\",\"id\":1,\"email\":\"a@b.c\",\"name\":\"Ann\",\"shop\":\"5\",\"vote\":\"2\"}";
            server.Files["/api"] = Encoding.UTF8.GetBytes(answer);

            // The password contains & and =, so it comes back intact only if the form body is
            // URL-encoded.
            Assert.Equal(answer, SignIn("a@b.c", "p&ss=word"));

            var request = Assert.Single(server.Requests);
            Assert.Equal("POST", request.Method);
            // The method and the full path with its query show that the key and the try_connexion
            // flag travel in the URL while the credentials travel in the body.
            Assert.Equal("/api?skey=test-key&try_connexion", request.Url);
            NameValueCollection form = HttpUtility.ParseQueryString(request.Body);
            Assert.Equal("a@b.c", form["adresseEmailCompte"]);
            Assert.Equal("p&ss=word", form["passwordCompte"]);
            Assert.Equal("1", form["persistLogin"]);
        }

        [Fact]
        public void SignInRequest_GivesNullWhenTheServerIsUnreachable()
        {
            // Nothing listens on this port; the test expects GetResult to give null rather than
            // throw.
            Settings.Default.api_url = $"http://127.0.0.1:{TestServer.FreePort()}/api";

            Assert.Null(SignIn("a@b.c", "password"));
        }

        [Fact]
        public void RememberMe_LoadsBackTheSavedSignIn()
        {
            string path = Path.Combine(Dir, "Synolia.xml");

            // The < and > in the password must survive writing to XML and loading back.
            DataSerializer<AuthData>.SaveObject(new AuthData("a@b.c", "p<ss>"), path);
            AuthData loaded = DataSerializer<AuthData>.LoadObject(path);

            Assert.Equal("a@b.c", loaded.Email);
            Assert.Equal("p<ss>", loaded.Password);
        }

        [Fact]
        public void RememberMe_ThrowsOnADamagedFile()
        {
            // Login.LoadData catches this, deletes the file and shows Error 122.
            string path = Path.Combine(Dir, "Synolia.xml");
            // XML cut off inside an element.
            File.WriteAllText(path, "<AuthData><Email>a@b.c");

            // Any InvalidOperationException, including a subclass, is accepted.
            Assert.ThrowsAny<InvalidOperationException>(() => DataSerializer<AuthData>.LoadObject(path));
        }
    }
}
