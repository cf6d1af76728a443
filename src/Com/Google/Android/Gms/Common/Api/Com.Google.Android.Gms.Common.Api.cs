/*
 * Declares a result type that reports a status, and a callback that receives such a result through
 * onResult.
 */
namespace Com.Google.Android.Gms.Common.Api {
    using UnityEngine;

    public interface Result {
    /* methods */
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }

    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
    {
    /* methods */
        void onResult(R arg_Result_1);
    }

}
