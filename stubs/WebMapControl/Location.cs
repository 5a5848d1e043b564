// Stand-in for the web map control's position type (the card's raw latitude and longitude values).
namespace WebMapControl
{
    /// <summary>
    /// A position as the card stores it (raw integer latitude and longitude).
    /// </summary>
    public class Location
    {
        public Location(int longitude, int latitude)
        {
            this.Longitude = longitude;
            this.Latitude = latitude;
        }

        public int Longitude { get; set; }

        public int Latitude { get; set; }
    }
}
