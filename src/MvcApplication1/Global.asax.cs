/*
 * Runs once when the application starts: it makes sure the database exists, maps routes with
 * Login/Index as the default so that "/" lands there, and registers a resolver that builds each
 * controller with its model class.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using MvcApplication1.Controllers;
using MvcApplication1.Models;

namespace MvcApplication1
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // EnsureCreated builds the schema only when the database is missing, and it leaves an
            // existing database unchanged.
            new BankWithEFEntities2().Database.EnsureCreated();

            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Index", id = UrlParameter.Optional });

            //Each controller gets the class that implements its interface
            DependencyResolver.SetResolver(t =>
                t == typeof(LoginController) ? new LoginController(new LoginClass()) :
                t == typeof(UserController) ? new UserController(new UserClass()) :
                t == typeof(AdminController) ? (object)new AdminController(new UserClass()) : null,
                t => new object[0]);
        }
    }
}
