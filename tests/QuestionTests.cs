/*
 * End-to-end tests of questions and comments: asking, listing, editing and deleting, including
 * attempts by other users that must change nothing. Titles carry the asker's id so they are unique
 * per user, and Ask turns a title back into a question id by reading the PostedQuestion page.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace MvcApplication1.Tests
{
    public class QuestionTests
    {
        // asks a question and returns its id, read from the link on PostedQuestion
        static int Ask(Browser b, string title)
        {
            b.Post("/User/getQuestion", "Title", title, "Question", "Text of " + title);
            // Groups[1] is the number in the detailQuestion link whose text is exactly this title;
            // when nothing matches, the parse throws and the test fails.
            return int.Parse(Regex.Match(b.Get("/User/PostedQuestion"), "detailQuestion/(\\d+)\">" + title + "<").Groups[1].Value);
        }

        [Fact]
        public void QuestionsShowOnPostedAndOwnOnMyAll()
        {
            var one = new Browser();
            one.SignUp("Jo");
            var two = new Browser();
            two.SignUp("Kim");
            int id = Ask(one, "Q-" + one.Id());
            Ask(two, "Q-" + two.Id());

            string posted = two.Get("/User/PostedQuestion");
            // Each posted question links to its asker's profile by id and name.
            Assert.Contains(">Q-" + one.Id() + "</a> by <a href=\"/User/ViewProfile/" + one.Id() + "\">Jo</a>", posted);
            Assert.Contains(">Q-" + two.Id() + "</a>", posted);
            string mine = one.Get("/User/MyAllQuestions");
            Assert.Contains("UserQuestion?Id=" + id + "\">Q-" + one.Id() + "<", mine);
            // MyAllQuestions lists only the session user's own questions.
            Assert.DoesNotContain("Q-" + two.Id(), mine);
            Assert.Contains("Text of Q-" + one.Id(), one.Get("/User/UserQuestion?Id=" + id));
        }

        [Fact]
        public void CommentsShowAndOneIsDeleted()
        {
            var one = new Browser();
            one.SignUp("Lee");
            int id = Ask(one, "Q-" + one.Id());
            var two = new Browser();
            two.SignUp("Max");
            // Opening the question chooses where two's comments go, since the comment post carries
            // only text.
            two.Get("/User/detailQuestion/" + id);
            // one opens another question in between, yet two's comment still lands on id, so the
            // choice belongs to each session.
            one.Get("/User/detailQuestion/" + Ask(one, "R-" + one.Id()));
            two.Post("/User/comment", "comment", "first note");
            Assert.Equal("/User/detailQuestion/" + id, two.Url);
            string page = two.Post("/User/comment", "comment", "second note");
            Assert.Contains("first note by <a href=\"/User/ViewProfile/" + two.Id() + "\">Max</a>", page);
            Assert.Contains("second note by", page);

            // The lazy match takes the first DeleteComment link after each note's text.
            string first = Regex.Match(page, "first note.*?DeleteComment/(\\d+)").Groups[1].Value;
            string second = Regex.Match(page, "second note.*?DeleteComment/(\\d+)").Groups[1].Value;
            page = two.Get("/User/DeleteComment/" + first);
            Assert.DoesNotContain("first note", page);
            Assert.Contains("second note", page);
            // newComment redirects to the question's page, as the Url check shows.
            Assert.Contains("second note", one.Get("/User/newComment?questionid=" + id));
            Assert.Equal("/User/detailQuestion/" + id, one.Url);
            // one owns the question but not the comment, and the comment must survive the delete.
            Assert.Contains("second note", one.Get("/User/DeleteComment/" + second));
        }

        [Fact]
        public void EditedQuestionShowsNewTitleAndText()
        {
            var b = new Browser();
            b.SignUp("Ned");
            int id = Ask(b, "Q-" + b.Id());
            Assert.Contains("updateThisQuestion/" + id, b.Get("/User/UpdateQuestion"));
            Assert.Contains("value=\"Q-" + b.Id() + "\"", b.Get("/User/updateThisQuestion/" + id));
            var other = new Browser();
            other.SignUp("Ola");
            // Another user's edit of b's question must leave the old title in place.
            other.Post("/User/updateQ", "Id", id.ToString(), "Title", "Not-" + b.Id(), "Question", "not mine");
            Assert.Contains("Q-" + b.Id() + " <a", b.Get("/User/UpdateQuestion"));
            // The update answers with the list of b's questions showing the new title.
            Assert.Contains("New-" + b.Id() + " <a", b.Post("/User/updateQ", "Id", id.ToString(), "Title", "New-" + b.Id(), "Question", "new text"));
            Assert.Contains("new text", b.Get("/User/UserQuestion?Id=" + id));
        }

        [Fact]
        public void DeletingQuestionRemovesItAndItsComments()
        {
            var b = new Browser();
            b.SignUp("Oz");
            int id = Ask(b, "Q-" + b.Id());
            b.Get("/User/detailQuestion/" + id);
            b.Post("/User/comment", "comment", "a note");
            var other = new Browser();
            other.SignUp("Pia");
            // Another user's deletion request must leave the question listed.
            other.Get("/User/deletion/" + id);
            Assert.Contains("deletion/" + id, b.Get("/User/DeleteMyQuestion"));

            Assert.DoesNotContain("deletion/" + id, b.Get("/User/deletion/" + id));
            Assert.DoesNotContain("Q-" + b.Id(), b.Get("/User/PostedQuestion"));
            // Deleting the question must also delete its comments, which the test checks straight
            // in the database.
            Assert.Equal("0", Browser.Sql("SELECT count(*) FROM \"Comments\" WHERE \"QuestionId\" = " + id));
        }
    }
}
