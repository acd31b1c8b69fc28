using System;

/// <summary>
/// Tells subscribing controls the key of the object an action is about (e.g. the comment to
/// delete).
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
