/*
 * Counts entries and raises EvEnter or EvExit with the new count. Dec never lets the count drop
 * below zero but still raises EvExit, so at 0 it reports 0.
 */
using System;

public class TargetEvent {

    int enterCounter;

    public void ResetCounter()
    {
        enterCounter = 0;
    }

    public event Action<int> EvEnter;
    public event Action<int> EvExit;

    public void Add()
    {
        enterCounter += 1;
        if (EvEnter != null)
        {
            EvEnter(enterCounter);
        }
    }

    public void Dec()
    {
        if (enterCounter > 0)
        {
            enterCounter -= 1;
        }
        if (EvExit != null)
        {
            EvExit(enterCounter);
        }
    }

    public void PrintEvLen()
    {
        // Throws if either event has no subscribers, since GetInvocationList is called on a null
        // delegate.
        Debuger.Log("Event Len : " + EvEnter.GetInvocationList().Length + ", " + EvExit.GetInvocationList().Length);
    }
}
