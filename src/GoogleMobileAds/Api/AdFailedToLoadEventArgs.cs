/*
 * Carries the text message reported when an ad fails to load.
 */
namespace GoogleMobileAds.Api
{
  using System;

  public class AdFailedToLoadEventArgs : System.EventArgs
  {
      public string Message { get; set; }
  }
}
