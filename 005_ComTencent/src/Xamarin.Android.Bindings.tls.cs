/*
 * Declares internal delegate types whose signatures match native callbacks reached through JNI.
 * Each delegate takes the JNI environment pointer and a class or object handle, then typed
 * arguments, and its name spells out that signature. No behaviour lives here, only the shapes that
 * marshalled calls must match.
 */
using System;

internal delegate void _JniMarshal_PPFFFF_V(IntPtr jnienv, IntPtr klass, float p0, float p1, float p2, float p3);
internal delegate int _JniMarshal_PPF_I(IntPtr jnienv, IntPtr klass, float p0);
internal delegate IntPtr _JniMarshal_PPF_L(IntPtr jnienv, IntPtr klass, float p0);
internal delegate void _JniMarshal_PPF_V(IntPtr jnienv, IntPtr klass, float p0);
internal delegate bool _JniMarshal_PPF_Z(IntPtr jnienv, IntPtr klass, float p0);
internal delegate void _JniMarshal_PPIF_V(IntPtr jnienv, IntPtr klass, int p0, float p1);
internal delegate void _JniMarshal_PPIIIIIII_V(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2, int p3, int p4, int p5, int p6);
internal delegate void _JniMarshal_PPIIIIII_V(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2, int p3, int p4, int p5);
internal delegate int _JniMarshal_PPIIII_I(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2, int p3);
internal delegate void _JniMarshal_PPIIII_V(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2, int p3);
internal delegate int _JniMarshal_PPIII_I(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2);
internal delegate long _JniMarshal_PPIII_J(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2);
internal delegate void _JniMarshal_PPIII_V(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2);
internal delegate bool _JniMarshal_PPIII_Z(IntPtr jnienv, IntPtr klass, int p0, int p1, int p2);
/// <summary>
/// PPIILLZILZ_I traces as int, int, IntPtr, IntPtr, bool, int, IntPtr, bool and returns int, giving
/// p0 through p7.
/// </summary>
internal delegate int _JniMarshal_PPIILLZILZ_I(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2, IntPtr p3, bool p4, int p5, IntPtr p6, bool p7);
internal delegate int _JniMarshal_PPIILLZIL_I(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2, IntPtr p3, bool p4, int p5, IntPtr p6);
internal delegate bool _JniMarshal_PPIILLZIZZI_Z(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2, IntPtr p3, bool p4, int p5, bool p6, bool p7, int p8);
internal delegate int _JniMarshal_PPIILLZ_I(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2, IntPtr p3, bool p4);
internal delegate int _JniMarshal_PPIIL_I(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2);
internal delegate void _JniMarshal_PPIIL_V(IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2);
internal delegate int _JniMarshal_PPII_I(IntPtr jnienv, IntPtr klass, int p0, int p1);
internal delegate void _JniMarshal_PPII_V(IntPtr jnienv, IntPtr klass, int p0, int p1);
internal delegate bool _JniMarshal_PPII_Z(IntPtr jnienv, IntPtr klass, int p0, int p1);
/// <summary>
/// J maps to long, so PPIJJ_V takes one int then two longs.
/// </summary>
internal delegate void _JniMarshal_PPIJJ_V(IntPtr jnienv, IntPtr klass, int p0, long p1, long p2);
internal delegate void _JniMarshal_PPIJ_V(IntPtr jnienv, IntPtr klass, int p0, long p1);
