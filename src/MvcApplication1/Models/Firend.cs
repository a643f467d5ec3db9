/*
 * Links two user ids, and Id is the key by convention.
 */
using System.Web;

namespace MvcApplication1.Models
{
    public class Firend
    {
        public int Id { get; set; }
        public int MyId { get; set; }
        public int FriendId { get; set; }
    }
}
