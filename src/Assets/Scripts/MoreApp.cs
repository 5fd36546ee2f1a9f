//Another app of ours that the More menu shows
public class MoreApp
{
    public string BundleIDGoogle, BundleIDAmazon, ImageName;
}
