/*
 * Plain holder for a longitude and latitude pair, both defaulting to zero.
 */
namespace Shared
{
    public class Location
    {
        #region Constructors
		public Location() {}
		#endregion
        
        #region Servicer parameters
        public double longitude { get; set; }
        public double latitude { get; set; }
        #endregion
    }
}
