/*
 * Event data holding one read-write cancel flag, which the constructor can also set.
 */
using System;
using System.Web;

public class CancelableEventArgs : EventArgs
{
    private bool _cancel;

    /// <summary>
    /// Leaves the flag at its default of false.
    /// </summary>
    public CancelableEventArgs()
    {
    }

    public CancelableEventArgs(bool cancel)
    {
        _cancel = cancel;
    }

    public bool Cancel
    {
        get { return _cancel; }
        set { _cancel = value; }
    }
}
