// Stand-in for the ad service (UnityEngine.Advertisements): a plain placeholder; no ads are shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
