/*
 * End-to-end tests of viewing and editing the profile, uploading a picture and logging out, with
 * each user in its own Browser session.
 */
using System.Net.Http;
using Xunit;

namespace MvcApplication1.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void DetailsShowAndUpdateChangesNameAndPassword()
        {
            var b = new Browser();
            string user = b.SignUp("Fay");
            Assert.Contains("Username: " + user, b.Get("/User/viewDetails"));
            Assert.Contains("href=\"/User/updateForm1\"", b.Get("/User/EditDetails"));
            var other = new Browser();
            other.SignUp("Uma");
            // Another user posts an update carrying b's Id, and the test expects b's name to stay
            // Fay.
            other.Post("/User/Update1", "Id", b.Id().ToString(), "Name", "Eve", "Password", "pw3", "Address", "Road 3");
            Assert.Contains("<h2>Fay</h2>", b.Get("/User/HomePage"));

            string home = b.Post("/User/Update1", "Id", b.Id().ToString(), "Name", "Faye", "Password", "pw2", "Address", "Road 2");
            Assert.Contains("<h2>Faye</h2>", home);
            // After the update, the old password fails and the new one works.
            Assert.Contains("Password or user name is wrong", new Browser().LogIn(user, "pw"));
            Assert.Contains("<h2>Faye</h2>", new Browser().LogIn(user, "pw2"));
        }

        [Fact]
        public void UploadedPictureShowsOnHomeDetailsAndProfile()
        {
            var one = new Browser();
            one.SignUp("Gil");
            int id = one.Id();
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(new byte[] { 0x89, 0x50, 0x4E, 0x47 }), "file", "me.png");
            // The picture is expected at a path built from the user id and the .png extension of
            // the upload.
            string img = "src=\"/Content/Users/img" + id + ".png\"";

            Assert.Contains(img, one.Post("/User/saveprofile", form));
            Assert.Contains(img, one.Get("/User/viewDetails"));
            form = new MultipartFormDataContent();
            // A file named with .aspx is refused.
            form.Add(new ByteArrayContent(new byte[] { 0x3C, 0x25 }), "file", "me.aspx");
            Assert.Contains("Only a picture can be uploaded", one.Post("/User/saveprofile", form));
            var two = new Browser();
            two.SignUp("Hal");
            // A different user opens Gil's profile by id and must see the same picture.
            string profile = two.Get("/User/ViewProfile/" + id);
            Assert.Contains("<h2>Gil</h2>", profile);
            Assert.Contains(img, profile);
        }

        [Fact]
        public void UserPagesSendVisitorsToLoginAfterLogOut()
        {
            var b = new Browser();
            b.SignUp("Ivy");
            // Requesting /User/Login ends the session, so the home page then sends this browser to
            // log-in.
            b.Get("/User/Login");
            b.Get("/User/HomePage");
            Assert.Equal("/Login/Login", b.Url);
        }
    }
}
