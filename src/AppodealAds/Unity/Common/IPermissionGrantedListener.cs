/*
 * Callbacks that each receive an integer result, one for writing external storage and one for
 * coarse location access.
 */
namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);

        void accessCoarseLocationResponse(int result);
    }
}
