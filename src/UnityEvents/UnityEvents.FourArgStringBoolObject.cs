/*
 * Declares concrete, serializable subclasses of Unity's four-argument generic UnityEvent. Each
 * class fixes one combination of string, System.Object, float, int and bool for its four arguments
 * and adds no members of its own. The closed, non-generic type lets a field of that event be
 * serialized and shown in the Inspector, along with its persistent listener list; classic Unity
 * serialization does not do this for a field typed as an open generic UnityEvent. Code raises an
 * event by calling Invoke with four arguments in the declared order. That runs the listeners wired
 * in the Inspector and those added at runtime with AddListener.
 */
using UnityEngine.Events;
using System;



namespace UnityEvents
{
	/// <summary>
	/// In this first block every event takes a string and then a System.Object, and the types of
	/// the third and fourth arguments vary. A listener method must take exactly these four types in
	/// this order. A method taking (string, object, float, float) cannot be added here even though
	/// it differs only in its last argument.
	/// </summary>
	[Serializable] public class SOFS : UnityEvent<string, System.Object, float, string> {}
	[Serializable] public class SOFB : UnityEvent<string, System.Object, float, bool> {}
	/// <summary>
	/// Any value type passed to a System.Object argument is boxed. For example, Invoke("a", 3, 1f,
	/// null) boxes the 3 as an int, so a listener that casts that argument with (float) throws
	/// InvalidCastException; it must unbox as int first and then convert.
	/// </summary>
	[Serializable] public class SOFO : UnityEvent<string, System.Object, float, System.Object> {}
	/// <summary>
	/// Order matters: this event takes int then float. A (string, object, float, int) listener does
	/// not match it, and the compiler rejects it at AddListener.
	/// </summary>
	[Serializable] public class SOIF : UnityEvent<string, System.Object, int, float> {}
	[Serializable] public class SOII : UnityEvent<string, System.Object, int, int> {}
	/// <summary>
	/// Both string arguments and the System.Object argument may be null or empty. Nothing in these
	/// declarations checks them, so listeners must handle those cases themselves.
	/// </summary>
	[Serializable] public class SOIS : UnityEvent<string, System.Object, int, string> {}
	[Serializable] public class SOIB : UnityEvent<string, System.Object, int, bool> {}
	[Serializable] public class SOIO : UnityEvent<string, System.Object, int, System.Object> {}
	[Serializable] public class SOSF : UnityEvent<string, System.Object, string, float> {}
	[Serializable] public class SOSI : UnityEvent<string, System.Object, string, int> {}
	/// <summary>
	/// With three string arguments and one object, the compiler checks only the types. If two
	/// strings are swapped at an Invoke call, it still compiles and listeners silently receive the
	/// values in the wrong slots.
	/// </summary>
	[Serializable] public class SOSS : UnityEvent<string, System.Object, string, string> {}
	[Serializable] public class SOSB : UnityEvent<string, System.Object, string, bool> {}
	[Serializable] public class SOSO : UnityEvent<string, System.Object, string, System.Object> {}
	[Serializable] public class SOBF : UnityEvent<string, System.Object, bool, float> {}
	[Serializable] public class SOBI : UnityEvent<string, System.Object, bool, int> {}
	[Serializable] public class SOBS : UnityEvent<string, System.Object, bool, string> {}
	[Serializable] public class SOBB : UnityEvent<string, System.Object, bool, bool> {}
	/// <summary>
	/// A bool placed in the final System.Object slot is boxed just like an int or float. Listeners
	/// test it with a pattern such as "is bool b" instead of comparing the reference to true.
	/// </summary>
	[Serializable] public class SOBO : UnityEvent<string, System.Object, bool, System.Object> {}
	[Serializable] public class SOOF : UnityEvent<string, System.Object, System.Object, float> {}
	[Serializable] public class SOOI : UnityEvent<string, System.Object, System.Object, int> {}
	[Serializable] public class SOOS : UnityEvent<string, System.Object, System.Object, string> {}
	[Serializable] public class SOOB : UnityEvent<string, System.Object, System.Object, bool> {}
	/// <summary>
	/// Three System.Object arguments make this the most loosely typed event in the block. Every
	/// mismatch between what the caller passes and what a listener expects surfaces only at runtime
	/// as a failed cast or a null.
	/// </summary>
	[Serializable] public class SOOO : UnityEvent<string, System.Object, System.Object, System.Object> {}
	/// <summary>
	/// The bool-first block runs to the BOOO class. Its second argument steps through float, int,
	/// string, bool and System.Object. For each of those, the third and fourth arguments cycle
	/// through the same five types, giving 25 classes per second-argument type.
	/// </summary>
	[Serializable] public class BFFF : UnityEvent<bool, float, float, float> {}
	[Serializable] public class BFFI : UnityEvent<bool, float, float, int> {}
	[Serializable] public class BFFS : UnityEvent<bool, float, float, string> {}
	[Serializable] public class BFFB : UnityEvent<bool, float, float, bool> {}
	[Serializable] public class BFFO : UnityEvent<bool, float, float, System.Object> {}
	/// <summary>
	/// This event takes float then int, unlike the BIFF class further down, which takes int then
	/// float. The two are unrelated types and a listener written for one cannot be attached to the
	/// other.
	/// </summary>
	[Serializable] public class BFIF : UnityEvent<bool, float, int, float> {}
	[Serializable] public class BFII : UnityEvent<bool, float, int, int> {}
	[Serializable] public class BFIS : UnityEvent<bool, float, int, string> {}
	[Serializable] public class BFIB : UnityEvent<bool, float, int, bool> {}
	[Serializable] public class BFIO : UnityEvent<bool, float, int, System.Object> {}
	[Serializable] public class BFSF : UnityEvent<bool, float, string, float> {}
	[Serializable] public class BFSI : UnityEvent<bool, float, string, int> {}
	[Serializable] public class BFSS : UnityEvent<bool, float, string, string> {}
	[Serializable] public class BFSB : UnityEvent<bool, float, string, bool> {}
	[Serializable] public class BFSO : UnityEvent<bool, float, string, System.Object> {}
	/// <summary>
	/// The float and bool arguments here are passed by value without boxing because they match the
	/// generic parameters exactly. Listeners receive copies, so changing them inside a listener
	/// does not affect the caller or other listeners.
	/// </summary>
	[Serializable] public class BFBF : UnityEvent<bool, float, bool, float> {}
	[Serializable] public class BFBI : UnityEvent<bool, float, bool, int> {}
	[Serializable] public class BFBS : UnityEvent<bool, float, bool, string> {}
	[Serializable] public class BFBB : UnityEvent<bool, float, bool, bool> {}
	[Serializable] public class BFBO : UnityEvent<bool, float, bool, System.Object> {}
	[Serializable] public class BFOF : UnityEvent<bool, float, System.Object, float> {}
	[Serializable] public class BFOI : UnityEvent<bool, float, System.Object, int> {}
	[Serializable] public class BFOS : UnityEvent<bool, float, System.Object, string> {}
	[Serializable] public class BFOB : UnityEvent<bool, float, System.Object, bool> {}
	[Serializable] public class BFOO : UnityEvent<bool, float, System.Object, System.Object> {}
	/// <summary>
	/// RemoveListener only detaches a runtime listener that matches the delegate that was added.
	/// RemoveAllListeners clears runtime listeners but leaves those set up in the Inspector in
	/// place.
	/// </summary>
	[Serializable] public class BIFF : UnityEvent<bool, int, float, float> {}
	[Serializable] public class BIFI : UnityEvent<bool, int, float, int> {}
	[Serializable] public class BIFS : UnityEvent<bool, int, float, string> {}
	[Serializable] public class BIFB : UnityEvent<bool, int, float, bool> {}
	[Serializable] public class BIFO : UnityEvent<bool, int, float, System.Object> {}
	[Serializable] public class BIIF : UnityEvent<bool, int, int, float> {}
	/// <summary>
	/// All three trailing arguments are int. A float passed to Invoke here does not convert
	/// implicitly and fails to compile, while an int passed to a float parameter elsewhere widens
	/// silently.
	/// </summary>
	[Serializable] public class BIII : UnityEvent<bool, int, int, int> {}
	[Serializable] public class BIIS : UnityEvent<bool, int, int, string> {}
	[Serializable] public class BIIB : UnityEvent<bool, int, int, bool> {}
	[Serializable] public class BIIO : UnityEvent<bool, int, int, System.Object> {}
	[Serializable] public class BISF : UnityEvent<bool, int, string, float> {}
	[Serializable] public class BISI : UnityEvent<bool, int, string, int> {}
	[Serializable] public class BISS : UnityEvent<bool, int, string, string> {}
	[Serializable] public class BISB : UnityEvent<bool, int, string, bool> {}
	[Serializable] public class BISO : UnityEvent<bool, int, string, System.Object> {}
	/// <summary>
	/// An event with two bool arguments and an int gives no hint at the call site about which bool
	/// is which. Callers and listeners must agree on the meaning of each position by convention
	/// alone.
	/// </summary>
	[Serializable] public class BIBF : UnityEvent<bool, int, bool, float> {}
	[Serializable] public class BIBI : UnityEvent<bool, int, bool, int> {}
	[Serializable] public class BIBS : UnityEvent<bool, int, bool, string> {}
	[Serializable] public class BIBB : UnityEvent<bool, int, bool, bool> {}
	[Serializable] public class BIBO : UnityEvent<bool, int, bool, System.Object> {}
	[Serializable] public class BIOF : UnityEvent<bool, int, System.Object, float> {}
	[Serializable] public class BIOI : UnityEvent<bool, int, System.Object, int> {}
	[Serializable] public class BIOS : UnityEvent<bool, int, System.Object, string> {}
	[Serializable] public class BIOB : UnityEvent<bool, int, System.Object, bool> {}
	[Serializable] public class BIOO : UnityEvent<bool, int, System.Object, System.Object> {}
	/// <summary>
	/// The bool-then-string group follows the same five-by-five pattern for the last two arguments.
	/// A null string is a valid argument and is passed to every listener unchanged.
	/// </summary>
	[Serializable] public class BSFF : UnityEvent<bool, string, float, float> {}
	[Serializable] public class BSFI : UnityEvent<bool, string, float, int> {}
	[Serializable] public class BSFS : UnityEvent<bool, string, float, string> {}
	[Serializable] public class BSFB : UnityEvent<bool, string, float, bool> {}
	[Serializable] public class BSFO : UnityEvent<bool, string, float, System.Object> {}
	[Serializable] public class BSIF : UnityEvent<bool, string, int, float> {}
	[Serializable] public class BSII : UnityEvent<bool, string, int, int> {}
	[Serializable] public class BSIS : UnityEvent<bool, string, int, string> {}
	[Serializable] public class BSIB : UnityEvent<bool, string, int, bool> {}
	[Serializable] public class BSIO : UnityEvent<bool, string, int, System.Object> {}
	[Serializable] public class BSSF : UnityEvent<bool, string, string, float> {}
	[Serializable] public class BSSI : UnityEvent<bool, string, string, int> {}
	[Serializable] public class BSSS : UnityEvent<bool, string, string, string> {}
	[Serializable] public class BSSB : UnityEvent<bool, string, string, bool> {}
	[Serializable] public class BSSO : UnityEvent<bool, string, string, System.Object> {}
	[Serializable] public class BSBF : UnityEvent<bool, string, bool, float> {}
	[Serializable] public class BSBI : UnityEvent<bool, string, bool, int> {}
	[Serializable] public class BSBS : UnityEvent<bool, string, bool, string> {}
	/// <summary>
	/// Four-argument events cannot be given fixed argument values in the Inspector. A persistent
	/// listener added there must be a method bound dynamically with a signature that matches all
	/// four types.
	/// </summary>
	[Serializable] public class BSBB : UnityEvent<bool, string, bool, bool> {}
	[Serializable] public class BSBO : UnityEvent<bool, string, bool, System.Object> {}
	[Serializable] public class BSOF : UnityEvent<bool, string, System.Object, float> {}
	[Serializable] public class BSOI : UnityEvent<bool, string, System.Object, int> {}
	[Serializable] public class BSOS : UnityEvent<bool, string, System.Object, string> {}
	[Serializable] public class BSOB : UnityEvent<bool, string, System.Object, bool> {}
	[Serializable] public class BSOO : UnityEvent<bool, string, System.Object, System.Object> {}
	/// <summary>
	/// This group starts with two bools and again covers all 25 combinations of the remaining two
	/// argument types.
	/// </summary>
	[Serializable] public class BBFF : UnityEvent<bool, bool, float, float> {}
	[Serializable] public class BBFI : UnityEvent<bool, bool, float, int> {}
	[Serializable] public class BBFS : UnityEvent<bool, bool, float, string> {}
	[Serializable] public class BBFB : UnityEvent<bool, bool, float, bool> {}
	[Serializable] public class BBFO : UnityEvent<bool, bool, float, System.Object> {}
	[Serializable] public class BBIF : UnityEvent<bool, bool, int, float> {}
	[Serializable] public class BBII : UnityEvent<bool, bool, int, int> {}
	[Serializable] public class BBIS : UnityEvent<bool, bool, int, string> {}
	[Serializable] public class BBIB : UnityEvent<bool, bool, int, bool> {}
	[Serializable] public class BBIO : UnityEvent<bool, bool, int, System.Object> {}
	[Serializable] public class BBSF : UnityEvent<bool, bool, string, float> {}
	[Serializable] public class BBSI : UnityEvent<bool, bool, string, int> {}
	[Serializable] public class BBSS : UnityEvent<bool, bool, string, string> {}
	[Serializable] public class BBSB : UnityEvent<bool, bool, string, bool> {}
	[Serializable] public class BBSO : UnityEvent<bool, bool, string, System.Object> {}
	[Serializable] public class BBBF : UnityEvent<bool, bool, bool, float> {}
	[Serializable] public class BBBI : UnityEvent<bool, bool, bool, int> {}
	[Serializable] public class BBBS : UnityEvent<bool, bool, bool, string> {}
	/// <summary>
	/// Every argument is a bool, so this event carries up to sixteen distinct input combinations
	/// and no reference data.
	/// </summary>
	[Serializable] public class BBBB : UnityEvent<bool, bool, bool, bool> {}
	[Serializable] public class BBBO : UnityEvent<bool, bool, bool, System.Object> {}
	[Serializable] public class BBOF : UnityEvent<bool, bool, System.Object, float> {}
	[Serializable] public class BBOI : UnityEvent<bool, bool, System.Object, int> {}
	[Serializable] public class BBOS : UnityEvent<bool, bool, System.Object, string> {}
	[Serializable] public class BBOB : UnityEvent<bool, bool, System.Object, bool> {}
	[Serializable] public class BBOO : UnityEvent<bool, bool, System.Object, System.Object> {}
	/// <summary>
	/// The bool-then-object group mixes a value-type flag with an untyped payload. Listeners
	/// usually need a type test on the second argument before they can use it.
	/// </summary>
	[Serializable] public class BOFF : UnityEvent<bool, System.Object, float, float> {}
	[Serializable] public class BOFI : UnityEvent<bool, System.Object, float, int> {}
	[Serializable] public class BOFS : UnityEvent<bool, System.Object, float, string> {}
	[Serializable] public class BOFB : UnityEvent<bool, System.Object, float, bool> {}
	[Serializable] public class BOFO : UnityEvent<bool, System.Object, float, System.Object> {}
	[Serializable] public class BOIF : UnityEvent<bool, System.Object, int, float> {}
	[Serializable] public class BOII : UnityEvent<bool, System.Object, int, int> {}
	[Serializable] public class BOIS : UnityEvent<bool, System.Object, int, string> {}
	[Serializable] public class BOIB : UnityEvent<bool, System.Object, int, bool> {}
	/// <summary>
	/// Passing a UnityEngine.Object derived instance through a System.Object argument compiles,
	/// because every class derives from System.Object. The listener then sees it only as
	/// System.Object and must cast it back.
	/// </summary>
	[Serializable] public class BOIO : UnityEvent<bool, System.Object, int, System.Object> {}
	[Serializable] public class BOSF : UnityEvent<bool, System.Object, string, float> {}
	[Serializable] public class BOSI : UnityEvent<bool, System.Object, string, int> {}
	[Serializable] public class BOSS : UnityEvent<bool, System.Object, string, string> {}
	[Serializable] public class BOSB : UnityEvent<bool, System.Object, string, bool> {}
	[Serializable] public class BOSO : UnityEvent<bool, System.Object, string, System.Object> {}
	[Serializable] public class BOBF : UnityEvent<bool, System.Object, bool, float> {}
	[Serializable] public class BOBI : UnityEvent<bool, System.Object, bool, int> {}
	[Serializable] public class BOBS : UnityEvent<bool, System.Object, bool, string> {}
	[Serializable] public class BOBB : UnityEvent<bool, System.Object, bool, bool> {}
	[Serializable] public class BOBO : UnityEvent<bool, System.Object, bool, System.Object> {}
	[Serializable] public class BOOF : UnityEvent<bool, System.Object, System.Object, float> {}
	[Serializable] public class BOOI : UnityEvent<bool, System.Object, System.Object, int> {}
	[Serializable] public class BOOS : UnityEvent<bool, System.Object, System.Object, string> {}
	[Serializable] public class BOOB : UnityEvent<bool, System.Object, System.Object, bool> {}
	/// <summary>
	/// The last three arguments are all System.Object, so any reference or boxed value fits. The
	/// compiler offers no protection against passing them in the wrong order.
	/// </summary>
	[Serializable] public class BOOO : UnityEvent<bool, System.Object, System.Object, System.Object> {}
	/// <summary>
	/// The object-first block begins here, with float, int and then string as the second argument.
	/// The float and int groups each hold 25 classes; the string group ends at OSBO.
	/// </summary>
	[Serializable] public class OFFF : UnityEvent<System.Object, float, float, float> {}
	[Serializable] public class OFFI : UnityEvent<System.Object, float, float, int> {}
	[Serializable] public class OFFS : UnityEvent<System.Object, float, float, string> {}
	[Serializable] public class OFFB : UnityEvent<System.Object, float, float, bool> {}
	[Serializable] public class OFFO : UnityEvent<System.Object, float, float, System.Object> {}
	[Serializable] public class OFIF : UnityEvent<System.Object, float, int, float> {}
	[Serializable] public class OFII : UnityEvent<System.Object, float, int, int> {}
	[Serializable] public class OFIS : UnityEvent<System.Object, float, int, string> {}
	[Serializable] public class OFIB : UnityEvent<System.Object, float, int, bool> {}
	/// <summary>
	/// The leading and trailing System.Object arguments can carry unrelated payloads. Because of
	/// the fixed positions, listeners can tell them apart only by their order.
	/// </summary>
	[Serializable] public class OFIO : UnityEvent<System.Object, float, int, System.Object> {}
	[Serializable] public class OFSF : UnityEvent<System.Object, float, string, float> {}
	[Serializable] public class OFSI : UnityEvent<System.Object, float, string, int> {}
	[Serializable] public class OFSS : UnityEvent<System.Object, float, string, string> {}
	[Serializable] public class OFSB : UnityEvent<System.Object, float, string, bool> {}
	[Serializable] public class OFSO : UnityEvent<System.Object, float, string, System.Object> {}
	[Serializable] public class OFBF : UnityEvent<System.Object, float, bool, float> {}
	[Serializable] public class OFBI : UnityEvent<System.Object, float, bool, int> {}
	[Serializable] public class OFBS : UnityEvent<System.Object, float, bool, string> {}
	[Serializable] public class OFBB : UnityEvent<System.Object, float, bool, bool> {}
	[Serializable] public class OFBO : UnityEvent<System.Object, float, bool, System.Object> {}
	/// <summary>
	/// A float in a System.Object slot is boxed as float, and unboxing it as double throws
	/// InvalidCastException. Listeners must unbox as float and widen afterwards.
	/// </summary>
	[Serializable] public class OFOF : UnityEvent<System.Object, float, System.Object, float> {}
	[Serializable] public class OFOI : UnityEvent<System.Object, float, System.Object, int> {}
	[Serializable] public class OFOS : UnityEvent<System.Object, float, System.Object, string> {}
	[Serializable] public class OFOB : UnityEvent<System.Object, float, System.Object, bool> {}
	[Serializable] public class OFOO : UnityEvent<System.Object, float, System.Object, System.Object> {}
	/// <summary>
	/// The object-then-int group follows the float group and keeps the same order for the third and
	/// fourth argument types.
	/// </summary>
	[Serializable] public class OIFF : UnityEvent<System.Object, int, float, float> {}
	[Serializable] public class OIFI : UnityEvent<System.Object, int, float, int> {}
	[Serializable] public class OIFS : UnityEvent<System.Object, int, float, string> {}
	[Serializable] public class OIFB : UnityEvent<System.Object, int, float, bool> {}
	[Serializable] public class OIFO : UnityEvent<System.Object, int, float, System.Object> {}
	[Serializable] public class OIIF : UnityEvent<System.Object, int, int, float> {}
	/// <summary>
	/// Three int arguments follow the object. Integer overflow in values computed before Invoke
	/// wraps or throws according to the caller's checked context, because the event passes them on
	/// without checking.
	/// </summary>
	[Serializable] public class OIII : UnityEvent<System.Object, int, int, int> {}
	[Serializable] public class OIIS : UnityEvent<System.Object, int, int, string> {}
	[Serializable] public class OIIB : UnityEvent<System.Object, int, int, bool> {}
	[Serializable] public class OIIO : UnityEvent<System.Object, int, int, System.Object> {}
	[Serializable] public class OISF : UnityEvent<System.Object, int, string, float> {}
	[Serializable] public class OISI : UnityEvent<System.Object, int, string, int> {}
	[Serializable] public class OISS : UnityEvent<System.Object, int, string, string> {}
	[Serializable] public class OISB : UnityEvent<System.Object, int, string, bool> {}
	[Serializable] public class OISO : UnityEvent<System.Object, int, string, System.Object> {}
	[Serializable] public class OIBF : UnityEvent<System.Object, int, bool, float> {}
	[Serializable] public class OIBI : UnityEvent<System.Object, int, bool, int> {}
	[Serializable] public class OIBS : UnityEvent<System.Object, int, bool, string> {}
	[Serializable] public class OIBB : UnityEvent<System.Object, int, bool, bool> {}
	[Serializable] public class OIBO : UnityEvent<System.Object, int, bool, System.Object> {}
	[Serializable] public class OIOF : UnityEvent<System.Object, int, System.Object, float> {}
	[Serializable] public class OIOI : UnityEvent<System.Object, int, System.Object, int> {}
	[Serializable] public class OIOS : UnityEvent<System.Object, int, System.Object, string> {}
	[Serializable] public class OIOB : UnityEvent<System.Object, int, System.Object, bool> {}
	[Serializable] public class OIOO : UnityEvent<System.Object, int, System.Object, System.Object> {}
	/// <summary>
	/// The object-then-string group covers float, int, string and bool as the third argument, each
	/// with five fourth-argument types.
	/// </summary>
	[Serializable] public class OSFF : UnityEvent<System.Object, string, float, float> {}
	[Serializable] public class OSFI : UnityEvent<System.Object, string, float, int> {}
	[Serializable] public class OSFS : UnityEvent<System.Object, string, float, string> {}
	[Serializable] public class OSFB : UnityEvent<System.Object, string, float, bool> {}
	[Serializable] public class OSFO : UnityEvent<System.Object, string, float, System.Object> {}
	[Serializable] public class OSIF : UnityEvent<System.Object, string, int, float> {}
	[Serializable] public class OSII : UnityEvent<System.Object, string, int, int> {}
	[Serializable] public class OSIS : UnityEvent<System.Object, string, int, string> {}
	[Serializable] public class OSIB : UnityEvent<System.Object, string, int, bool> {}
	[Serializable] public class OSIO : UnityEvent<System.Object, string, int, System.Object> {}
	[Serializable] public class OSSF : UnityEvent<System.Object, string, string, float> {}
	[Serializable] public class OSSI : UnityEvent<System.Object, string, string, int> {}
	/// <summary>
	/// Three strings after the object lead to the same risk of swapped arguments as SOSS, with
	/// nothing at runtime to catch it.
	/// </summary>
	[Serializable] public class OSSS : UnityEvent<System.Object, string, string, string> {}
	[Serializable] public class OSSB : UnityEvent<System.Object, string, string, bool> {}
	[Serializable] public class OSSO : UnityEvent<System.Object, string, string, System.Object> {}
	[Serializable] public class OSBF : UnityEvent<System.Object, string, bool, float> {}
	[Serializable] public class OSBI : UnityEvent<System.Object, string, bool, int> {}
	[Serializable] public class OSBS : UnityEvent<System.Object, string, bool, string> {}
	[Serializable] public class OSBB : UnityEvent<System.Object, string, bool, bool> {}
	/// <summary>
	/// Changing the generic arguments of any class here changes which methods fit its listeners.
	/// Persistent listeners already saved with a different signature would then no longer bind, so
	/// a type should be changed only together with every listener that uses it.
	/// </summary>
	[Serializable] public class OSBO : UnityEvent<System.Object, string, bool, System.Object> {}
}
