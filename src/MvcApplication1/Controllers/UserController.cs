/*
 * Serves a logged-in member's pages for profile, questions and comments, a stored money balance,
 * transfers to friends, a profile picture and a friend list. Most actions first read the User kept
 * in Session["User"] and send the request to the Login action of the Login controller when it is
 * missing, then pass data access to the IUserInterface given to the constructor. Session also
 * carries state between requests. "Detail" holds the question last opened by detailQuestion, which
 * comment and DeleteComment read back. "MyFriend" holds the receiver chosen in Transction, which
 * SaveTransction reads. "Er" carries a selection message to selectFriend. So detailQuestion must
 * run before comment or DeleteComment in the same session, and Transction must run before
 * SaveTransction.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MvcApplication1.Models;

namespace MvcApplication1.Controllers
{
    public class UserController : Controller
    {
        /// <summary>
        /// Backed by Session["Detail"]. The getter unboxes straight to int, so reading it before
        /// detailQuestion has stored a value throws rather than returning 0.
        /// </summary>
        int questionId { get { return (int)Session["Detail"]; } set { Session["Detail"] = value; } }
        /// <summary>
        /// Set only by the constructor and used for every read and write this controller makes.
        /// </summary>
        IUserInterface userInterface;

        /// <summary>
        /// Shows the profile for any id passed in, not only the signed-in member's own; the session
        /// check only requires that someone is logged in.
        /// </summary>
        public ActionResult ViewProfile(int id)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            User user = userInterface.getUser(id);
            return View(user);
        }


        public UserController(IUserInterface obj)
        {
            userInterface = obj;
        }

        public ActionResult MyAllQuestions()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.myQuestion(obj.Id));
        }

        /// <summary>
        /// Deletes a question only when its UserId matches the session user; otherwise nothing is
        /// removed. Both paths redirect to DeleteMyQuestion.
        /// </summary>
        public ActionResult deletion(int id)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            if (userInterface.getQuestion(id).UserId != obj.Id)
            {
                return RedirectToAction("DeleteMyQuestion");
            }
            // getAllComments may return null, in which case the loop is skipped. The question's
            // comments are deleted one by one before the question itself.
            List<Comment> comments = userInterface.getAllComments(id);
            if (comments != null)
            {
                foreach (var item in comments)
                {
                    userInterface.deleteComment(item.Id);
                }
            }
            userInterface.deleteQuestion(id);
            return RedirectToAction("DeleteMyQuestion");
        }


        public ActionResult History()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.myHistory(obj.Id));
        }

        public ActionResult DeleteMyQuestion()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.myQuestion(obj.Id));
        }


        public ActionResult UserQuestion()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // The id is read from Request["Id"] rather than a bound parameter. Int32.Parse throws
            // on a missing or non-numeric value.
            int id = Int32.Parse(Request["Id"]);
            return View(userInterface.getQuestion(id));
        }

        public ActionResult Index()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return RedirectToAction("HomePage");
        }
        
        public ActionResult HomePage()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // The view gets whatever presentMoney returns, which can be null when the member has
            // no money record (Deposite handles that case).
            ViewBag.balance = userInterface.presentMoney(obj.Id);
            // Reloads the member from the store instead of using the session copy, so changes made
            // after login are shown.
            User obj1 = userInterface.getUser(obj.Id);
            return View(obj1);
        }


        public ActionResult viewDetails()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.getUser(obj.Id));
        }

        public ActionResult EditDetails()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.getUser(obj.Id));
        }

        public ActionResult updateForm1()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.getUser(obj.Id));
        }

        public ActionResult Update1(User obj)
        {
            User obj1 = (User)Session["User"];
            if (obj1 == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // The posted Id is overwritten with the session user's Id, so the form cannot choose
            // which record updateUser changes.
            obj.Id = obj1.Id;
            userInterface.updateUser(obj);
            return RedirectToAction("HomePage");

        }


        public ActionResult question()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View();
        }
        public ActionResult getQuestion(UserQuestion q)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // The owner comes from the session, not from the posted form.
            q.UserId = obj.Id;
            userInterface.addQuestion(q);
            // Renders the empty question form again after saving instead of redirecting.
            return View("question");
        }

        public ActionResult updateThisQuestion(int id)
        {
            return View(userInterface.getQuestion(id));
        }

        public ActionResult updateQ(UserQuestion q)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // Ownership is checked against the stored question found by the posted Id. A mismatch
            // redirects without updating.
            if (userInterface.getQuestion(q.Id).UserId != obj.Id)
            {
                return RedirectToAction("UpdateQuestion");
            }
            Console.WriteLine(q.Id);
            Console.WriteLine(q.Title);
            Console.WriteLine(q.Question);
            userInterface.updateQuestion(q);
            return RedirectToAction("UpdateQuestion");
        }

        public ActionResult UpdateQuestion()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(userInterface.myQuestion(obj.Id));
        }

        public ActionResult DeleteComment(int id)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // temp is the question last opened in detailQuestion. The comment is deleted only if
            // that question has a comment with this id written by the current user. For example,
            // with Detail = 7 and id = 12, comment 12 must belong to question 7 and to the session
            // user; otherwise the request just redirects back.
            int temp = questionId;
            if (userInterface.getComments(temp).Exists(c => c.Id == id && c.UserId == obj.Id))
            {
                userInterface.deleteComment(id);
            }
            return RedirectToAction("detailQuestion", new { id = temp });
        }

        public ActionResult detailQuestion(int id)
        {
            // Writes the id before the login check, so it is recorded even when the request is
            // sent to login. The questionId setter below writes the same key again.
            Session["Detail"] = id;
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            questionId = id;
            UserQuestion temp = userInterface.getQuestion(id);
            ViewBag.obj = temp;
            // The second assignment replaces the first, so the view's ViewBag.user is the session
            // user, not the question's author.
            ViewBag.user = userInterface.getUser(temp.UserId);
            ViewBag.user = obj;
            List<Comment> ans = userInterface.getComments(id);
            // The full user list lets the view look up comment authors by id.
            ViewBag.p = userInterface.getUserList();
            // When getComments returns null, the view is rendered with no model.
            if (ans == null)
            {
                return View();
            }
            return View(ans);
        }

        public ActionResult comment(string comment)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            Comment temp = new Comment();
            // The question id comes from the session, not from the request, so the comment
            // attaches to whichever question detailQuestion last opened.
            temp.QuestionId = questionId;
            temp.UserId = obj.Id;
            temp.Comment1 = comment;
            userInterface.saveComment(temp);
            return RedirectToAction("detailQuestion", new { id = questionId });
        }


        public ActionResult newComment(int questionid)
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return RedirectToAction("detailQuestion", new { id = questionid });
        }

        public ActionResult PostedQuestion()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            List<UserQuestion> ans = userInterface.getAllQuestion();
            return View(ans);
        }


        public ActionResult Login()
        {
            // Ends the whole session, clearing "User" along with "Detail", "MyFriend" and "Er", so
            // every later action sends the member to login.
            Session.Abandon();
            return RedirectToAction("Login", "Login");
        }


        public ActionResult uploadPicture()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View();
        }

        public ActionResult Deposite()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // With no money record, the view shows 0 rather than failing on a null.
            SaveMoney userMoney = userInterface.presentMoney(obj.Id);
            if (userMoney == null)
            {
                ViewBag.message = 0;
            }
            else
            {
                ViewBag.message = userMoney.Money;
            }
            return View();

        }


        public ActionResult addMoney(SaveMoney obj)
        {
            User obj1 = (User)Session["User"];
            if (obj1 == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // Zero is accepted; only amounts below zero are refused.
            if (obj.Money < 0)
            {
                ViewBag.message = "You can not deposit a negative amount";
                return View("Error");
            }
            // An existing balance is increased, for example 50 plus a deposit of 20 gives 70.
            // Without a record, a new one is created holding just the deposit. updateMoney
            // receives the result in both cases.
            SaveMoney temp = userInterface.presentMoney(obj1.Id);
            if (temp != null)
            {
                Console.WriteLine(obj1.Id);
                temp.UserId = obj1.Id;
                temp.Money += obj.Money;
                userInterface.updateMoney(temp);
            }
            else
            {
                SaveMoney temp1 = new SaveMoney();
                Console.WriteLine(obj1.Id);
                temp1.UserId = obj1.Id;
                temp1.Money = obj.Money;
                userInterface.updateMoney(temp1);
            }
            return RedirectToAction("Deposite");
        }


        /// <summary>
        /// The friend choice is checked before the login check. Null or -1, which means nothing was
        /// picked, sets the "Er" message and returns to selectFriend.
        /// </summary>
        public ActionResult Transction(int? Friend)
        {
            if (Friend == -1 || Friend == null)
            {
                Session["Er"] = "Please Select one Friend";

                return RedirectToAction("selectFriend");
            }
            Session["Er"] = null;
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            SaveMoney userMoney = userInterface.presentMoney(obj.Id);
            // Saves the chosen receiver for SaveTransction, which reads it from the session rather
            // than from the posted form.
            Session["MyFriend"] = Friend;
            if (userMoney == null)
            {
                ViewBag.message = 0;
            }
            else
            {
                ViewBag.message = userMoney.Money;
            }
            return View();

        }

        public ActionResult SaveTransction(Transction transcationObj)
        {
            User obj1 = (User)Session["User"];
            if (obj1 == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // Overrides any posted ReceiverId. The unboxing throws if Transction has not stored
            // "MyFriend" earlier in this session.
            transcationObj.ReceiverId = (int)Session["MyFriend"];
            Console.WriteLine(transcationObj.ReceiverId);
            Console.WriteLine(transcationObj.Money);
            SaveMoney temp = userInterface.presentMoney(obj1.Id);
            User temp1 = userInterface.getUser(transcationObj.ReceiverId);
            // Checks run in this order: a missing or too-small balance, then a negative amount,
            // then an unknown receiver. With a balance of 100, sending 150 is refused, while
            // sending 100 passes and leaves 0.
            if (temp == null || temp.Money < transcationObj.Money)
            {
                ViewBag.message = "You have not enough money in your account";
                return View("Error");
            }
            if (transcationObj.Money < 0)
            {
                ViewBag.message = "You can not send a negative amount";
                return View("Error");
            }
            if (temp1 == null)
            {
                ViewBag.message = "Your Receiver Have no account in my bank....";
                return View("Error");
            }
            // Builds a new record from the checked values with the server's current time, instead
            // of saving the posted object.
            Transction obj = new Transction();
            obj.SenderId = obj1.Id;
            obj.ReceiverId = transcationObj.ReceiverId;
            obj.Money = transcationObj.Money;
            obj.Date = DateTime.Now;
            // Credits the receiver, debits the sender, then logs the transfer, as three separate
            // calls with nothing tying them together.
            userInterface.addMoney(obj.ReceiverId, obj.Money);
            userInterface.SubMoney(obj.SenderId, obj.Money);
            userInterface.addTransction(obj);
            return RedirectToAction("selectFriend");

        }





        [HttpPost]
        public ActionResult saveprofile()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            if (Request.Files.Count > 0)
            {
                string path = "~/Content/Users/";
                {
                    // Only the first uploaded file is used.
                    HttpPostedFileBase files = Request.Files[0];
                    Console.WriteLine(obj.Id);
                    // The stored name is "img", the user id, a dot, then the file's own extension.
                    // Each member therefore has one name per extension, which the upload writes
                    // to.
                    string m = "img" + obj.Id + ".";
                    Console.WriteLine(m);
                    if (files != null && files.ContentLength > 0)
                    {
                        string fileName1 = System.IO.Path.GetFileName(files.FileName);
                        // The extension is the text after the last dot. A name without a dot
                        // yields the whole name, which fails the list check unless it equals one
                        // of the listed words.
                        string[] value = fileName1.Split('.');
                        if (Array.IndexOf(new string[] { "jpg", "jpeg", "png", "gif", "bmp" }, value[value.Length - 1].ToLower()) < 0)
                        {
                            ViewBag.message = "Only a picture can be uploaded";
                            return View("Error");
                        }
                        // The case check uses the lowercase extension, but the original case is
                        // kept here. For user 5 uploading "cat.PNG", "png" passes the check and
                        // the file is saved as "img5.PNG".
                        m += value[value.Length - 1];
                        string FilePath = System.IO.Path.Combine(Server.MapPath(path), m);

                        //Save Image File
                        files.SaveAs(FilePath);
                        // Stores the picture name on a freshly loaded record before passing it to
                        // placePicture.
                        User user = userInterface.getUser(obj.Id);
                        user.Picture = m;
                        userInterface.placePicture(user);

                    }


                }

            }
            // With no file or an empty file, nothing is saved and the member still goes to
            // HomePage.
            return RedirectToAction("HomePage");
        }



        public ActionResult friend()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            return View();
        }


        public ActionResult AddFriend(Firend obj)
        {
            User user1 = (User)Session["User"];
            if (user1 == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // The target must exist before anything else is checked.
            User tempuser = userInterface.getUser(obj.FriendId);
            if (tempuser == null)
            {
                ViewBag.message = "No user of you given id exits in our Bank";
                return View("Error");
            }
            // MyId is always taken from the session, whatever was posted.
            obj.MyId = user1.Id;
            // The already-friend lookup runs before the self check, but adding yourself is the
            // error reported first.
            bool Ans = userInterface.checkAlreadyFriend(obj.MyId, obj.FriendId);
            if (obj.MyId == obj.FriendId)
            {
                ViewBag.message = "Can not add yourself";
                return View("Error");
            }
            if (Ans)
            {
                ViewBag.message = "Friend Already Exit in your list";
                return View("Error");
            }
            userInterface.addFriend(obj);
            return RedirectToAction("friend");
        }


        public ActionResult selectFriend()
        {
            User obj = (User)Session["User"];
            if (obj == null)
            {
                return RedirectToAction("Login", "Login");
            }
            // "Er" is not cleared here. It keeps showing until Transction receives a valid friend
            // and resets it.
            ViewBag.print = Session["Er"];
            return View(userInterface.getAllFreinds(obj.Id));
        }
    }
}
