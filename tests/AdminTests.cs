/*
 * Checks that only a user with Status 1 reaches the admin page and that the page lists other
 * users.
 */
using Xunit;

namespace MvcApplication1.Tests
{
    public class AdminTests
    {
        [Fact]
        public void AdminLandsOnAdminPageAndOthersOnHomePage()
        {
            string admin = new Browser().SignUp("Wes");
            string other = new Browser().SignUp("Xia");
            // Status 1 is what AdminController demands, so the test makes the admin by writing
            // that value straight to the database.
            Browser.Sql("UPDATE \"Users\" SET \"Status\" = 1 WHERE \"Username\" = '" + admin + "'");

            var b = new Browser();
            string page = b.LogIn(admin, "pw");
            Assert.Equal("/Admin/Admin", b.Url);
            Assert.Contains(" Wes " + admin + " ", page);
            Assert.Contains(" Xia " + other + " ", page);
            b = new Browser();
            b.LogIn(other, "pw");
            Assert.Equal("/User/HomePage", b.Url);
            b.Get("/Admin/Admin");
            Assert.Equal("/Login/Login", b.Url);
        }
    }
}
