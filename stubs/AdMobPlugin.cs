// Stand-in for the AdMob ad plug-in: no ads are fetched; Show and Hide only write that the banner is shown
// or hidden.
using System;

public class AdMobPlugin
{
    public void Show() => Console.WriteLine("ad banner shown");

    public void Hide() => Console.WriteLine("ad banner hidden");
}
