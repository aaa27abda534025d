/*
 * Screen edges where an ad can be placed: top or bottom.
 */
namespace GoogleMobileAds.Api {
  public enum AdPosition {
    Top,
    Bottom
  }
}
