/*
 * Wraps Java objects that implement two Java annotation interfaces, so managed code can call
 * annotationType, equals, hashCode and toString on them through JNI, and declares a managed
 * attribute that maps to one of them. Each invoker checks an incoming handle against the
 * annotation's Java class and keeps a global reference to the object's runtime class. It looks up
 * each Java method ID on first use. Static Get…Handler methods build JNI-callable delegates once,
 * and their n_ targets take a Java object handle, find its managed peer and forward to the
 * matching interface method. The two invoker classes differ only in the annotation they target.
 */
using System;
using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Zenvalor.Neliveplayer.Annotations
{
    /// <summary>
    /// Register binds this wrapper to the Java annotation type name, and DoNotGenerateAcw = true
    /// keeps a Java callable wrapper from being generated for it. Instances are built only from
    /// handles to existing Java objects.
    /// </summary>
    [Register("com/zenvalor/neliveplayer/annotations/CalledByNative", DoNotGenerateAcw = true)]
    internal class ICalledByNativeInvoker : Java.Lang.Object, ICalledByNative, IAnnotation
    {
        /// <summary>
        /// Resolved once at type initialization and shared by every instance. Validate uses it only
        /// to check that a handle is an instance of the annotation type. Method lookups use
        /// class_ref instead.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass("com/zenvalor/neliveplayer/annotations/CalledByNative");

        /// <summary>
        /// Global reference to the wrapped object's runtime class, which can be an implementing
        /// class rather than the annotation type itself. Method IDs are resolved against it, and
        /// Dispose releases it.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// The cb_ delegate caches are static and shared by all instances. The id_ method-ID fields
        /// are per instance because they are looked up against the instance's class_ref.
        /// </summary>
        static Delegate cb_annotationType;
        IntPtr id_annotationType;
        static Delegate cb_equals_Ljava_lang_Object_;
        IntPtr id_equals_Ljava_lang_Object_;
        static Delegate cb_hashCode;
        IntPtr id_hashCode;
        static Delegate cb_toString;
        IntPtr id_toString;

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(ICalledByNativeInvoker); }
        }

        /// <summary>
        /// Returns the managed peer for the handle, creating one if needed. The transfer argument
        /// says whether the caller's reference is taken over or left with the caller.
        /// </summary>
        public static ICalledByNative GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<ICalledByNative>(handle, transfer);
        }

        /// <summary>
        /// Runs as the argument of the base constructor call, so a handle of the wrong Java type is
        /// rejected with an InvalidCastException before the base class takes it. The message names
        /// both the actual class and the expected one.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "com.zenvalor.neliveplayer.annotations.CalledByNative"));
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference and then zeroes it, so a second Dispose skips the
        /// delete. Only after that does the base class release the object handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public ICalledByNativeInvoker(IntPtr handle, JniHandleOwnership transfer)
            : base(Validate(handle), transfer)
        {
            // GetObjectClass gives a local reference that is valid only in the current native
            // frame. It is promoted to a global reference for the wrapper's lifetime, and the
            // local one is freed at once.
            IntPtr localClass = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(localClass);
            JNIEnv.DeleteLocalRef(localClass);
        }

        /// <summary>
        /// Wraps n_AnnotationType with JNINativeWrapper.CreateDelegate on the first request and
        /// returns the same delegate afterward. The static field keeps that delegate reachable.
        /// </summary>
        static Delegate GetAnnotationTypeHandler()
        {
            if (cb_annotationType == null)
                cb_annotationType = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_AnnotationType));
            return cb_annotationType;
        }

        /// <summary>
        /// Entry point for calls from Java. It finds the managed peer for native__this without
        /// taking ownership of that reference, calls AnnotationType through IAnnotation, and
        /// returns the result to the caller as a new local reference.
        /// </summary>
        static IntPtr n_AnnotationType(IntPtr jnienv, IntPtr native__this)
        {
            ICalledByNative instance = Java.Lang.Object.GetObject<ICalledByNative>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(((IAnnotation)instance).AnnotationType());
        }

        public Java.Lang.Class AnnotationType()
        {
            // The method ID is looked up on the first call and reused afterward. Because it is
            // resolved against class_ref, it depends on the constructor having set that field.
            if (id_annotationType == IntPtr.Zero)
                id_annotationType = JNIEnv.GetMethodID(class_ref, "annotationType", "()Ljava/lang/Class;");
            // CallObjectMethod returns a local reference, and TransferLocalRef hands it to the
            // returned Class wrapper, which then owns it.
            return Java.Lang.Object.GetObject<Java.Lang.Class>(JNIEnv.CallObjectMethod(Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetEquals_Ljava_lang_Object_Handler()
        {
            if (cb_equals_Ljava_lang_Object_ == null)
                cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_Equals_Ljava_lang_Object_));
            return cb_equals_Ljava_lang_Object_;
        }

        static bool n_Equals_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
        {
            ICalledByNative instance = Java.Lang.Object.GetObject<ICalledByNative>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument is also wrapped with DoNotTransfer, because that reference belongs to
            // the Java caller.
            Java.Lang.Object other = Java.Lang.Object.GetObject<Java.Lang.Object>(native_obj, JniHandleOwnership.DoNotTransfer);
            return ((IAnnotation)instance).Equals(other);
        }

        public unsafe bool Equals(Java.Lang.Object obj)
        {
            if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
                id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "equals", "(Ljava/lang/Object;)Z");
            // One JNI argument slot on the stack carries obj's handle into equals(Object). The
            // slot lives until this method returns, which covers the synchronous call.
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(obj);
            return JNIEnv.CallBooleanMethod(Handle, id_equals_Ljava_lang_Object_, args);
        }

        static Delegate GetGetHashCodeHandler()
        {
            if (cb_hashCode == null)
                cb_hashCode = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetHashCode));
            return cb_hashCode;
        }

        static int n_GetHashCode(IntPtr jnienv, IntPtr native__this)
        {
            ICalledByNative instance = Java.Lang.Object.GetObject<ICalledByNative>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return ((IAnnotation)instance).GetHashCode();
        }

        /// <summary>
        /// Declared with new, so it hides the inherited GetHashCode rather than overriding it. A
        /// call through a variable of a base type such as object binds to the inherited method and
        /// does not reach this Java hashCode call.
        /// </summary>
        public new int GetHashCode()
        {
            if (id_hashCode == IntPtr.Zero)
                id_hashCode = JNIEnv.GetMethodID(class_ref, "hashCode", "()I");
            return JNIEnv.CallIntMethod(Handle, id_hashCode);
        }

        static Delegate GetToStringHandler()
        {
            if (cb_toString == null)
                cb_toString = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_ToString));
            return cb_toString;
        }

        static IntPtr n_ToString(IntPtr jnienv, IntPtr native__this)
        {
            ICalledByNative instance = Java.Lang.Object.GetObject<ICalledByNative>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewString creates a Java string from the managed result and hands it back to the
            // Java caller as a local reference.
            return JNIEnv.NewString(((IAnnotation)instance).ToString());
        }

        /// <summary>
        /// Also declared with new, so a call to ToString through a base-typed variable does not
        /// reach Java's toString.
        /// </summary>
        public new string ToString()
        {
            if (id_toString == IntPtr.Zero)
                id_toString = JNIEnv.GetMethodID(class_ref, "toString", "()Ljava/lang/String;");
            // GetString converts the returned Java string into a managed string. With
            // TransferLocalRef it also frees the local reference.
            return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_toString), JniHandleOwnership.TransferLocalRef);
        }
    }

    /// <summary>
    /// Same wrapper pattern as ICalledByNativeInvoker, bound to the Keep annotation. Every member
    /// follows the same reference and caching rules, with IKeep in place of ICalledByNative.
    /// </summary>
    [Register("com/zenvalor/neliveplayer/annotations/Keep", DoNotGenerateAcw = true)]
    internal class IKeepInvoker : Java.Lang.Object, IKeep, IAnnotation
    {
        static IntPtr java_class_ref = JNIEnv.FindClass("com/zenvalor/neliveplayer/annotations/Keep");

        IntPtr class_ref;

        static Delegate cb_annotationType;
        IntPtr id_annotationType;
        static Delegate cb_equals_Ljava_lang_Object_;
        IntPtr id_equals_Ljava_lang_Object_;
        static Delegate cb_hashCode;
        IntPtr id_hashCode;
        static Delegate cb_toString;
        IntPtr id_toString;

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(IKeepInvoker); }
        }

        public static IKeep GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IKeep>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // The message names the Keep annotation class, which tells a failed conversion here
            // apart from one in the other invoker.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "com.zenvalor.neliveplayer.annotations.Keep"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IKeepInvoker(IntPtr handle, JniHandleOwnership transfer)
            : base(Validate(handle), transfer)
        {
            IntPtr localClass = JNIEnv.GetObjectClass(Handle);
            // Same promotion as in the other invoker: the class reference becomes global for the
            // wrapper's lifetime, and the local one is deleted right away.
            class_ref = JNIEnv.NewGlobalRef(localClass);
            JNIEnv.DeleteLocalRef(localClass);
        }

        static Delegate GetAnnotationTypeHandler()
        {
            if (cb_annotationType == null)
                cb_annotationType = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_AnnotationType));
            return cb_annotationType;
        }

        static IntPtr n_AnnotationType(IntPtr jnienv, IntPtr native__this)
        {
            IKeep instance = Java.Lang.Object.GetObject<IKeep>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(((IAnnotation)instance).AnnotationType());
        }

        public Java.Lang.Class AnnotationType()
        {
            if (id_annotationType == IntPtr.Zero)
                id_annotationType = JNIEnv.GetMethodID(class_ref, "annotationType", "()Ljava/lang/Class;");
            return Java.Lang.Object.GetObject<Java.Lang.Class>(JNIEnv.CallObjectMethod(Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetEquals_Ljava_lang_Object_Handler()
        {
            if (cb_equals_Ljava_lang_Object_ == null)
                cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_Equals_Ljava_lang_Object_));
            return cb_equals_Ljava_lang_Object_;
        }

        static bool n_Equals_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
        {
            IKeep instance = Java.Lang.Object.GetObject<IKeep>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Java.Lang.Object other = Java.Lang.Object.GetObject<Java.Lang.Object>(native_obj, JniHandleOwnership.DoNotTransfer);
            return ((IAnnotation)instance).Equals(other);
        }

        public unsafe bool Equals(Java.Lang.Object obj)
        {
            if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
                id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "equals", "(Ljava/lang/Object;)Z");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(obj);
            return JNIEnv.CallBooleanMethod(Handle, id_equals_Ljava_lang_Object_, args);
        }

        static Delegate GetGetHashCodeHandler()
        {
            if (cb_hashCode == null)
                cb_hashCode = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetHashCode));
            return cb_hashCode;
        }

        static int n_GetHashCode(IntPtr jnienv, IntPtr native__this)
        {
            IKeep instance = Java.Lang.Object.GetObject<IKeep>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return ((IAnnotation)instance).GetHashCode();
        }

        /// <summary>
        /// Hides the inherited method with new, as in the other invoker.
        /// </summary>
        public new int GetHashCode()
        {
            if (id_hashCode == IntPtr.Zero)
                id_hashCode = JNIEnv.GetMethodID(class_ref, "hashCode", "()I");
            return JNIEnv.CallIntMethod(Handle, id_hashCode);
        }

        static Delegate GetToStringHandler()
        {
            if (cb_toString == null)
                cb_toString = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_ToString));
            return cb_toString;
        }

        static IntPtr n_ToString(IntPtr jnienv, IntPtr native__this)
        {
            IKeep instance = Java.Lang.Object.GetObject<IKeep>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(((IAnnotation)instance).ToString());
        }

        public new string ToString()
        {
            if (id_toString == IntPtr.Zero)
                id_toString = JNIEnv.GetMethodID(class_ref, "toString", "()Ljava/lang/String;");
            return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_toString), JniHandleOwnership.TransferLocalRef);
        }
    }

    /// <summary>
    /// Has no members. AnnotationAttribute links it to the Java annotation name, so managed code
    /// can mark members with that Java annotation.
    /// </summary>
    [AnnotationAttribute("com.zenvalor.neliveplayer.annotations.Keep")]
    public class KeepAttribute : Attribute
    {
    }
}
