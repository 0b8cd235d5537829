/*
 * Enums for the on-screen position of an ad, a user's gender, and the outcome recorded for a
 * purchase.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        /// <summary>
        /// Top is pinned to zero and the other positions count up from it.
        /// </summary>
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }

    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
