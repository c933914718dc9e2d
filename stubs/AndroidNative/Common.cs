// Plain stand-in for the result types of the Android Native plugin's Google services (SA.Android.GMS.Common),
// written for this project from what GauntletMenuController reads: whether a call succeeded, and its data.
namespace SA.Android.GMS.Common
{
    public class AN_Result
    {
        public bool IsSucceeded { get; }

        internal AN_Result(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }
    }

    /// <summary>The answer of a call that returns an object: Data is null when it failed.</summary>
    public class AN_LinkedObjectResult<T> : AN_Result where T : class
    {
        public T Data { get; }

        internal AN_LinkedObjectResult(T data) : base(data != null)
        {
            Data = data;
        }
    }
}
