using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Callback for instances of Result.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// R is bound to Result, so the callback can always read the status.
        /// </summary>
        void onResult(R arg_Result_1);
    }

}
