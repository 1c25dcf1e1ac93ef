/*
 * Holds an image URI together with a Unity texture FilterMode.
 */
using UnityEngine;

public class RemoteImageObject 
{
    public string     uri;
    public FilterMode filterMode;
}
