/*
 * Declares concrete, serializable subclasses of UnityEngine.Events.UnityEvent, each fixing one
 * exact list of parameter types drawn from int, float, string, bool and object, with one, three or
 * four parameters. No class adds fields or methods, so all behaviour (AddListener, RemoveListener,
 * Invoke and the persistent listeners stored with a scene or asset) comes from the UnityEvent
 * base. A field typed as one of these closed, non-generic subclasses and marked [Serializable] is
 * the form Unity's serializer and Inspector handle for event fields. Callers raise an event by
 * passing arguments to Invoke in exactly the order of the type arguments, and each listener must
 * take the same types in the same order. The classes share no state, and each event instance keeps
 * its own listener list.
 */
using System;
using UnityEngine;
using UnityEngine.Events;



namespace UnityEvents
{
    /// <summary>
    /// Single-parameter event: Invoke(int) hands the value to every listener registered as
    /// UnityAction&lt;int&gt;. The empty public constructor does nothing beyond the
    /// compiler-supplied default, leaving all listener set-up to the UnityEvent base constructor.
    /// </summary>
    [Serializable] public class I : UnityEvent<int> { public I() { } }
    /// <summary>
    /// Start of the three-parameter events, which use UnityEvent&lt;T0, T1, T2&gt;. Invoke(a, b, c)
    /// passes a, b and c positionally, so a listener for this class must be a UnityAction&lt;int,
    /// int, bool&gt;; a method taking (int, bool, int) cannot be added even though it uses the same
    /// types.
    /// </summary>
    [Serializable] public class IIB : UnityEvent<int, int, bool> { public IIB() { } }
    /// <summary>
    /// The third parameter is the C# keyword object, meaning System.Object and not
    /// UnityEngine.Object despite the UnityEngine using. Any value fits, value types are boxed on
    /// the way in (passing 5 stores a boxed int), null is accepted, and listeners must cast or
    /// type-test it themselves.
    /// </summary>
    [Serializable] public class IIO : UnityEvent<int, int, object> { public IIO() { } }
    /// <summary>
    /// string parameters accept null as well as the empty string, so listeners that read the second
    /// argument need to handle both; the int and float arguments can never be null and default to 0
    /// when left unset by the caller.
    /// </summary>
    [Serializable] public class ISF : UnityEvent<int, string, float> { public ISF() { } }
    [Serializable] public class ISI : UnityEvent<int, string, int> { public ISI() { } }
    [Serializable] public class ISS : UnityEvent<int, string, string> { public ISS() { } }
    [Serializable] public class ISB : UnityEvent<int, string, bool> { public ISB() { } }
    /// <summary>
    /// Mixes a fixed int and string with an untyped third argument; a caller can pass any payload
    /// in the last slot, so the compiler no longer checks that sender and listener agree on what
    /// that payload holds.
    /// </summary>
    [Serializable] public class ISO : UnityEvent<int, string, object> { public ISO() { } }
    [Serializable] public class IBF : UnityEvent<int, bool, float> { public IBF() { } }
    [Serializable] public class IBI : UnityEvent<int, bool, int> { public IBI() { } }
    [Serializable] public class IBS : UnityEvent<int, bool, string> { public IBS() { } }
    [Serializable] public class IBB : UnityEvent<int, bool, bool> { public IBB() { } }
    [Serializable] public class IBO : UnityEvent<int, bool, object> { public IBO() { } }
    /// <summary>
    /// Putting object in the middle position does not change how arguments flow: Invoke(1, x, 2.5f)
    /// passes 1, x and 2.5f in that order, boxing x only if it is a value type.
    /// </summary>
    [Serializable] public class IOF : UnityEvent<int, object, float> { public IOF() { } }
    [Serializable] public class IOI : UnityEvent<int, object, int> { public IOI() { } }
    [Serializable] public class IOS : UnityEvent<int, object, string> { public IOS() { } }
    [Serializable] public class IOB : UnityEvent<int, object, bool> { public IOB() { } }
    [Serializable] public class IOO : UnityEvent<int, object, object> { public IOO() { } }
    /// <summary>
    /// Start of the events whose first parameter is a string. Their listener type is
    /// UnityAction&lt;string, ...&gt; in the same order, so a handler written for the int-first
    /// classes above cannot be reused here.
    /// </summary>
    [Serializable] public class SFF : UnityEvent<string, float, float> { public SFF() { } }
    [Serializable] public class SFI : UnityEvent<string, float, int> { public SFI() { } }
    [Serializable] public class SFS : UnityEvent<string, float, string> { public SFS() { } }
    [Serializable] public class SFB : UnityEvent<string, float, bool> { public SFB() { } }
    [Serializable] public class SFO : UnityEvent<string, float, object> { public SFO() { } }
    /// <summary>
    /// Uses the same three types as ISF in a different order. The two are unrelated classes,
    /// neither converts to the other, and a listener written for one does not compile against the
    /// other.
    /// </summary>
    [Serializable] public class SIF : UnityEvent<string, int, float> { public SIF() { } }
    [Serializable] public class SII : UnityEvent<string, int, int> { public SII() { } }
    [Serializable] public class SIS : UnityEvent<string, int, string> { public SIS() { } }
    [Serializable] public class SIB : UnityEvent<string, int, bool> { public SIB() { } }
    [Serializable] public class SIO : UnityEvent<string, int, object> { public SIO() { } }
    [Serializable] public class SSF : UnityEvent<string, string, float> { public SSF() { } }
    [Serializable] public class SSI : UnityEvent<string, string, int> { public SSI() { } }
    /// <summary>
    /// Three string parameters; each may independently be null or empty, and the order is the only
    /// thing telling a listener which string is which.
    /// </summary>
    [Serializable] public class SSS : UnityEvent<string, string, string> { public SSS() { } }
    [Serializable] public class SSB : UnityEvent<string, string, bool> { public SSB() { } }
    [Serializable] public class SSO : UnityEvent<string, string, object> { public SSO() { } }
    [Serializable] public class SBF : UnityEvent<string, bool, float> { public SBF() { } }
    [Serializable] public class SBI : UnityEvent<string, bool, int> { public SBI() { } }
    [Serializable] public class SBS : UnityEvent<string, bool, string> { public SBS() { } }
    [Serializable] public class SBB : UnityEvent<string, bool, bool> { public SBB() { } }
    [Serializable] public class SBO : UnityEvent<string, bool, object> { public SBO() { } }
    /// <summary>
    /// A string followed by an untyped object and a float; the object argument may be null while
    /// the float always carries a value.
    /// </summary>
    [Serializable] public class SOF : UnityEvent<string, object, float> { public SOF() { } }
    [Serializable] public class SOI : UnityEvent<string, object, int> { public SOI() { } }
    [Serializable] public class SOS : UnityEvent<string, object, string> { public SOS() { } }
    [Serializable] public class SOB : UnityEvent<string, object, bool> { public SOB() { } }
    [Serializable] public class SOO : UnityEvent<string, object, object> { public SOO() { } }
    /// <summary>
    /// Start of the bool-first events. A bool argument has only two states and defaults to false,
    /// so a listener cannot tell an explicit false from an unset value.
    /// </summary>
    [Serializable] public class BFF : UnityEvent<bool, float, float> { public BFF() { } }
    [Serializable] public class BFI : UnityEvent<bool, float, int> { public BFI() { } }
    [Serializable] public class BFS : UnityEvent<bool, float, string> { public BFS() { } }
    [Serializable] public class BFB : UnityEvent<bool, float, bool> { public BFB() { } }
    [Serializable] public class BFO : UnityEvent<bool, float, object> { public BFO() { } }
    [Serializable] public class BIF : UnityEvent<bool, int, float> { public BIF() { } }
    [Serializable] public class BII : UnityEvent<bool, int, int> { public BII() { } }
    [Serializable] public class BIS : UnityEvent<bool, int, string> { public BIS() { } }
    [Serializable] public class BIB : UnityEvent<bool, int, bool> { public BIB() { } }
    [Serializable] public class BIO : UnityEvent<bool, int, object> { public BIO() { } }
    /// <summary>
    /// In the Inspector, a persistent listener bound dynamically receives all three event
    /// arguments, while a listener given a fixed value there can take at most one argument of a
    /// supported type and ignores the values passed to Invoke.
    /// </summary>
    [Serializable] public class BSF : UnityEvent<bool, string, float> { public BSF() { } }
    [Serializable] public class BSI : UnityEvent<bool, string, int> { public BSI() { } }
    [Serializable] public class BSS : UnityEvent<bool, string, string> { public BSS() { } }
    [Serializable] public class BSB : UnityEvent<bool, string, bool> { public BSB() { } }
    [Serializable] public class BSO : UnityEvent<bool, string, object> { public BSO() { } }
    [Serializable] public class BBF : UnityEvent<bool, bool, float> { public BBF() { } }
    [Serializable] public class BBI : UnityEvent<bool, bool, int> { public BBI() { } }
    [Serializable] public class BBS : UnityEvent<bool, bool, string> { public BBS() { } }
    /// <summary>
    /// Three bool parameters; callers must keep their order, as swapping two arguments still
    /// compiles and silently changes which flag each listener sees.
    /// </summary>
    [Serializable] public class BBB : UnityEvent<bool, bool, bool> { public BBB() { } }
    [Serializable] public class BBO : UnityEvent<bool, bool, object> { public BBO() { } }
    [Serializable] public class BOF : UnityEvent<bool, object, float> { public BOF() { } }
    [Serializable] public class BOI : UnityEvent<bool, object, int> { public BOI() { } }
    [Serializable] public class BOS : UnityEvent<bool, object, string> { public BOS() { } }
    [Serializable] public class BOB : UnityEvent<bool, object, bool> { public BOB() { } }
    [Serializable] public class BOO : UnityEvent<bool, object, object> { public BOO() { } }
    /// <summary>
    /// Start of the object-first events. The first argument is untyped, so listeners usually need a
    /// type test on it before they can use the float arguments that follow.
    /// </summary>
    [Serializable] public class OFF : UnityEvent<object, float, float> { public OFF() { } }
    [Serializable] public class OFI : UnityEvent<object, float, int> { public OFI() { } }
    [Serializable] public class OFS : UnityEvent<object, float, string> { public OFS() { } }
    [Serializable] public class OFB : UnityEvent<object, float, bool> { public OFB() { } }
    [Serializable] public class OFO : UnityEvent<object, float, object> { public OFO() { } }
    [Serializable] public class OIF : UnityEvent<object, int, float> { public OIF() { } }
    [Serializable] public class OII : UnityEvent<object, int, int> { public OII() { } }
    [Serializable] public class OIS : UnityEvent<object, int, string> { public OIS() { } }
    [Serializable] public class OIB : UnityEvent<object, int, bool> { public OIB() { } }
    [Serializable] public class OIO : UnityEvent<object, int, object> { public OIO() { } }
    [Serializable] public class OSF : UnityEvent<object, string, float> { public OSF() { } }
    [Serializable] public class OSI : UnityEvent<object, string, int> { public OSI() { } }
    [Serializable] public class OSS : UnityEvent<object, string, string> { public OSS() { } }
    [Serializable] public class OSB : UnityEvent<object, string, bool> { public OSB() { } }
    [Serializable] public class OSO : UnityEvent<object, string, object> { public OSO() { } }
    [Serializable] public class OBF : UnityEvent<object, bool, float> { public OBF() { } }
    [Serializable] public class OBI : UnityEvent<object, bool, int> { public OBI() { } }
    [Serializable] public class OBS : UnityEvent<object, bool, string> { public OBS() { } }
    [Serializable] public class OBB : UnityEvent<object, bool, bool> { public OBB() { } }
    [Serializable] public class OBO : UnityEvent<object, bool, object> { public OBO() { } }
    [Serializable] public class OOF : UnityEvent<object, object, float> { public OOF() { } }
    [Serializable] public class OOI : UnityEvent<object, object, int> { public OOI() { } }
    [Serializable] public class OOS : UnityEvent<object, object, string> { public OOS() { } }
    [Serializable] public class OOB : UnityEvent<object, object, bool> { public OOB() { } }
    /// <summary>
    /// All three parameters are object, so the compiler checks nothing about what is passed beyond
    /// the argument count; every value type is boxed and every argument may be null.
    /// </summary>
    [Serializable] public class OOO : UnityEvent<object, object, object> { public OOO() { } }
    /// <summary>
    /// Start of the four-parameter events, which use UnityEvent&lt;T0, T1, T2, T3&gt;, the largest
    /// generic form UnityEvent provides. An event needing a fifth value would have to bundle
    /// values, for example into an object argument.
    /// </summary>
    [Serializable] public class FFFF : UnityEvent<float, float, float, float> { public FFFF() { } }
    [Serializable] public class FFFI : UnityEvent<float, float, float, int> { public FFFI() { } }
    [Serializable] public class FFFS : UnityEvent<float, float, float, string> { public FFFS() { } }
    [Serializable] public class FFFB : UnityEvent<float, float, float, bool> { public FFFB() { } }
    [Serializable] public class FFFO : UnityEvent<float, float, float, object> { public FFFO() { } }
    [Serializable] public class FFIF : UnityEvent<float, float, int, float> { public FFIF() { } }
    /// <summary>
    /// Two floats then two ints; Invoke(0.5f, 1f, 3, 4) delivers exactly those four values, and an
    /// int literal passed for a float slot converts implicitly while a float passed for an int slot
    /// does not compile.
    /// </summary>
    [Serializable] public class FFII : UnityEvent<float, float, int, int> { public FFII() { } }
    [Serializable] public class FFIS : UnityEvent<float, float, int, string> { public FFIS() { } }
    [Serializable] public class FFIB : UnityEvent<float, float, int, bool> { public FFIB() { } }
    [Serializable] public class FFIO : UnityEvent<float, float, int, object> { public FFIO() { } }
    [Serializable] public class FFSF : UnityEvent<float, float, string, float> { public FFSF() { } }
    [Serializable] public class FFSI : UnityEvent<float, float, string, int> { public FFSI() { } }
    [Serializable] public class FFSS : UnityEvent<float, float, string, string> { public FFSS() { } }
    [Serializable] public class FFSB : UnityEvent<float, float, string, bool> { public FFSB() { } }
    [Serializable] public class FFSO : UnityEvent<float, float, string, object> { public FFSO() { } }
    [Serializable] public class FFBF : UnityEvent<float, float, bool, float> { public FFBF() { } }
    [Serializable] public class FFBI : UnityEvent<float, float, bool, int> { public FFBI() { } }
    [Serializable] public class FFBS : UnityEvent<float, float, bool, string> { public FFBS() { } }
    [Serializable] public class FFBB : UnityEvent<float, float, bool, bool> { public FFBB() { } }
    [Serializable] public class FFBO : UnityEvent<float, float, bool, object> { public FFBO() { } }
    [Serializable] public class FFOF : UnityEvent<float, float, object, float> { public FFOF() { } }
    [Serializable] public class FFOI : UnityEvent<float, float, object, int> { public FFOI() { } }
    [Serializable] public class FFOS : UnityEvent<float, float, object, string> { public FFOS() { } }
    [Serializable] public class FFOB : UnityEvent<float, float, object, bool> { public FFOB() { } }
    /// <summary>
    /// Two typed floats followed by two untyped arguments; the two object slots carry no type of
    /// their own, so sender and listener must agree on their contents by convention.
    /// </summary>
    [Serializable] public class FFOO : UnityEvent<float, float, object, object> { public FFOO() { } }
    /// <summary>
    /// Float-first, int-second events. A float argument passes through unchanged, including NaN or
    /// infinity, so listeners doing arithmetic on it see whatever the caller supplied.
    /// </summary>
    [Serializable] public class FIFF : UnityEvent<float, int, float, float> { public FIFF() { } }
    [Serializable] public class FIFI : UnityEvent<float, int, float, int> { public FIFI() { } }
    [Serializable] public class FIFS : UnityEvent<float, int, float, string> { public FIFS() { } }
    [Serializable] public class FIFB : UnityEvent<float, int, float, bool> { public FIFB() { } }
    [Serializable] public class FIFO : UnityEvent<float, int, float, object> { public FIFO() { } }
    [Serializable] public class FIIF : UnityEvent<float, int, int, float> { public FIIF() { } }
    [Serializable] public class FIII : UnityEvent<float, int, int, int> { public FIII() { } }
    [Serializable] public class FIIS : UnityEvent<float, int, int, string> { public FIIS() { } }
    [Serializable] public class FIIB : UnityEvent<float, int, int, bool> { public FIIB() { } }
    [Serializable] public class FIIO : UnityEvent<float, int, int, object> { public FIIO() { } }
    [Serializable] public class FISF : UnityEvent<float, int, string, float> { public FISF() { } }
    [Serializable] public class FISI : UnityEvent<float, int, string, int> { public FISI() { } }
    [Serializable] public class FISS : UnityEvent<float, int, string, string> { public FISS() { } }
    [Serializable] public class FISB : UnityEvent<float, int, string, bool> { public FISB() { } }
    [Serializable] public class FISO : UnityEvent<float, int, string, object> { public FISO() { } }
    [Serializable] public class FIBF : UnityEvent<float, int, bool, float> { public FIBF() { } }
    [Serializable] public class FIBI : UnityEvent<float, int, bool, int> { public FIBI() { } }
    [Serializable] public class FIBS : UnityEvent<float, int, bool, string> { public FIBS() { } }
    [Serializable] public class FIBB : UnityEvent<float, int, bool, bool> { public FIBB() { } }
    [Serializable] public class FIBO : UnityEvent<float, int, bool, object> { public FIBO() { } }
    [Serializable] public class FIOF : UnityEvent<float, int, object, float> { public FIOF() { } }
    [Serializable] public class FIOI : UnityEvent<float, int, object, int> { public FIOI() { } }
    [Serializable] public class FIOS : UnityEvent<float, int, object, string> { public FIOS() { } }
    [Serializable] public class FIOB : UnityEvent<float, int, object, bool> { public FIOB() { } }
    [Serializable] public class FIOO : UnityEvent<float, int, object, object> { public FIOO() { } }
    /// <summary>
    /// Float-then-string events; the string in second place may be null, and the floats before and
    /// after it are always present.
    /// </summary>
    [Serializable] public class FSFF : UnityEvent<float, string, float, float> { public FSFF() { } }
    [Serializable] public class FSFI : UnityEvent<float, string, float, int> { public FSFI() { } }
    [Serializable] public class FSFS : UnityEvent<float, string, float, string> { public FSFS() { } }
    [Serializable] public class FSFB : UnityEvent<float, string, float, bool> { public FSFB() { } }
    [Serializable] public class FSFO : UnityEvent<float, string, float, object> { public FSFO() { } }
    [Serializable] public class FSIF : UnityEvent<float, string, int, float> { public FSIF() { } }
    [Serializable] public class FSII : UnityEvent<float, string, int, int> { public FSII() { } }
    [Serializable] public class FSIS : UnityEvent<float, string, int, string> { public FSIS() { } }
    [Serializable] public class FSIB : UnityEvent<float, string, int, bool> { public FSIB() { } }
    [Serializable] public class FSIO : UnityEvent<float, string, int, object> { public FSIO() { } }
    [Serializable] public class FSSF : UnityEvent<float, string, string, float> { public FSSF() { } }
    [Serializable] public class FSSI : UnityEvent<float, string, string, int> { public FSSI() { } }
    /// <summary>
    /// A float followed by three strings; as with the other multi-string events, only the position
    /// tells a listener which string it is reading.
    /// </summary>
    [Serializable] public class FSSS : UnityEvent<float, string, string, string> { public FSSS() { } }
    [Serializable] public class FSSB : UnityEvent<float, string, string, bool> { public FSSB() { } }
    [Serializable] public class FSSO : UnityEvent<float, string, string, object> { public FSSO() { } }
    [Serializable] public class FSBF : UnityEvent<float, string, bool, float> { public FSBF() { } }
    [Serializable] public class FSBI : UnityEvent<float, string, bool, int> { public FSBI() { } }
    [Serializable] public class FSBS : UnityEvent<float, string, bool, string> { public FSBS() { } }
    [Serializable] public class FSBB : UnityEvent<float, string, bool, bool> { public FSBB() { } }
    [Serializable] public class FSBO : UnityEvent<float, string, bool, object> { public FSBO() { } }
    [Serializable] public class FSOF : UnityEvent<float, string, object, float> { public FSOF() { } }
    [Serializable] public class FSOI : UnityEvent<float, string, object, int> { public FSOI() { } }
    [Serializable] public class FSOS : UnityEvent<float, string, object, string> { public FSOS() { } }
    [Serializable] public class FSOB : UnityEvent<float, string, object, bool> { public FSOB() { } }
    [Serializable] public class FSOO : UnityEvent<float, string, object, object> { public FSOO() { } }
    /// <summary>
    /// Float-then-bool events. Because every type argument is part of the class identity, changing
    /// any one of the four here would produce a different event type and invalidate listeners
    /// written for this one.
    /// </summary>
    [Serializable] public class FBFF : UnityEvent<float, bool, float, float> { public FBFF() { } }
    [Serializable] public class FBFI : UnityEvent<float, bool, float, int> { public FBFI() { } }
    [Serializable] public class FBFS : UnityEvent<float, bool, float, string> { public FBFS() { } }
    [Serializable] public class FBFB : UnityEvent<float, bool, float, bool> { public FBFB() { } }
    [Serializable] public class FBFO : UnityEvent<float, bool, float, object> { public FBFO() { } }
    [Serializable] public class FBIF : UnityEvent<float, bool, int, float> { public FBIF() { } }
    [Serializable] public class FBII : UnityEvent<float, bool, int, int> { public FBII() { } }
    [Serializable] public class FBIS : UnityEvent<float, bool, int, string> { public FBIS() { } }
    [Serializable] public class FBIB : UnityEvent<float, bool, int, bool> { public FBIB() { } }
    [Serializable] public class FBIO : UnityEvent<float, bool, int, object> { public FBIO() { } }
    [Serializable] public class FBSF : UnityEvent<float, bool, string, float> { public FBSF() { } }
    [Serializable] public class FBSI : UnityEvent<float, bool, string, int> { public FBSI() { } }
    [Serializable] public class FBSS : UnityEvent<float, bool, string, string> { public FBSS() { } }
    [Serializable] public class FBSB : UnityEvent<float, bool, string, bool> { public FBSB() { } }
    [Serializable] public class FBSO : UnityEvent<float, bool, string, object> { public FBSO() { } }
    [Serializable] public class FBBF : UnityEvent<float, bool, bool, float> { public FBBF() { } }
    [Serializable] public class FBBI : UnityEvent<float, bool, bool, int> { public FBBI() { } }
    [Serializable] public class FBBS : UnityEvent<float, bool, bool, string> { public FBBS() { } }
    [Serializable] public class FBBB : UnityEvent<float, bool, bool, bool> { public FBBB() { } }
    [Serializable] public class FBBO : UnityEvent<float, bool, bool, object> { public FBBO() { } }
    [Serializable] public class FBOF : UnityEvent<float, bool, object, float> { public FBOF() { } }
    [Serializable] public class FBOI : UnityEvent<float, bool, object, int> { public FBOI() { } }
    [Serializable] public class FBOS : UnityEvent<float, bool, object, string> { public FBOS() { } }
    [Serializable] public class FBOB : UnityEvent<float, bool, object, bool> { public FBOB() { } }
    [Serializable] public class FBOO : UnityEvent<float, bool, object, object> { public FBOO() { } }
    /// <summary>
    /// Float-then-object events; the second argument is System.Object and is boxed when a value
    /// type is passed into it.
    /// </summary>
    [Serializable] public class FOFF : UnityEvent<float, object, float, float> { public FOFF() { } }
    [Serializable] public class FOFI : UnityEvent<float, object, float, int> { public FOFI() { } }
    [Serializable] public class FOFS : UnityEvent<float, object, float, string> { public FOFS() { } }
    [Serializable] public class FOFB : UnityEvent<float, object, float, bool> { public FOFB() { } }
    [Serializable] public class FOFO : UnityEvent<float, object, float, object> { public FOFO() { } }
    [Serializable] public class FOIF : UnityEvent<float, object, int, float> { public FOIF() { } }
    [Serializable] public class FOII : UnityEvent<float, object, int, int> { public FOII() { } }
    [Serializable] public class FOIS : UnityEvent<float, object, int, string> { public FOIS() { } }
    [Serializable] public class FOIB : UnityEvent<float, object, int, bool> { public FOIB() { } }
    [Serializable] public class FOIO : UnityEvent<float, object, int, object> { public FOIO() { } }
    [Serializable] public class FOSF : UnityEvent<float, object, string, float> { public FOSF() { } }
    [Serializable] public class FOSI : UnityEvent<float, object, string, int> { public FOSI() { } }
    [Serializable] public class FOSS : UnityEvent<float, object, string, string> { public FOSS() { } }
    [Serializable] public class FOSB : UnityEvent<float, object, string, bool> { public FOSB() { } }
    [Serializable] public class FOSO : UnityEvent<float, object, string, object> { public FOSO() { } }
    [Serializable] public class FOBF : UnityEvent<float, object, bool, float> { public FOBF() { } }
    [Serializable] public class FOBI : UnityEvent<float, object, bool, int> { public FOBI() { } }
    [Serializable] public class FOBS : UnityEvent<float, object, bool, string> { public FOBS() { } }
    [Serializable] public class FOBB : UnityEvent<float, object, bool, bool> { public FOBB() { } }
    [Serializable] public class FOBO : UnityEvent<float, object, bool, object> { public FOBO() { } }
    [Serializable] public class FOOF : UnityEvent<float, object, object, float> { public FOOF() { } }
    [Serializable] public class FOOI : UnityEvent<float, object, object, int> { public FOOI() { } }
    [Serializable] public class FOOS : UnityEvent<float, object, object, string> { public FOOS() { } }
    [Serializable] public class FOOB : UnityEvent<float, object, object, bool> { public FOOB() { } }
    /// <summary>
    /// A float followed by three object parameters: only the first argument is type-checked, and
    /// the remaining three may each be null or any boxed value.
    /// </summary>
    [Serializable] public class FOOO : UnityEvent<float, object, object, object> { public FOOO() { } }
    /// <summary>
    /// Start of the int-first four-parameter events. Their layout matches the float-first ones
    /// above but with an int in front, so an int-first listener still needs its own class.
    /// </summary>
    [Serializable] public class IFFF : UnityEvent<int, float, float, float> { public IFFF() { } }
    [Serializable] public class IFFI : UnityEvent<int, float, float, int> { public IFFI() { } }
    [Serializable] public class IFFS : UnityEvent<int, float, float, string> { public IFFS() { } }
    [Serializable] public class IFFB : UnityEvent<int, float, float, bool> { public IFFB() { } }
    [Serializable] public class IFFO : UnityEvent<int, float, float, object> { public IFFO() { } }
    [Serializable] public class IFIF : UnityEvent<int, float, int, float> { public IFIF() { } }
    [Serializable] public class IFII : UnityEvent<int, float, int, int> { public IFII() { } }
    /// <summary>
    /// Four parameters, int, float, int and string, received by a UnityAction&lt;int, float, int,
    /// string&gt;. The string may be null, and the two ints are separate positional arguments that
    /// a caller can swap by mistake without any compile error.
    /// </summary>
    [Serializable] public class IFIS : UnityEvent<int, float, int, string> { public IFIS() { } }
}
