/*
 * Wraps a Java object that holds two string lists, block reasons and report reasons, so .NET code
 * can create it, read both lists and copy it. Every member goes through the shared `_members`
 * table, which resolves the Java class and its methods by their JNI signature strings. The
 * constructor and `Copy` turn each .NET list into a temporary Java list reference and pass both to
 * the Java side. They free those references afterwards. The getters and `Component1`/`Component2`
 * call the Java method of the same name and wrap the returned Java list as an `IList<string>`.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Monetization.Ads.Quality.Base.Model
{
    [Register("com/monetization/ads/quality/base/model/AdQualityVerificationBlockingReasons", DoNotGenerateAcw = true)]
    public sealed class AdQualityVerificationBlockingReasons : Java.Lang.Object
    {
        /// <summary>
        /// Gives other code in this assembly the JNI class handle, taken from the same `_members`
        /// table that the instance members use.
        /// </summary>
        internal static nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.monetization.ads.quality.base.model']/class[@name='AdQualityVerificationBlockingReasons']/constructor[@name='AdQualityVerificationBlockingReasons' and count(parameter)=2 and parameter[1][@type='java.util.List'] and parameter[2][@type='java.util.List']]"
        [Register(".ctor", "(Ljava/util/List;Ljava/util/List;)V", "")]
        public unsafe AdQualityVerificationBlockingReasons(global::System.Collections.Generic.IList<string> blockReasons, global::System.Collections.Generic.IList<string> reportReasons) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {

            // The base call passes a zero handle, so a non-zero handle here means a Java peer is
            // already attached, and creating a second Java object is skipped.
            if (Handle != IntPtr.Zero)
                return;

            // Each call returns a JNI local reference to a Java list built from the .NET list.
            // Both references are released in the finally block, even if creation throws.
            IntPtr native_blockReasons = Android.Runtime.JavaList<string>.ToLocalJniHandle(blockReasons);
            IntPtr native_reportReasons = Android.Runtime.JavaList<string>.ToLocalJniHandle(reportReasons);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args[0] = new JniArgumentValue(native_blockReasons);
                __args[1] = new JniArgumentValue(native_reportReasons);
                // Passing `GetType()` rather than a fixed type lets construction pick the Java
                // class registered for the runtime type.
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/util/List;Ljava/util/List;)V", GetType(), __args);
                // The handle has to be set before `FinishCreateInstance`, which receives `this`.
                // `TransferLocalRef` hands the local reference to this wrapper to manage.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/util/List;Ljava/util/List;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef(native_blockReasons);
                JNIEnv.DeleteLocalRef(native_reportReasons);
                // Keeps the managed lists reachable until the Java call has finished with the
                // converted copies.
                GC.KeepAlive(blockReasons);
                GC.KeepAlive(reportReasons);
            }
        }

        /// <summary>
        /// One table per class, keyed by the JNI class name. It caches the class and method lookups
        /// that every member here relies on.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/quality/base/model/AdQualityVerificationBlockingReasons", typeof (AdQualityVerificationBlockingReasons));

        /// <summary>
        /// Wraps a Java reference that already exists instead of creating one. `transfer` says
        /// whether this wrapper takes over the reference.
        /// </summary>
        internal AdQualityVerificationBlockingReasons(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // Reports this class's JNI class to the runtime, from the same cached table.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public unsafe global::System.Collections.Generic.IList<string> BlockReasons {
            [Register ("getBlockReasons", "()Ljava/util/List;", "")]
            get {
                // A nonvirtual call runs this class's own Java `getBlockReasons` with no override
                // dispatch. Passing null means no arguments are sent.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getBlockReasons.()Ljava/util/List;", this, null);
                // Wraps the returned Java list without copying its items into .NET.
                // `TransferLocalRef` makes the wrapper take over the local reference.
                return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe global::System.Collections.Generic.IList<string> ReportReasons {
            [Register ("getReportReasons", "()Ljava/util/List;", "")]
            get {
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getReportReasons.()Ljava/util/List;", this, null);
                return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register ("component1", "()Ljava/util/List;", "")]
        public unsafe global::System.Collections.Generic.IList<string> Component1 ()
        {
            // Calls the Java `component1` method and wraps its list in the same way as the
            // property getters do.
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("component1.()Ljava/util/List;", this, null);
            return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register ("component2", "()Ljava/util/List;", "")]
        public unsafe global::System.Collections.Generic.IList<string> Component2 ()
        {
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("component2.()Ljava/util/List;", this, null);
            return Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register ("copy", "(Ljava/util/List;Ljava/util/List;)Lcom/monetization/ads/quality/base/model/AdQualityVerificationBlockingReasons;", "")]
        public unsafe AdQualityVerificationBlockingReasons Copy (global::System.Collections.Generic.IList<string> blockReasons, global::System.Collections.Generic.IList<string> reportReasons)
        {
            IntPtr native_blockReasons = Android.Runtime.JavaList<string>.ToLocalJniHandle(blockReasons);
            IntPtr native_reportReasons = Android.Runtime.JavaList<string>.ToLocalJniHandle(reportReasons);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args[0] = new JniArgumentValue(native_blockReasons);
                __args[1] = new JniArgumentValue(native_reportReasons);
                // Asks the Java object for a new instance built from the two converted lists. This
                // instance is left unchanged.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Ljava/util/List;Ljava/util/List;)Lcom/monetization/ads/quality/base/model/AdQualityVerificationBlockingReasons;", this, __args);
                // Turns the returned local reference into an
                // `AdQualityVerificationBlockingReasons` wrapper and takes over that reference.
                return global::Java.Lang.Object.GetObject<AdQualityVerificationBlockingReasons> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the temporary list references made for the call, just as the constructor
                // does.
                JNIEnv.DeleteLocalRef(native_blockReasons);
                JNIEnv.DeleteLocalRef(native_reportReasons);
                GC.KeepAlive(blockReasons);
                GC.KeepAlive(reportReasons);
            }
        }
    }
}
