namespace GoogleMobileAds.Api
{
    // Describes possible gender options for a user.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is the enum's default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
