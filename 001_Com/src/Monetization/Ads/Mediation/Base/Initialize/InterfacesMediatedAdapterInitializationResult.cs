/*
 * Wraps two Java result classes for mediated adapter initialization, nested under a Java-bound
 * marker interface. Failure carries an int error code and a string message; Success exposes only a
 * shared static INSTANCE field. Each class holds a static JniPeerMembers table keyed by its JNI
 * class name, and every property, method and constructor goes through that table with a key made
 * of the Java name plus its signature. Values cross the boundary as JNI handles. Strings become
 * Java strings before a call and are released after it, and returned handles are wrapped back into
 * managed objects or strings, taking over their local reference.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Monetization.Ads.Mediation.Base.Initialize
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/interface[@name='MediatedAdapterInitializationResult']"
	[Register ("com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult", "", "Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResultInvoker")]
	public interface IMediatedAdapterInitializationResult : IJavaObject
	{
		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']"
		[global::Android.Runtime.Register ("com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Failure", DoNotGenerateAcw=true)]
		public sealed class Failure : global::Java.Lang.Object, global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult {
			/// <summary>
			/// Raw JNI class handle for Failure, read from the shared _members table; it is
			/// internal, and `new` hides any class_ref of the base type.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the inherited Java.Lang.Object code this class's own member table, so
			/// inherited lookups resolve against the Failure JNI class instead of a base class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The Java class handle this binding is tied to, taken from the same table as
			/// class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed counterpart of ThresholdClass: the type that was registered with _members,
			/// which is Failure itself.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java object that already exists. Transfer tells the base how to treat the
			/// incoming reference, so the caller must pass the ownership that matches how the
			/// handle was obtained.
			/// </summary>
			internal Failure (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// A static field initializer, so it is set before any member first reads it; the $
			/// marks the Java nested class, and the string must match that class exactly because
			/// every lookup in Failure depends on it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Failure", typeof (global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Failure));

			// Metadata.xml XPath property reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/property[@name='errorCode']"
			public unsafe int ErrorCode {
				[global::Android.Runtime.Register ("getErrorCode", "()I", "")]
				get {
					const string __id = "getErrorCode.()I";
					try {
						var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
						return __rm;
					} finally {
					}
				}
			}

			// Metadata.xml XPath property reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/property[@name='errorMessage']"
			public unsafe string ErrorMessage {
				[global::Android.Runtime.Register ("getErrorMessage", "()Ljava/lang/String;", "")]
				get {
					// Same lookup as ErrorCode, but the signature says the result is a
					// java.lang.String reference.
					const string __id = "getErrorMessage.()Ljava/lang/String;";
					try {
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						// GetString copies the Java string into a .NET string, and
						// TransferLocalRef lets it take over and release the local reference
						// returned by the call.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					} finally {
					}
				}
			}

			// Metadata.xml XPath constructor reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/constructor[@name='MediatedAdapterInitializationResult.Failure' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register (".ctor", "(ILjava/lang/String;)V", "")]
			public unsafe Failure (int errorCode, string errorMessage)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java object is already bound to this peer, so no
				// second Java instance is created.
				if (Handle != IntPtr.Zero)
					return;

				// The message becomes a new Java string local reference; it has to stay valid
				// through both creation calls, so it is deleted only in finally.
				IntPtr native_errorMessage = JNIEnv.NewString (errorMessage);
				try {
					// Slots follow the signature (ILjava/lang/String;)V: slot 0 holds the int code
					// and slot 1 holds the string handle. stackalloc keeps the array on the stack
					// for the whole constructor.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (errorCode);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_errorMessage);
					// GetType() lets the runtime type decide how the Java object is obtained.
					// SetHandle must bind it to this peer before FinishCreateInstance receives the
					// peer and the same arguments.
					var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;)V", this.GetType (), __args);
					// TransferLocalRef hands the fresh local reference over to this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;)V", this, __args);
				} finally {
					// Runs whether or not creation threw, releasing the temporary string reference
					// made above.
					JNIEnv.DeleteLocalRef (native_errorMessage);
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/method[@name='component1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("component1", "()I", "")]
			public unsafe int Component1 ()
			{
				// Calls the Java component1 method non-virtually; it takes no arguments and
				// returns an int.
				const string __id = "component1.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/method[@name='component2' and count(parameter)=0]"
			[global::Android.Runtime.Register ("component2", "()Ljava/lang/String;", "")]
			public unsafe string Component2 ()
			{
				// String-valued counterpart of Component1. The returned Java string is copied, and
				// its local reference is taken over, as in ErrorMessage.
				const string __id = "component2.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Failure']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("copy", "(ILjava/lang/String;)Lcom/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Failure;", "")]
			public unsafe global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Failure Copy (int errorCode, string errorMessage)
			{
				// Passes the given code and a new Java string to the Java copy method of this
				// object, then wraps the Failure it returns.
				IntPtr native_errorMessage = JNIEnv.NewString (errorMessage);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (errorCode);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_errorMessage);
					const string __id = "copy.(ILjava/lang/String;)Lcom/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Failure;";
					// Unlike the constructor, this is an ordinary non-virtual call on the existing
					// object. The key includes the full signature, including the Failure return
					// class.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// Wraps the returned handle as a managed Failure and takes over its local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Failure> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the temporary string after the call returns or throws, as in the
					// constructor.
					JNIEnv.DeleteLocalRef (native_errorMessage);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Success']"
		[global::Android.Runtime.Register ("com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Success", DoNotGenerateAcw=true)]
		public sealed class Success : global::Java.Lang.Object, global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult {
			/// <summary>
			/// Success repeats Failure's plumbing with its own table bound to the Success JNI
			/// class, and it carries no values.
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
			/// Only an internal wrapping constructor exists, so managed code gets a Success through
			/// Instance.
			/// </summary>
			internal Success (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Success", typeof (global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Success));

			// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.initialize']/class[@name='MediatedAdapterInitializationResult.Success']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Success Instance {
				get {
					// Each read fetches the static INSTANCE field from Java, keyed by field name
					// plus type descriptor, and wraps the handle. This property keeps no copy, so
					// every read repeats the JNI call.
					return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult.Success> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Success;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
