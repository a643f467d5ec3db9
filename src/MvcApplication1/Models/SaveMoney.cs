/*
 * An amount of money held as a double against a user id.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public class SaveMoney
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public double Money { get; set; }
    }
}
