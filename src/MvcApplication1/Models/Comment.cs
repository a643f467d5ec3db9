/*
 * A comment row tied to a question and to a user only by plain integer ids.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public class Comment
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public int UserId { get; set; }
        public string Comment1 { get; set; }
        public string Name { get; set; }
    }
}
