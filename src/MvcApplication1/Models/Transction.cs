/*
 * A transfer of Money from SenderId to ReceiverId, stamped with its Date.
 */
using System;
using System.Web;

namespace MvcApplication1.Models
{
    public class Transction
    {
        public int Id { get; set; }
        public int SenderId { get; set; }
        public int ReceiverId { get; set; }
        public double Money { get; set; }
        public DateTime Date { get; set; }
    }
}
