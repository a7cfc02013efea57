/*
 * Exposes a Java Parcelable object to C# over JNI. The object holds per-element style settings for
 * a native ad template. Each property getter and method finds a Java method by its
 * name-and-signature string in the static _members table, calls it, and wraps any returned Java
 * reference in a managed peer. Instances either come back from Java or are made with the nested
 * Builder: construct it, chain the With calls that set text, image, button, rating and banner
 * styles, then call Build. Apart from the JNI handle each wrapper carries, the managed side keeps
 * no state, so every read goes to the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance
{
    /// <summary>
    /// The registered name must match the Java class exactly, because _members resolves every
    /// method and field under it. DoNotGenerateAcw means no Java-side class is emitted for this
    /// type, so it only mirrors the existing Java class.
    /// </summary>
    [Register("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance", DoNotGenerateAcw = true)]
    public sealed unsafe class NativeTemplateAppearance : global::Java.Lang.Object, global::Android.OS.IParcelable
    {
        /// <summary>
        /// Returns the JNI class handle cached in the peer member table, so code needing the jclass
        /// for this type does not look the class up again.
        /// </summary>
        internal static new nint class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java reference instead of creating a Java object. transfer decides
        /// whether the wrapper takes over that reference (TransferLocalRef or TransferGlobalRef) or
        /// leaves it with the caller (DoNotTransfer). GetObject needs this constructor when it
        /// wraps instances handed back from Java, such as the result of Builder.Build.
        /// </summary>
        internal NativeTemplateAppearance (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Every member of this class shares this table. It caches the Java class and the method
        /// and field IDs keyed by the __id strings, so each signature is resolved once. A wrong
        /// class name or __id fails only when that call runs, not at compile time.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance", typeof (NativeTemplateAppearance));
        /// <summary>
        /// Reads the Java static CREATOR field on every access, with no managed cache.
        /// TransferLocalRef gives the fresh local reference to the returned wrapper, and a null
        /// field gives null. Android uses this creator to rebuild an instance from a parcel filled
        /// by WriteToParcel.
        /// </summary>
        [global::Android.Runtime.Register ("CREATOR")]
        public static global::Android.OS.IParcelableCreator? Creator => global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator>(_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
        /// <summary>
        /// Each getter makes a virtual JNI call to the Java getter and wraps what comes back. A
        /// null Java result gives null here, so callers must handle a missing style. Because of
        /// TransferLocalRef, the wrapper takes over the local reference and the caller does not
        /// free it.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? AgeAppearance {
            [Register ("getAgeAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                // The id is the Java method name, a dot, then the JNI signature. Here "()" means
                // no arguments and "L...;" means an object return, which must match the type
                // passed to GetObject below.
                const string __id = "getAgeAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Follows the same steps as the text getters, but the Java signature returns a
        /// BannerAppearance, so the result is wrapped as that type.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance? BannerAppearance {
            [Register ("getBannerAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;", "")]
            get {
                const string __id = "getBannerAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the body style. Its id uses the same TextAppearance return type as the
        /// title, domain and age getters.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? BodyAppearance {
            [Register ("getBodyAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getBodyAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The Java method returns a ButtonAppearance, so the wrapper type here differs from the
        /// text getters even though the call steps are the same.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance? CallToActionAppearance {
            [Register ("getCallToActionAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;", "")]
            get {
                const string __id = "getCallToActionAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the domain style as a TextAppearance. A null from Java passes through
        /// as null.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? DomainAppearance {
            [Register ("getDomainAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getDomainAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter and the image getter below both return ImageAppearance. Only the Java method
        /// name in the id tells them apart.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? FaviconAppearance {
            [Register ("getFaviconAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", "")]
            get {
                const string __id = "getFaviconAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the main image style. It resolves getImageAppearance, not the favicon
        /// method, although both share one signature shape.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? ImageAppearance {
            [Register ("getImageAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", "")]
            get {
                const string __id = "getImageAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the rating style. It is the only getter whose Java signature returns
        /// RatingAppearance.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance? RatingAppearance {
            [Register ("getRatingAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;", "")]
            get {
                const string __id = "getRatingAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the review count style as a TextAppearance through the same virtual
        /// call and wrapping as the others.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? ReviewCountAppearance {
            [Register ("getReviewCountAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getReviewCountAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the sponsored label style. It is a plain text style lookup with
        /// nullable result.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? SponsoredAppearance {
            [Register ("getSponsoredAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getSponsoredAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the title style. Each access crosses JNI again, so a caller reading it
        /// often may keep the returned wrapper.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? TitleAppearance {
            [Register ("getTitleAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getTitleAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This getter reads the warning text style, the last getter. It has the same null and
        /// ownership rules as the other getters.
        /// </summary>
        public global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? WarningAppearance {
            [Register ("getWarningAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
            get {
                const string __id = "getWarningAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Forwards Parcelable.describeContents to Java. The int comes straight from the Java
        /// implementation with no managed processing.
        /// </summary>
        [global::Android.Runtime.Register ("describeContents", "()I", "")]
        public int DescribeContents ()
        {
            const string __id = "describeContents.()I";
            return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
        }

        /// <summary>
        /// Lets Android flatten the Java object into a parcel. The managed side only passes the
        /// parcel handle and the flags value across JNI.
        /// </summary>
        [global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
        public unsafe void WriteToParcel (global::Android.OS.Parcel? @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
        {
            // The "(Landroid/os/Parcel;I)V" signature means a Parcel and an int in, nothing out,
            // so the argument slots below must follow that order.
            const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
            try {
                // This reserves two JNI argument slots on the stack in Java parameter order,
                // parcel first and then flags. stackalloc is why the method and class are marked
                // unsafe.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                // A null parcel is sent as a zero handle, which Java sees as null. What happens
                // then is up to the Java writeToParcel.
                __args [0] = new global::Java.Interop.JniArgumentValue (@out == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((int) flags);
                // The call dispatches virtually on the Java object, so the writing is done by the
                // Java class's own writeToParcel.
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Keeps the managed parcel wrapper reachable until the Java call returns.
                // Otherwise it could be collected and release the handle stored in __args while
                // Java still uses it.
                global::System.GC.KeepAlive (@out);
            }
        }

        /// <summary>
        /// Mirrors the Java nested builder class, where the $ in the JNI name marks the nesting. It
        /// repeats the outer class's peer plumbing with its own member table.
        /// </summary>
        [global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder", DoNotGenerateAcw=true)]
        public sealed class Builder : global::Java.Lang.Object {
            /// <summary>
            /// Returns the cached JNI class handle of the nested builder class, not of the outer
            /// class.
            /// </summary>
            internal new static nint class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    // Returning the builder's own table makes inherited lookups resolve against
                    // the nested Java class.
                    return _members;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass {
                get {
                    // Reports the Java builder class for the base class's call-routing decisions,
                    // in the same way as the outer class's ThresholdClass.
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get {
                    // The managed type stored in the builder table is Builder, as passed to its
                    // XAPeerMembers constructor.
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Wraps a Java builder reference that already exists, for example one returned from a
            /// With method, under the given ownership rule.
            /// </summary>
            internal Builder (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// This table is separate from the outer class's table and keyed by the nested class
            /// name. Every __id in Builder resolves against the builder class only.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder", typeof (Builder));

            /// <summary>
            /// Creates a new Java builder through its no-argument constructor. The base call starts
            /// with no handle and DoNotTransfer, so the wrapper owns nothing until the Java object
            /// exists.
            /// </summary>
            [global::Android.Runtime.Register (".ctor", "()V", "")]
            public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A nonzero handle here means a Java object is already bound to this wrapper. The
                // body then stops instead of creating a second Java object.
                if (Handle != IntPtr.Zero)
                    return;

                // "()V" is the JNI signature of a constructor that takes no arguments and returns
                // void.
                const string __id = "()V";
                // This is the first of two phases: it allocates the Java object for the runtime
                // type of this. That type is always Builder because the class is sealed.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
                // Binds the new local reference to this wrapper, which takes it over. This must
                // happen before the next step, because that step runs the Java constructor on this
                // handle.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // This is the second phase: it runs the Java constructor on the object now bound
                // to this wrapper, which completes construction.
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            }

            /// <summary>
            /// Asks the Java builder for the finished appearance object, wrapped as
            /// NativeTemplateAppearance, or null if Java returns null.
            /// </summary>
            [global::Android.Runtime.Register ("build", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance? Build ()
            {
                const string __id = "build.()Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance;";
                // The nonvirtual call goes straight to the builder class's own build method. Since
                // Builder is sealed, there is no managed override to bypass.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Sets the age label style. Each With method follows the same steps: one argument
            /// slot, null sent as a Java null, a nonvirtual call, the returned builder wrapped, and
            /// the argument kept alive until the call ends.
            /// </summary>
            [global::Android.Runtime.Register ("withAgeAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithAgeAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? ageAppearance)
            {
                const string __id = "withAgeAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    // A null style becomes a zero handle, so Java receives null. Whether that
                    // clears the setting or is rejected depends on the Java method.
                    __args [0] = new global::Java.Interop.JniArgumentValue (ageAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) ageAppearance).Handle);
                    // The signature takes a TextAppearance and returns a builder, so the result is
                    // read as an object reference.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    // Chained calls continue on this returned wrapper. The code does not check
                    // whether it is the same Java object as this.
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Keeps the style argument's wrapper alive until Java has finished with its
                    // handle, even if the caller drops it right after the call.
                    global::System.GC.KeepAlive (ageAppearance);
                }
            }

            /// <summary>
            /// Sets the banner style. The Java signature takes a BannerAppearance, so the argument
            /// type differs from the text setters.
            /// </summary>
            [global::Android.Runtime.Register ("withBannerAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithBannerAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance? bannerAppearance)
            {
                const string __id = "withBannerAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (bannerAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) bannerAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (bannerAppearance);
                }
            }

            /// <summary>
            /// Sets the body text style with the same null handling, ownership and keep-alive rules
            /// as the age setter.
            /// </summary>
            [global::Android.Runtime.Register ("withBodyAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithBodyAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? bodyAppearance)
            {
                const string __id = "withBodyAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (bodyAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) bodyAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (bodyAppearance);
                }
            }

            /// <summary>
            /// Sets the call-to-action button style. The parameter is named plainly appearance, and
            /// its ButtonAppearance type must match the Java signature.
            /// </summary>
            [global::Android.Runtime.Register ("withCallToActionAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithCallToActionAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance? appearance)
            {
                const string __id = "withCallToActionAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (appearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) appearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (appearance);
                }
            }

            /// <summary>
            /// Sets the domain text style and returns the builder Java hands back, wrapped for
            /// chaining.
            /// </summary>
            [global::Android.Runtime.Register ("withDomainAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithDomainAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? domainAppearance)
            {
                const string __id = "withDomainAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (domainAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) domainAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (domainAppearance);
                }
            }

            /// <summary>
            /// Sets the favicon style. It shares the ImageAppearance signature shape with the image
            /// setter, and only the Java method name differs.
            /// </summary>
            [global::Android.Runtime.Register ("withFaviconAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithFaviconAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? faviconAppearance)
            {
                const string __id = "withFaviconAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (faviconAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) faviconAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (faviconAppearance);
                }
            }

            /// <summary>
            /// Sets the main image style. The method is resolved by the withImageAppearance id, not
            /// by the favicon one.
            /// </summary>
            [global::Android.Runtime.Register ("withImageAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithImageAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? imageAppearance)
            {
                const string __id = "withImageAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (imageAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) imageAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (imageAppearance);
                }
            }

            /// <summary>
            /// Sets the rating style, the only setter taking a RatingAppearance.
            /// </summary>
            [global::Android.Runtime.Register ("withRatingAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithRatingAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance? ratingAppearance)
            {
                const string __id = "withRatingAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (ratingAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) ratingAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (ratingAppearance);
                }
            }

            /// <summary>
            /// Sets the review count text style. A null argument becomes a Java null, as in the
            /// other setters.
            /// </summary>
            [global::Android.Runtime.Register ("withReviewCountAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithReviewCountAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? reviewCountAppearance)
            {
                const string __id = "withReviewCountAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (reviewCountAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) reviewCountAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (reviewCountAppearance);
                }
            }

            /// <summary>
            /// Sets the sponsored label text style through the same nonvirtual call on the builder
            /// class.
            /// </summary>
            [global::Android.Runtime.Register ("withSponsoredAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithSponsoredAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? sponsoredAppearance)
            {
                const string __id = "withSponsoredAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (sponsoredAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) sponsoredAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (sponsoredAppearance);
                }
            }

            /// <summary>
            /// Sets the title text style. As with every setter, the argument is kept alive in the
            /// finally block until the JNI call returns.
            /// </summary>
            [global::Android.Runtime.Register ("withTitleAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithTitleAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? titleAppearance)
            {
                const string __id = "withTitleAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (titleAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) titleAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (titleAppearance);
                }
            }

            /// <summary>
            /// Sets the warning text style, the last setter. After it, Build turns the collected
            /// styles into a NativeTemplateAppearance.
            /// </summary>
            [global::Android.Runtime.Register ("withWarningAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithWarningAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? warningAppearance)
            {
                const string __id = "withWarningAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (warningAppearance == null ? IntPtr.Zero : ((global::Java.Lang.Object) warningAppearance).Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::System.GC.KeepAlive (warningAppearance);
                }
            }

        }
    }
}
