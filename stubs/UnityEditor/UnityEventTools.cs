// Stand-in for the engine editor's UnityEditor.Events.UnityEventTools: a listener wired on an asset
// (as in the Inspector), which Instantiate keeps on the copy's objects.
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.persistent.Add(call);
        }
    }
}
