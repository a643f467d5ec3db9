using System;
using System.Linq;
using System.Web;

namespace MvcApplication1.Models
{
    public class LoginClass : ILoginInterface
    {
        /// <summary>
        /// One context per LoginClass, and Global.asax builds a new LoginClass for each
        /// LoginController.
        /// </summary>
        BankWithEFEntities2 bankObj = new BankWithEFEntities2();

        //Log-in: the user with this user name and password
        public User checkUserExit(User obj)
        {
            return bankObj.Users.FirstOrDefault(x => x.Username == obj.Username && x.Password == obj.Password);
        }

        //Sign-up: a user with the same user name or email
        public User checkAlreadyExit(User obj)
        {
            // Either match alone is enough to refuse a sign-up.
            return bankObj.Users.FirstOrDefault(x => x.Username == obj.Username || x.Email == obj.Email);
        }

        /// <summary>
        /// SaveChanges fills in obj.Id, so the returned user carries its new key.
        /// </summary>
        public User AddUser(User obj)
        {
            bankObj.Users.Add(obj);
            bankObj.SaveChanges();
            return obj;
        }

        //true when the email is free
        public bool IsEmail(string email)
        {
            return !bankObj.Users.Any(x => x.Email == email);
        }

        //true when the user name is free
        public bool IsName(string name)
        {
            return !bankObj.Users.Any(x => x.Username == name);
        }
    }
}
