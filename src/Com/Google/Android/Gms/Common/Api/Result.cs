namespace Com.Google.Android.Gms.Common.Api
{
#if UNITY_ANDROID
    public interface Result
    {
        global::Status getStatus ();
    }

    public interface ResultCallback<R> where R : Result
    {
        void onResult (R arg_Result_1);
    }
#endif // #if UNITY_ANDROID
}
