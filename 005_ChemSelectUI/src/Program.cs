namespace ChemSelectUI
{
    public class Program
    {
        /// <summary>
        /// Version of this build, sent along with each data export.
        /// </summary>
        public static string AppVersion = typeof(Program).Assembly.GetName().Version?.ToString() ?? "";

        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            app.Run();
        }
    }
}
