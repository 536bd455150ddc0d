// Stands in for the ad network's id holder: the game's store addresses.
public class AdNetworkID_Android
{
    public static string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=Syrinia";
    public static string RateApp_URL = "market://details?id=com.syrinia.restaurant.cooking.management";
}
