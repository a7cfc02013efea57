/*
 * Wraps the Java class com/monetization/ads/mediation/base/model/MediatedAdObject so managed code
 * can build one from an ad object and an info object and read both back. Every member goes through
 * the static _members table, which binds this managed type to that Java class. The public
 * constructor creates a new Java instance over JNI, while the internal one wraps a Java reference
 * that already exists. Ad and Info each call a Java getter and turn the returned local reference
 * into a managed peer.
 */
using System;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base.Model;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base.Model
{
	//Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base.model']/class[@name='MediatedAdObject']"
	[global::Android.Runtime.Register("com/monetization/ads/mediation/base/model/MediatedAdObject", DoNotGenerateAcw=true)]
	public sealed class MediatedAdObject : global::Java.Lang.Object {
		/// <summary>
		/// Gives the raw JNI handle of the Java class, taken from _members, for code in this
		/// assembly that needs the class itself rather than an instance.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds, so it can tell calls on this exact type apart from
		/// calls on a subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java object that already exists, and transfer says what
		/// happens to ownership of the given reference.
		/// </summary>
		internal MediatedAdObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the JNI class name and managed type that the constructors, getters and class_ref
		/// resolve their Java methods against.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/model/MediatedAdObject", typeof (MediatedAdObject));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.monetization.ads.mediation.base.model']/class[@name='MediatedAdObject']/constructor[@name='MediatedAdObject' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='com.monetization.ads.mediation.base.model.MediatedAdObjectInfo']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Object;Lcom/monetization/ads/mediation/base/model/MediatedAdObjectInfo;)V", "")]
		public unsafe MediatedAdObject (global::Java.Lang.Object? ad, global::Com.Monetization.Ads.Mediation.Base.Model.MediatedAdObjectInfo? info) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer is being
			// attached to it, so the constructor returns before creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument is passed as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				__args [1] = new JniArgumentValue ((info == null) ? IntPtr.Zero : ((global::Java.Lang.Object) info).Handle);
				// StartCreateInstance allocates the Java object, SetHandle binds it to this
				// wrapper and takes over the local reference, and only then does
				// FinishCreateInstance run the Java constructor with both arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Object;Lcom/monetization/ads/mediation/base/model/MediatedAdObjectInfo;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Object;Lcom/monetization/ads/mediation/base/model/MediatedAdObjectInfo;)V", this, __args);
			} finally {
				// Keeps both wrappers reachable until the JNI calls return, so their handles stay
				// valid while Java reads them.
				GC.KeepAlive (ad);
				GC.KeepAlive (info);
			}
		}

		public unsafe global::Java.Lang.Object? Ad {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.model']/class[@name='MediatedAdObject']/method[@name='getAd' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getAd", "()Ljava/lang/Object;", "")]
			get {
				const string __id = "getAd.()Ljava/lang/Object;";
				// The nonvirtual call invokes getAd as declared on this class and passes no
				// arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetObject wraps the returned local reference in a managed object and releases
				// that reference, and a null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Com.Monetization.Ads.Mediation.Base.Model.MediatedAdObjectInfo? Info {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.model']/class[@name='MediatedAdObject']/method[@name='getInfo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInfo", "()Lcom/monetization/ads/mediation/base/model/MediatedAdObjectInfo;", "")]
			get {
				const string __id = "getInfo.()Lcom/monetization/ads/mediation/base/model/MediatedAdObjectInfo;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Model.MediatedAdObjectInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
