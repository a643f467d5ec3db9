/*
 * Holds a posted question; UserClass fills UserName from the User whose Id equals UserId when
 * adding it.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public class UserQuestion
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Question { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}
