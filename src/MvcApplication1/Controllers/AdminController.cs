/*
 * Serves the admin page: only a session user whose Status is 1 gets the view built from
 * adminInterface.getUserList(), and anyone else, including a visitor with no session user, is sent
 * to Login/Login.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MvcApplication1.Models;

namespace MvcApplication1.Controllers
{
    public class AdminController : Controller
    {
        IAdminInterface adminInterface;

        public AdminController(IAdminInterface obj)
        {
            adminInterface = obj;
        }

        public ActionResult Admin()
        {
            User obj = (User)Session["User"];
            if (obj == null || obj.Status != 1)
            {
                return RedirectToAction("Login", "Login");
            }
            return View(adminInterface.getUserList());
        }
    }
}
