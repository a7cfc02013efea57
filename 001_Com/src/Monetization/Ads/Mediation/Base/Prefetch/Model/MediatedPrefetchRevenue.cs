/*
 * Wraps the Java class MediatedPrefetchRevenue, which is built from one double. The double travels
 * by value in both directions. The constructor and Copy put it in a single JNI argument, and Value
 * and Component1 read it with a double-returning call, so no local references need releasing. For
 * example, new MediatedPrefetchRevenue(2.5) passes 2.5 as the only argument under the descriptor
 * "(D)V".
 */
using System;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch.Model
{
	//Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchRevenue']"
	[global::Android.Runtime.Register("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue", DoNotGenerateAcw=true)]
	public sealed class MediatedPrefetchRevenue : global::Java.Lang.Object {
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
		/// ownership of the reference.
		/// </summary>
		internal MediatedPrefetchRevenue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every member finds its Java method here by a "name.descriptor" key such as
		/// "getValue.()D".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue", typeof (MediatedPrefetchRevenue));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchRevenue']/constructor[@name='MediatedPrefetchRevenue' and count(parameter)=1 and parameter[1][@type='double']]"
		[global::Android.Runtime.Register (".ctor", "(D)V", "")]
		public unsafe MediatedPrefetchRevenue (double value) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer is being
			// attached to it, so no new object is made.
			if (Handle != IntPtr.Zero)
				return;

			// No try/finally block is needed here, because a primitive double creates no JNI
			// reference and there is no managed wrapper to keep alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// StartCreateInstance allocates the object, SetHandle binds it, and
			// FinishCreateInstance then runs the Java constructor with the double.
			var __r = _members.InstanceMethods.StartCreateInstance ("(D)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(D)V", this, __args);
		}

		public unsafe double Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchRevenue']/method[@name='getValue' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getValue", "()D", "")]
			get {
				const string __id = "getValue.()D";
				// The double-returning call gives a plain double, so there is no reference to
				// convert or release.
				var __rm = _members.InstanceMethods.InvokeNonvirtualDoubleMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchRevenue']/method[@name='component1' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component1", "()D", "")]
		public unsafe double Component1 ()
		{
			// Calls the Java component1 method, whose descriptor "()D" returns a double read the
			// same way as Value.
			const string __id = "component1.()D";
			var __rm = _members.InstanceMethods.InvokeNonvirtualDoubleMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch.model']/class[@name='MediatedPrefetchRevenue']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='double']]"
		[global::Android.Runtime.Register ("copy", "(D)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;", "")]
		public unsafe global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue? Copy (double value)
		{
			const string __id = "copy.(D)Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchRevenue;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			// Only the returned object needs a reference conversion, and GetObject wraps it and
			// releases that local reference.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchRevenue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
