/*
 * Declares two lookups taking a User, AddUser, and bool checks on a name and an email string.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public interface ILoginInterface
    {
        User checkAlreadyExit(User obj);
        User checkUserExit(User obj);
        bool IsName(string name);
        User AddUser(User obj);
        bool IsEmail(string email);

    }
}
