/*
 * Wraps the Java class MediatedPrefetchNetworkWinner, which is built from two strings, a network
 * name and a network ad unit. It reads them back through NetworkName, NetworkAdUnit and two
 * componentN methods. The constructor and Copy each turn both managed strings into Java strings,
 * pass them as JNI arguments in the order name then ad unit, and delete both local references in
 * finally. Each reader makes one nonvirtual JNI call and copies the returned Java string into a
 * managed one.
 */
using System;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch.Model
{
	//Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']"
	[global::Android.Runtime.Register("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner", DoNotGenerateAcw=true)]
	public sealed class MediatedPrefetchNetworkWinner : global::Java.Lang.Object {
		/// <summary>
		/// Gives the raw JNI class handle held in _members.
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
		/// With ThresholdType, this tells the Java.Lang.Object base which Java class and managed
		/// type this wrapper binds.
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
		/// The runtime uses this to wrap an existing Java object, with transfer controlling
		/// ownership of the reference passed in.
		/// </summary>
		internal MediatedPrefetchNetworkWinner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every member resolves its Java method through this table by a "name.descriptor" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner", typeof (MediatedPrefetchNetworkWinner));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/constructor[@name='MediatedPrefetchNetworkWinner' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe MediatedPrefetchNetworkWinner (string? networkName, string? networkAdUnit) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer is being
			// attached to it, so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			// Both Java strings are created before the try block so the finally block can delete
			// both local references, whether or not construction throws.
			IntPtr native_networkName = JNIEnv.NewString (networkName);
			IntPtr native_networkAdUnit = JNIEnv.NewString (networkAdUnit);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The argument order must match the descriptor
				// "(Ljava/lang/String;Ljava/lang/String;)V": networkName first, then
				// networkAdUnit. Swapping them would silently swap the two fields on the Java
				// side.
				__args [0] = new JniArgumentValue (native_networkName);
				__args [1] = new JniArgumentValue (native_networkAdUnit);
				// StartCreateInstance allocates the object, SetHandle binds it and takes over the
				// local reference, and FinishCreateInstance then runs the Java constructor with
				// both strings.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Both local references are created by this method, so it deletes both here.
				JNIEnv.DeleteLocalRef (native_networkName);
				JNIEnv.DeleteLocalRef (native_networkAdUnit);
			}
		}

		public unsafe string? NetworkAdUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/method[@name='getNetworkAdUnit' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNetworkAdUnit", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNetworkAdUnit.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString copies the Java string and releases the returned local reference, and
				// a null Java result gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		public unsafe string? NetworkName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/method[@name='getNetworkName' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNetworkName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNetworkName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/method[@name='component1' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component1", "()Ljava/lang/String;", "")]
		public unsafe string? Component1 ()
		{
			// Calls the Java component1 method, which by its descriptor returns a String, and
			// converts it like the getters do.
			const string __id = "component1.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/method[@name='component2' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component2", "()Ljava/lang/String;", "")]
		public unsafe string? Component2 ()
		{
			// Calls the Java component2 method, which returns a String, and converts it in the
			// same way.
			const string __id = "component2.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchNetworkWinner']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("copy", "(Ljava/lang/String;Ljava/lang/String;)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;", "")]
		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner? Copy (string? networkName, string? networkAdUnit)
		{
			// The key is the method name plus the descriptor: two String arguments and a
			// MediatedPrefetchNetworkWinner result.
			const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;";

			IntPtr native_networkName = JNIEnv.NewString (networkName);
			IntPtr native_networkAdUnit = JNIEnv.NewString (networkAdUnit);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_networkName);
				__args [1] = new JniArgumentValue (native_networkAdUnit);
				// Passes __args, so networkName must stay in slot 0 and networkAdUnit in slot 1,
				// as in the constructor.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs after the return value has been wrapped, and frees both string references
				// on every path.
				JNIEnv.DeleteLocalRef (native_networkName);
				JNIEnv.DeleteLocalRef (native_networkAdUnit);
			}
		}

	}
}
