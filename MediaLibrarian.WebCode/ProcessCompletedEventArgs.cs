using System;
using System.ComponentModel;

/// <summary>
/// The end of a background process: its result state, or the error that stopped it.
/// </summary>
public class ProcessCompletedEventArgs<T> : AsyncCompletedEventArgs
{
    public ProcessCompletedEventArgs(T userState, Exception error, bool cancelled)
        : base(error, cancelled, userState)
    {
    }

    public new T UserState
    {
        get { return (T)base.UserState; }
    }
}
