namespace GoogleMobileAds.Api
{
    // Represents the desired position of an AdView on screen.
    public enum AdPosition
    {
        /// <summary>
        /// Top is the first member, so it is the enum's default value.
        /// </summary>
        Top,
        Bottom
    }
}
