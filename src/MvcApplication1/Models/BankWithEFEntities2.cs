/*
 * Entity Framework Core context over PostgreSQL in which each DbSet maps to a table named after
 * its property, which is why the tests quote names such as "Users" and "Comments" in their SQL.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace MvcApplication1.Models
{
    public class BankWithEFEntities2 : DbContext
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Comment> Comments { get; set; }
        public DbSet<SaveMoney> SaveMoneys { get; set; }
        public DbSet<Transction> Transctions { get; set; }
        public DbSet<Firend> Firends { get; set; }
        public DbSet<UserQuestion> UserQuestions { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            // Runs for each new context and reads the connection string entry named
            // BankWithEFEntities2 from configuration.
            options.UseNpgsql(ConfigurationManager.ConnectionStrings["BankWithEFEntities2"].ConnectionString);
        }
    }
}
