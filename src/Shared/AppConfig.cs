/*
 * A plain name and value pair with a category, the input to AppConfiguration.Add.
 */
namespace Shared
{
    public class AppConfig
    {
        public string category { get; set; }

        public string name { get; set; }

        public string value { get; set; }
    }
}
