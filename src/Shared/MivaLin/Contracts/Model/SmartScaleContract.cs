/*
 * A smart scale: its id, online flag, description and nested scale readings.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class SmartScaleContract
    {
        public long id { get; set; }
        public bool online { get; set; }
        public ScaleContract scale { get; set; }
        public string description { get; set; }
    }
}
