/*
 * Declares one parameterless event that handlers subscribe to for initialization completion.
 */
using System;

public interface IUnityInitialization
{
    event Action OnSdkInitializationCompletedEvent;
}
