/*
 * Data contract for a language: its code, its name and its local name.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class LanguageContract
    {
        public string code { get; set; }

        public string name { get; set; }

        public string localName { get; set; }
    }
}
