using System;

/// <summary>
/// Names the object an event is about by its Guid key.
/// </summary>
public class GuidDataIDObjectArgs : EventArgs
{
    private readonly Guid _objectID;

    public GuidDataIDObjectArgs(Guid objectID)
    {
        _objectID = objectID;
    }

    public Guid ObjectID
    {
        get { return _objectID; }
    }
}
