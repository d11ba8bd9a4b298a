namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Positions for the banner ad.
    /// </summary>
    public enum AdPosition
    {
        Top,         // Tells GoogleMobileAds to pin the AdView to the top-center of the screen.
        Bottom,      // Tells GoogleMobileAds to pin the AdView to the bottom-center of the screen.
        TopLeft,     // Tells GoogleMobileAds to pin the AdView to the top-left of the screen.
        TopRight,    // Tells GoogleMobileAds to pin the AdView to the top-right of the screen.
        BottomLeft,  // Tells GoogleMobileAds to pin the AdView to the bottom-left of the screen.
        BottomRight, // Tells GoogleMobileAds to pin the AdView to the bottom-right of the screen.
    }

    /// <summary>
    /// User gender, Unknown, Male, or Female.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
