using System;

/// <summary>
/// A Generic class for transfering due diligence objects to subscribing controls
/// </summary>
public class DataObjectArgs<InstanceType> : EventArgs where InstanceType : class
{
    #region Private Fields

    private InstanceType _dataObject = null;

    #endregion Private Fields

    #region Contstructors
    /// <summary>
    /// A genreic class for transferring data classes
    /// </summary>
    /// <param name="dataObject">instance to transfer</param>
    public DataObjectArgs(InstanceType dataObject)
    {
        // The instance is stored as given, so subscribers receive the same reference the raiser
        // passed; null is accepted because nothing checks it.
        _dataObject = dataObject;
    }

    #endregion Constructors

    #region Public Properties
    /// <summary>
    /// Gets the transfered instance
    /// </summary>
    public InstanceType DataObject
    {
        get { return _dataObject; }
    }

    #endregion Public Properties
}
