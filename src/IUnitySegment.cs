/*
 * Declares a single event that passes one string to its subscribers.
 */
using System;

public interface IUnitySegment
{
    event Action<string> OnSegmentRecieved;
}
