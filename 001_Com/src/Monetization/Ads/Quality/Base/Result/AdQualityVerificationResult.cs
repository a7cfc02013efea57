/*
 * Binds a Java result type for ad quality verification, with four nested Java classes under a
 * marker interface. NotImplemented and WaitingForVerification are reached only through a static
 * INSTANCE field; NotVerified wraps an optional verification error, and Verified wraps an optional
 * state-flow object. Each class keeps a static JniPeerMembers table for its JNI class name and
 * routes every constructor, getter and method through it with a key made of the name plus the
 * signature. Reference arguments travel as raw handles, with null sent as a zero handle, and each
 * call that passes a managed wrapper keeps that wrapper alive until JNI is done with it.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Monetization.Ads.Quality.Base.Result
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.quality.base.result']/interface[@name='AdQualityVerificationResult']"
	[Register ("com/monetization/ads/quality/base/result/AdQualityVerificationResult", "", "Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResultInvoker")]
	public interface IAdQualityVerificationResult : IJavaObject
	{
		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotImplemented']"
		[global::Android.Runtime.Register ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotImplemented", DoNotGenerateAcw=true)]
		public sealed class NotImplemented : global::Java.Lang.Object, global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult {
			/// <summary>
			/// JNI class handle of NotImplemented, taken from the same member table that
			/// ThresholdClass reads.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives inherited Java.Lang.Object code this class's own table, so its lookups use the
			/// NotImplemented JNI class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type registered with the table. Because the class is sealed, every
			/// instance's runtime type is exactly this type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This is the only constructor, and it is internal, so instances reach callers through
			/// Instance.
			/// </summary>
			internal NotImplemented (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The $ marks the Java nested class. The string must match it exactly, since every
			/// lookup in this class depends on it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotImplemented", typeof (global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotImplemented));

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotImplemented']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotImplemented Instance {
				get {
					// Reads the Java static field on each access, keyed by field name and type
					// descriptor, and wraps the returned handle, taking over its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotImplemented> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$NotImplemented;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotVerified']"
		[global::Android.Runtime.Register ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotVerified", DoNotGenerateAcw=true)]
		public sealed class NotVerified : global::Java.Lang.Object, global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult {
			/// <summary>
			/// NotVerified repeats the same peer plumbing with its own table, bound to the
			/// NotVerified JNI class.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal NotVerified (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Table for the NotVerified JNI class, initialized before any member first reads it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotVerified", typeof (global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotVerified));

			// Metadata.xml XPath property reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotVerified']/property[@name='reason']"
			public unsafe global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError? Reason {
				[global::Android.Runtime.Register ("getReason", "()Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;", "")]
				get {
					// Calls Java getReason non-virtually. The return type is nullable, so callers
					// must handle a missing error.
					const string __id = "getReason.()Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;";
					try {
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						// Wraps the returned error handle and takes over its local reference.
						return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath constructor reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotVerified']/constructor[@name='AdQualityVerificationResult.NotVerified' and count(parameter)=1 and parameter[1][@type='com.monetization.ads.quality.base.model.AdQualityVerificationError']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;)V", "")]
			public unsafe NotVerified (global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError? reason)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java construction when a Java object is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				// No temporary Java string is made here, so finally only has to keep reason
				// reachable.
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// A null reason becomes a zero handle, that is, a Java null; otherwise the
					// cast to Java.Lang.Object exposes the wrapper's handle. Example: new
					// NotVerified(null) sends IntPtr.Zero, and the Java constructor receives null.
					__args [0] = new global::Java.Interop.JniArgumentValue ((reason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reason).Handle);
					// The signature describes one AdQualityVerificationError argument and a void
					// result. It must match a Java constructor, or no constructor is found.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;)V", this.GetType (), __args);
					// Binds the new Java object to this peer before FinishCreateInstance is given
					// the peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;)V", this, __args);
				} finally {
					// __args holds only the raw handle, so without KeepAlive the reason wrapper
					// could be collected, and its handle released, while JNI is still using it.
					GC.KeepAlive (reason);
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotVerified']/method[@name='component1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("component1", "()Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;", "")]
			public unsafe global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError? Component1 ()
			{
				// Calls Java component1 non-virtually; it returns an AdQualityVerificationError
				// reference, or null.
				const string __id = "component1.()Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.NotVerified']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.monetization.ads.quality.base.model.AdQualityVerificationError']]"
			[global::Android.Runtime.Register ("copy", "(Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;)Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$NotVerified;", "")]
			public unsafe global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotVerified Copy (global::Com.Monetization.Ads.Quality.Base.Model.AdQualityVerificationError? reason)
			{
				// Passes a possibly null reason to the Java copy method of this object and wraps
				// the NotVerified it returns.
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// Same null-to-zero-handle rule as the constructor.
					__args [0] = new global::Java.Interop.JniArgumentValue ((reason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reason).Handle);
					const string __id = "copy.(Lcom/monetization/ads/quality/base/model/AdQualityVerificationError;)Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$NotVerified;";
					// The name plus the full signature selects the exact Java method, including
					// the NotVerified return class.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.NotVerified> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps reason reachable until the call has returned or thrown.
					GC.KeepAlive (reason);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.Verified']"
		[global::Android.Runtime.Register ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$Verified", DoNotGenerateAcw=true)]
		public sealed class Verified : global::Java.Lang.Object, global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult {
			/// <summary>
			/// Verified follows the NotVerified pattern, but its single value is an
			/// IAdQualityVerificationStateFlow.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal Verified (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$Verified", typeof (global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.Verified));

			// Metadata.xml XPath property reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.Verified']/property[@name='verifiedAd']"
			public unsafe global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow? VerifiedAd {
				[global::Android.Runtime.Register ("getVerifiedAd", "()Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;", "")]
				get {
					// Non-virtual call to getVerifiedAd. The state-flow result is declared
					// nullable.
					const string __id = "getVerifiedAd.()Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;";
					try {
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						// The interface type argument makes GetObject return the handle as an
						// IAdQualityVerificationStateFlow, taking over the local reference.
						return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath constructor reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.Verified']/constructor[@name='AdQualityVerificationResult.Verified' and count(parameter)=1 and parameter[1][@type='com.monetization.ads.quality.base.AdQualityVerificationStateFlow']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;)V", "")]
			public unsafe Verified (global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow? verifiedAd)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// No new Java object is made when this peer already has one.
				if (Handle != IntPtr.Zero)
					return;

				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// verifiedAd is typed as an interface, so it is cast to Java.Lang.Object to
					// read its handle; a null argument becomes a zero handle.
					__args [0] = new global::Java.Interop.JniArgumentValue ((verifiedAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) verifiedAd).Handle);
					// Same sequence and order as NotVerified: create for the runtime type, bind
					// with SetHandle, then finish with the same one-argument signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;)V", this, __args);
				} finally {
					// Holds verifiedAd alive past the JNI calls, since __args carries only its raw
					// handle.
					GC.KeepAlive (verifiedAd);
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.Verified']/method[@name='component1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("component1", "()Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;", "")]
			public unsafe global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow? Component1 ()
			{
				// Returns the same kind of nullable state-flow reference as VerifiedAd, through
				// Java component1.
				const string __id = "component1.()Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.Verified']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.monetization.ads.quality.base.AdQualityVerificationStateFlow']]"
			[global::Android.Runtime.Register ("copy", "(Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;)Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$Verified;", "")]
			public unsafe global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.Verified Copy (global::Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlow? verifiedAd)
			{
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// Null becomes a zero handle, as in the constructor.
					__args [0] = new global::Java.Interop.JniArgumentValue ((verifiedAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) verifiedAd).Handle);
					const string __id = "copy.(Lcom/monetization/ads/quality/base/AdQualityVerificationStateFlow;)Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$Verified;";
					// Invoked non-virtually on this object; the full signature fixes the Verified
					// return class.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.Verified> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps verifiedAd reachable until the copy call has returned or thrown.
					GC.KeepAlive (verifiedAd);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.WaitingForVerification']"
		[global::Android.Runtime.Register ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$WaitingForVerification", DoNotGenerateAcw=true)]
		public sealed class WaitingForVerification : global::Java.Lang.Object, global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult {
			/// <summary>
			/// WaitingForVerification, like NotImplemented, carries no values and is obtained only
			/// from its static INSTANCE field.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Only an internal wrapping constructor exists, so managed code cannot create a new
			/// Java instance of this class.
			/// </summary>
			internal WaitingForVerification (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/quality/base/result/AdQualityVerificationResult$WaitingForVerification", typeof (global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.WaitingForVerification));

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.quality.base.result']/class[@name='AdQualityVerificationResult.WaitingForVerification']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.WaitingForVerification Instance {
				get {
					// Each read queries Java for INSTANCE again and wraps the returned local
					// reference; this property keeps no copy.
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult.WaitingForVerification> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/monetization/ads/quality/base/result/AdQualityVerificationResult$WaitingForVerification;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
