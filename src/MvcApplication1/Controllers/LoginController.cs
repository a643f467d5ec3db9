/*
 * Handles sign-in, sign-up and name or email availability checks, passing every lookup and insert
 * to the injected ILoginInterface. A successful sign-in or sign-up puts the User in
 * Session["User"] and redirects. Sign-in picks the target controller by Status. A failure
 * re-renders the Login or createAccount view with a message in ViewBag. The remaining actions only
 * render their views.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MvcApplication1.Models;

namespace MvcApplication1.Controllers
{
    public class LoginController : Controller
    {

        string message;
        private ILoginInterface loginInterface;
        /// <summary>
        /// Reads the Name key from the request and returns the IsName result as JSON. AllowGet lets
        /// a GET request receive the JSON.
        /// </summary>
        public JsonResult userName()
        {
            string name = Request["Name"];

            bool isName = loginInterface.IsName(name);
           

            return Json(isName,JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same pattern as userName, but for the email key and IsEmail.
        /// </summary>
        public JsonResult CheckEmail()
        {
            string email = Request["email"];
            bool isEmail = loginInterface.IsEmail(email);
            return Json(isEmail,JsonRequestBehavior.AllowGet);
        }
        public LoginController(ILoginInterface obj)
        {
           this.loginInterface = obj;
        }

        public ActionResult Index()
        {
            return View();
        }


        public ActionResult Login()
        {

            ViewBag.message = message;
            return View();
        }

        /// <summary>
        /// checkUserExit returns null when no user matches. Status 1 redirects to Admin/Admin, and
        /// any other status to User/Index. Both branches store the user in the session first.
        /// </summary>
        public ActionResult userExit(User obj)
        {
         
            User userExit = loginInterface.checkUserExit(obj);
            if (userExit == null)
            {
                message = "Password or user name is wrong.........";
                ViewBag.message = message;
                return View("Login");
            }
            else
            {
                if (userExit.Status == 1)
                {
                    Session["User"] = userExit;
                    message = null;
                    return RedirectToAction("Admin", "Admin");
                }
                else
                {
                    Session["User"] = userExit;
                    message = null;
                    return RedirectToAction("Index", "User");
                }
            }
        }
        [HttpPost]
        public ActionResult HomePage(User objt)
        {
            if (ModelState.IsValid)
            {
                // New accounts get Status 0, so a later sign-in through userExit sends them to
                // User/Index rather than Admin.
                objt.Status = 0;
                // A non-null result means the name or email is taken. The view reads this message
                // from ViewBag.print, not ViewBag.message.
                User alreadyExit = loginInterface.checkAlreadyExit(objt);
                if (alreadyExit == null)
                {
                    message = null;
                    // The session stores the value AddUser returns, not objt itself.
                    Session["User"] = loginInterface.AddUser(objt);
                    return RedirectToAction("HomePage", "User");
                }
                else
                {
                    message = "Username or email Already in use........";
                    ViewBag.print = message;
                    return View("createAccount");
                }
            }
            else
            {
                // Invalid model state re-renders the form so its validation errors can show.
                return View("createAccount");
            }    
        
        }

        public ActionResult createAccount()
        {

            ViewBag.message = null;
            return View();
        }

        public ActionResult Services()
        {
            return View();
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }

    }
}
