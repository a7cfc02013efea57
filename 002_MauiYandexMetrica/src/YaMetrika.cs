/*
 * Lets .NET code call a Java class registered as "YaMetrika" through JNI, exposing its static
 * calls for initialization, session pause and resume, event and error reporting, environment
 * key/value pairs and a user id. Every static wrapper follows one pattern: it turns strings into
 * JNI local references and packs the arguments into a stack-allocated JniArgumentValue array. It
 * then invokes the Java method by its name plus JNI signature through the shared _members table. A
 * finally block deletes those local references and keeps any managed peers alive until the call
 * has returned. All members read _members, which the static constructor fills once.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MauiYandexMetrica
{
    [global::Android.Runtime.Register("YaMetrika", DoNotGenerateAcw=true)]
    public class YaMetrika : global::Java.Lang.Object
    {
    /// <summary>
    /// Returns the JNI handle of the Java class that _members resolved, the same value
    /// ThresholdClass gives.
    /// </summary>
    internal static IntPtr class_ref {
    get {
        return _members.JniPeerType.PeerReference.Handle;
    }
}

    /// <summary>
    /// Hands the runtime this type's member table, so method lookups resolve against the YaMetrika
    /// Java class rather than a base class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
    get {
        return _members;
    }
}

    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
    get {
        return _members.JniPeerType.PeerReference.Handle;
    }
}

    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
    get {
        return _members.ManagedPeerType;
    }
}

    /// <summary>
    /// Used when wrapping an existing Java object; transfer says whether this wrapper takes over
    /// the reference or only borrows it.
    /// </summary>
    protected YaMetrika (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

    static readonly global::Java.Interop.JniPeerMembers _members;

    static YaMetrika ()
    {
        // Binds the managed YaMetrika type to the Java class found under the name "YaMetrika"; the
        // cached lookups serve every later call.
        _members = new global::Android.Runtime.XAPeerMembers ("YaMetrika", typeof (YaMetrika));
    }

    [global::Android.Runtime.Register (".ctor", "()V", "")]
    public unsafe YaMetrika () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        // Skips creation when a Java instance is already attached, so a second Java object is not
        // built.
        if (Handle != IntPtr.Zero)
            return;

        // Passing GetType() lets a managed subclass get a matching Java instance, not only the
        // base class.
        var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
        // TransferLocalRef makes this wrapper own the new reference, so the runtime converts and
        // releases it.
        SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
        // Runs the Java no-argument constructor "()V" on the instance just allocated.
        _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }

    [global::Android.Runtime.Register ("Initialize", "(Landroid/app/Application;Ljava/lang/String;ZZ)V", "")]
    public static unsafe void Initialize (global::Android.App.Application? application, string? APIKey, bool detectActivity, bool detectLocation)
    {
        var __id = global::Android.Runtime.JNIEnv.NewString (APIKey);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [4];
            // A null application is sent as a null Java reference rather than failing here.
            __args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
            __args [1] = new JniArgumentValue (__id);
            __args [2] = new JniArgumentValue (detectActivity);
            __args [3] = new JniArgumentValue (detectLocation);
            // The signature encodes Application, String and two booleans with a void return, and
            // must match the argument order packed above.
            _members.StaticMethods.InvokeVoidMethod ("Initialize.(Landroid/app/Application;Ljava/lang/String;ZZ)V", __args);
        } finally {
            // Local references are limited per JNI frame, so each call frees the string it
            // created, even when the Java call throws.
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__id);
            // Keeps the managed Application wrapper, and so its handle, valid until the Java call
            // has finished with it.
            GC.KeepAlive (application);
        }
    }

    [global::Android.Runtime.Register ("PauseSession", "(Landroid/app/Activity;)V", "")]
    public static unsafe void PauseSession (global::Android.App.Activity? currentActivity)
    {
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null activity becomes a null Java reference; the Java side receives it unchanged.
            __args [0] = new JniArgumentValue ((currentActivity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentActivity).Handle);
            _members.StaticMethods.InvokeVoidMethod ("PauseSession.(Landroid/app/Activity;)V", __args);
        } finally {
            GC.KeepAlive (currentActivity);
        }
    }

    [global::Android.Runtime.Register ("ReportError", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
    public static unsafe void ReportError (string? error, global::Java.Lang.Throwable? exception)
    {
        // The error text and the Throwable go as two arguments in this order, as the signature
        // "(Ljava/lang/String;Ljava/lang/Throwable;)V" requires.
        var __id = global::Android.Runtime.JNIEnv.NewString (error);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (__id);
            __args [1] = new JniArgumentValue ((exception == null) ? IntPtr.Zero : exception.Handle);
            _members.StaticMethods.InvokeVoidMethod ("ReportError.(Ljava/lang/String;Ljava/lang/Throwable;)V", __args);
        } finally {
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__id);
            // Only the Throwable is a managed peer here; the string needs deletion, not KeepAlive.
            GC.KeepAlive (exception);
        }
    }

    [global::Android.Runtime.Register ("ReportEvent", "(Ljava/lang/String;)V", "")]
    public static unsafe void ReportEvent (string? eventName)
    {
        // Only a string crosses JNI here, so cleanup is just deleting its local reference, with no
        // GC.KeepAlive.
        var __id = global::Android.Runtime.JNIEnv.NewString (eventName);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (__id);
            _members.StaticMethods.InvokeVoidMethod ("ReportEvent.(Ljava/lang/String;)V", __args);
        } finally {
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__id);
        }
    }

    [global::Android.Runtime.Register ("ReportEventWithJson", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
    public static unsafe void ReportEventWithJson (string? eventName, string? json)
    {
        var __id = global::Android.Runtime.JNIEnv.NewString (eventName);
        // The event name and the JSON text are separate Java strings, and both are freed in the
        // finally block.
        var __json = global::Android.Runtime.JNIEnv.NewString (json);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (__id);
            __args [1] = new JniArgumentValue (__json);
            _members.StaticMethods.InvokeVoidMethod ("ReportEventWithJson.(Ljava/lang/String;Ljava/lang/String;)V", __args);
        } finally {
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__id);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__json);
        }
    }

    [global::Android.Runtime.Register ("ResumeSession", "(Landroid/app/Activity;)V", "")]
    public static unsafe void ResumeSession (global::Android.App.Activity? currentActivity)
    {
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The counterpart of PauseSession, with the same handling of a null activity.
            __args [0] = new JniArgumentValue ((currentActivity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentActivity).Handle);
            _members.StaticMethods.InvokeVoidMethod ("ResumeSession.(Landroid/app/Activity;)V", __args);
        } finally {
            GC.KeepAlive (currentActivity);
        }
    }

    [global::Android.Runtime.Register ("SetEnvironmentWithKey", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
    public static unsafe void SetEnvironmentWithKey (string? key, string? value)
    {
        // Key and value go as two separate Java strings in that order, matching the two-String
        // signature.
        var __key = global::Android.Runtime.JNIEnv.NewString (key);
        var __value = global::Android.Runtime.JNIEnv.NewString (value);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (__key);
            __args [1] = new JniArgumentValue (__value);
            _members.StaticMethods.InvokeVoidMethod ("SetEnvironmentWithKey.(Ljava/lang/String;Ljava/lang/String;)V", __args);
        } finally {
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__key);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__value);
        }
    }

    [global::Android.Runtime.Register ("SetUserId", "(Ljava/lang/String;)V", "")]
    public static unsafe void SetUserId (string? userId)
    {
        // The user id string is freed after the call, whether or not the Java call throws.
        var __userId = global::Android.Runtime.JNIEnv.NewString (userId);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (__userId);
            _members.StaticMethods.InvokeVoidMethod ("SetUserId.(Ljava/lang/String;)V", __args);
        } finally {
            global::Android.Runtime.JNIEnv.DeleteLocalRef (__userId);
        }
    }

	}
}
