// Stand-in for Mono.Android's Java.Lang.Object: the base of every Java-backed object, here a plain disposable.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Android.Runtime
{
    /// <summary>Stand-in for Mono.Android's JniHandleOwnership: how a wrapper owns its Java handle (unused here).</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    /// <summary>Stand-in for Mono.Android's ResourceIdManager: ids are the app's own here, nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
