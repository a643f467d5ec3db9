/*
 * End-to-end tests of sign-up, log-in and the visitor pages, each driving the running site through
 * Browser. A fresh Browser is a fresh session, and SignUp adds random characters so that every
 * name is new on each run.
 */
using Xunit;

namespace MvcApplication1.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SignUpLandsOnHomePageWithNameAndBalanceZero()
        {
            var b = new Browser();
            // Signing up also logs this browser in, so the home page is served rather than a
            // redirect to log-in.
            string user = b.SignUp("Ann");
            string page = b.Get("/User/HomePage");
            Assert.Equal("/User/HomePage", b.Url);
            Assert.Contains("<h2>Ann</h2>", page);
            Assert.Contains(user, page);
            Assert.Contains("Balance: 0", page);
        }

        [Fact]
        public void LogInLandsOnHomePageAndWrongPasswordIsRefused()
        {
            string user = new Browser().SignUp("Bob");
            // A second browser is used so that the log-in starts with no session left over from
            // sign-up.
            var b = new Browser();
            Assert.Contains("Password or user name is wrong.........", b.LogIn(user, "wrong"));
            Assert.Contains("<h2>Bob</h2>", b.LogIn(user, "pw"));
            Assert.Equal("/User/HomePage", b.Url);
        }

        [Fact]
        public void SignUpWithTakenUsernameOrEmailIsRefused()
        {
            string user = new Browser().SignUp("Cy");
            var b = new Browser();
            // Each attempt clashes on one field only, the username here and the email below, and
            // both are refused because checkAlreadyExit matches on either field.
            string sameName = b.Post("/Login/HomePage", "Name", "Cy", "Email", "new" + user + "@bank.test", "Password", "pw",
                "confirm", "pw", "Address", "Street 1", "Username", user);
            string sameEmail = b.Post("/Login/HomePage", "Name", "Cy", "Email", user + "@bank.test", "Password", "pw",
                "confirm", "pw", "Address", "Street 1", "Username", "new" + user);
            Assert.Contains("Username or email Already in use........", sameName);
            Assert.Contains("Username or email Already in use........", sameEmail);
        }

        [Fact]
        public void SignUpWithMissingFieldShowsItsMessage()
        {
            var b = new Browser();
            // Address is left out, so the form comes back on the same path with that field's
            // message instead of moving on.
            string page = b.Post("/Login/HomePage", "Name", "Di", "Email", "di@bank.test", "Password", "pw", "confirm", "pw", "Username", "di");
            Assert.Contains(">Address field is required<", page);
            Assert.Equal("/Login/HomePage", b.Url);
        }

        [Fact]
        public void CheckEmailAndUserNameAnswerTrueWhenFree()
        {
            var b = new Browser();
            string user = b.SignUp("Ed");
            // Both checks answer the text false for a taken value and true for a free one.
            Assert.Equal("false", b.Get("/Login/CheckEmail?email=" + user + "@bank.test"));
            Assert.Equal("true", b.Get("/Login/CheckEmail?email=free" + user + "@bank.test"));
            Assert.Equal("false", b.Get("/Login/userName?Name=" + user));
            Assert.Equal("true", b.Get("/Login/userName?Name=free" + user));
        }

        [Theory]
        [InlineData("Index"), InlineData("Services"), InlineData("About"), InlineData("Contact")]
        public void VisitorPagesShow(string page)
        {
            Assert.Contains("<h2>" + page + "</h2>", new Browser().Get("/Login/" + page));
        }
    }
}
