/*
 * Wraps the Java class MediatedPrefetchAdapterData, which groups a network winner, a revenue and a
 * string of network ad info. The public constructor and Copy marshal the three values the same
 * way. The two object arguments pass the handles their wrappers already hold, while the string
 * becomes a new Java string whose local reference is deleted in a finally block. NetworkWinner,
 * Revenue, NetworkAdInfo and the three componentN methods each make one nonvirtual JNI call with
 * no arguments and convert the returned local reference into a managed string or peer. Every
 * member finds its Java method through the shared static _members table.
 */
using System;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch.Model
{
	//Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']"
	[global::Android.Runtime.Register("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData", DoNotGenerateAcw=true)]
	public sealed class MediatedPrefetchAdapterData : global::Java.Lang.Object {
		/// <summary>
		/// Gives the raw JNI class handle from _members, for code that needs the Java class rather
		/// than an instance.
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
		/// Together with ThresholdType, this tells the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds, so calls on this exact type can be told apart from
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
		/// The runtime uses this to wrap a Java object that already exists, and transfer decides
		/// what happens to ownership of the reference passed in.
		/// </summary>
		internal MediatedPrefetchAdapterData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every method here looks up its Java method id through this table by a "name.descriptor"
		/// key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData", typeof (MediatedPrefetchAdapterData));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/constructor[@name='MediatedPrefetchAdapterData' and count(parameter)=3 and parameter[1][@type='com.monetization.ads.mediation.base.prefetch.model.MediatedPrefetchNetworkWinner'] and parameter[2][@type='com.monetization.ads.mediation.base.prefetch.model.MediatedPrefetchRevenue'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;Ljava/lang/String;)V", "")]
		public unsafe MediatedPrefetchAdapterData (global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner? networkWinner, global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue? revenue, string? networkAdInfo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer is being
			// attached to it, so no new Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java string is created before the try block so that the finally block can always
			// delete its local reference, even when object creation or the Java constructor
			// throws.
			IntPtr native_networkAdInfo = JNIEnv.NewString (networkAdInfo);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Null wrappers are passed as zero handles, which Java receives as null. The
				// handles stay owned by their wrappers, which is why only GC.KeepAlive is applied
				// to them below.
				__args [0] = new JniArgumentValue ((networkWinner == null) ? IntPtr.Zero : ((global::Java.Lang.Object) networkWinner).Handle);
				__args [1] = new JniArgumentValue ((revenue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) revenue).Handle);
				__args [2] = new JniArgumentValue (native_networkAdInfo);
				// The three descriptor argument types must match the order of __args: winner,
				// revenue, then string. StartCreateInstance allocates the object, SetHandle binds
				// it and takes over the local reference, and FinishCreateInstance then runs the
				// Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases the string's local reference, which this method created. The two object
				// arguments are only kept alive until the JNI calls return, because their
				// references belong to their wrappers.
				JNIEnv.DeleteLocalRef (native_networkAdInfo);
				GC.KeepAlive (networkWinner);
				GC.KeepAlive (revenue);
			}
		}

		public unsafe string? NetworkAdInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='getNetworkAdInfo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNetworkAdInfo", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNetworkAdInfo.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and releases the returned
				// local reference, and a null Java result gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner? NetworkWinner {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='getNetworkWinner' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNetworkWinner", "()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;", "")]
			get {
				const string __id = "getNetworkWinner.()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetObject wraps the returned local reference as a MediatedPrefetchNetworkWinner,
				// releases that reference, and gives null for a null result.
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue? Revenue {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='getRevenue' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getRevenue", "()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;", "")]
			get {
				const string __id = "getRevenue.()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Same conversion as NetworkWinner, with MediatedPrefetchRevenue as the target
				// type.
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='component1' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component1", "()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;", "")]
		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner? Component1 ()
		{
			// Calls the Java component1 method, whose descriptor returns the same type as
			// NetworkWinner. The value passes through the same GetObject conversion.
			const string __id = "component1.()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='component2' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component2", "()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;", "")]
		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue? Component2 ()
		{
			// Calls the Java component2 method, whose descriptor returns MediatedPrefetchRevenue,
			// the type of the constructor's second argument.
			const string __id = "component2.()Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='component3' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component3", "()Ljava/lang/String;", "")]
		public unsafe string? Component3 ()
		{
			// Calls the Java component3 method, whose descriptor returns a String, the type of the
			// constructor's third argument. The string is converted and its local reference
			// released as in NetworkAdInfo.
			const string __id = "component3.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchAdapterData']/method[@name='copy' and count(parameter)=3 and parameter[1][@type='com.monetization.ads.mediation.base.prefetch.model.MediatedPrefetchNetworkWinner'] and parameter[2][@type='com.monetization.ads.mediation.base.prefetch.model.MediatedPrefetchRevenue'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("copy", "(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;Ljava/lang/String;)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData;", "")]
		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData? Copy (global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchNetworkWinner? networkWinner, global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue? revenue, string? networkAdInfo)
		{
			// The key joins the method name and the full JNI descriptor: three argument types,
			// then the MediatedPrefetchAdapterData return type after the closing parenthesis.
			const string __id = "copy.(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchNetworkWinner;Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;Ljava/lang/String;)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData;";

			// Created before the try block so the finally block can delete it on every path,
			// including when the Java copy throws.
			IntPtr native_networkAdInfo = JNIEnv.NewString (networkAdInfo);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((networkWinner == null) ? IntPtr.Zero : ((global::Java.Lang.Object) networkWinner).Handle);
				__args [1] = new JniArgumentValue ((revenue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) revenue).Handle);
				__args [2] = new JniArgumentValue (native_networkAdInfo);
				// Unlike the getters, this call passes __args, so the argument order must match
				// the descriptor in __id.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The Java result is wrapped as a MediatedPrefetchAdapterData through GetObject,
				// which releases the local reference. The cleanup in finally still runs after this
				// return.
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_networkAdInfo);
				GC.KeepAlive (networkWinner);
				GC.KeepAlive (revenue);
			}
		}

	}
}
