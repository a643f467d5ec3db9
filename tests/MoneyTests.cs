/*
 * End-to-end tests of deposits, friends and transfers. Every amount is checked through the Balance
 * text of a page, and a refused request must leave the balances as they were.
 */
using Xunit;

namespace MvcApplication1.Tests
{
    public class MoneyTests
    {
        [Fact]
        public void DepositsAddUpOnDepositeAndHomePage()
        {
            var b = new Browser();
            b.SignUp("Pat");
            Assert.Contains("Balance: 0", b.Get("/User/Deposite"));
            b.Post("/User/addMoney", "Money", "100");
            // The second deposit's page shows the running total: 100 + 50 = 150.
            Assert.Contains("Balance: 150", b.Post("/User/addMoney", "Money", "50"));
            // A deposit of -500 is refused, and the home page below still reads 150.
            Assert.Contains("You can not deposit a negative amount", b.Post("/User/addMoney", "Money", "-500"));
            Assert.Contains("Balance: 150", b.Get("/User/HomePage"));
        }

        [Fact]
        public void AddFriendRefusesUnknownSelfAndTwice()
        {
            var one = new Browser();
            one.SignUp("Quin");
            var two = new Browser();
            two.SignUp("Rae");
            // Id reads the hidden field of the update form, so two must be logged in for it to
            // work.
            string friend = two.Id().ToString();

            // The id 999999 is far beyond any the test creates and is expected to match no user.
            Assert.Contains("No user of you given id exits in our Bank", one.Post("/User/AddFriend", "FriendId", "999999"));
            Assert.Contains("Can not add yourself", one.Post("/User/AddFriend", "FriendId", one.Id().ToString()));
            one.Post("/User/AddFriend", "FriendId", friend);
            // A successful add lands on the friend list.
            Assert.Equal("/User/friend", one.Url);
            Assert.Contains("Friend Already Exit in your list", one.Post("/User/AddFriend", "FriendId", friend));
            Assert.Contains("<option value=\"" + friend + "\">", one.Get("/User/selectFriend"));
        }

        // signs up user one with money and user two as one's friend; returns two's id
        static string Friends(Browser one, Browser two, string money)
        {
            one.SignUp("Sam");
            two.SignUp("Tia");
            string friend = two.Id().ToString();
            one.Post("/User/addMoney", "Money", money);
            one.Post("/User/AddFriend", "FriendId", friend);
            return friend;
        }

        [Fact]
        public void TransferMovesMoneyAndShowsInHistory()
        {
            var one = new Browser();
            var two = new Browser();
            string friend = Friends(one, two, "150");
            // SaveTransction posts only Money, so this request is what chooses the friend
            // beforehand.
            Assert.Contains("Balance: 150", one.Get("/User/Transction?Friend=" + friend));
            one.Post("/User/SaveTransction", "Money", "40");
            // 150 - 40 leaves 110 for the sender, and 0 + 40 gives the friend 40.
            Assert.Contains("Balance: 110", one.Get("/User/HomePage"));
            Assert.Contains("Balance: 40", two.Get("/User/HomePage"));
            Assert.Contains("To " + friend + ": 40 on ", one.Get("/User/History"));
        }

        [Fact]
        public void TransferRefusesNoFriendTooMuchAndNegative()
        {
            var one = new Browser();
            var two = new Browser();
            string friend = Friends(one, two, "100");
            // A Friend value of -1 means no friend was chosen.
            Assert.Contains("Please Select one Friend", one.Get("/User/Transction?Friend=-1"));
            one.Get("/User/Transction?Friend=" + friend);
            // 500 is more than the 100 deposited, and -30 below is negative, so both must be
            // refused without moving any money.
            Assert.Contains("You have not enough money in your account", one.Post("/User/SaveTransction", "Money", "500"));
            Assert.Contains("You can not send a negative amount", one.Post("/User/SaveTransction", "Money", "-30"));
            Assert.Contains("Balance: 100", one.Get("/User/HomePage"));
            Assert.Contains("Balance: 0", two.Get("/User/HomePage"));
        }
    }
}
