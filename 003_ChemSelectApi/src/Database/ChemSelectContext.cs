/*
 * Entity Framework Core context for the application's tables, which picks its database provider
 * from a connection string held on Program. Its model setup adds a row-version column and a key to
 * Substance.
 */
using ChemSelectLib.DbModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace ChemSelectAPI.Database
{
    public class ChemSelectContext : DbContext
    {
        public static readonly string RowVersion = "RowVersion";

        public static readonly string ChemSelectDb = "ChemSelectDb".ToLower();

        public ChemSelectContext(DbContextOptions<ChemSelectContext> options) : base(options)
        {
        }

        public DbSet<Substance> Substances { get; set; }
        public DbSet<Substance_HPhrase> Substance_HPhrases { get; set; }
        public DbSet<HPhrase> HPhrases { get; set; }
        public DbSet<Mixture> Mixtures { get; set; }
        public DbSet<MixtureSubstance> MixtureSubstances { get; set; }
        public DbSet<Mixture_HPhrase> Mixture_HPhrase { get; set; }
        public DbSet<Supplier> Suppliers { get; set; }
        public DbSet<UseCase> UseCases { get; set; }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Maps a byte-array property named RowVersion on Substance as a row version, which EF
            // Core treats as a concurrency token: saving a Substance whose row changed since it
            // was loaded fails with a concurrency exception.
            builder.Entity<Substance>().Property<byte[]>(RowVersion).IsRowVersion();
            builder.Entity<Substance>().HasKey(c => c.Id);
            base.OnModelCreating(builder);
        }
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            string connectionString = Program.DbConnectionString;
            // This is a case-sensitive prefix test. "Server=localhost;..." selects MySQL, with
            // failed commands retried up to five times and waits capped at ten seconds. Any other
            // string, such as "Data Source=app.db", is passed to SQLite.
            if (connectionString.StartsWith("Server="))
            {
                optionsBuilder.UseMySql(connectionString, Program.GetMysqlVersion(), options =>
                {
                    options.EnableRetryOnFailure(
                        maxRetryCount: 5,
                        maxRetryDelay: TimeSpan.FromSeconds(10),
                        errorNumbersToAdd: null
                    );
                });
            }
            else
            {
                optionsBuilder.UseSqlite(connectionString);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override ValueTask DisposeAsync()
        {
            return base.DisposeAsync();
        }
    }
}
