/// <summary>
/// A Generic class encapsulating a data object with a validation flag, in order to be transfered to subscribing controls
/// </summary>
public class ValidateObjectArgs<InstanceType> : DataObjectArgs<InstanceType> where InstanceType : class
{
    #region Private Fields

    bool _isValid = false;

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// A Generic class encapsulating a data object with a validation flag, in order to be transfered to subscribing controls
    /// </summary>
    /// <param name="instance">instance to be transfered</param>
    /// <param name="isValid">validation flag of the transfered instance</param>
    public ValidateObjectArgs(InstanceType instance, bool isValid)
        : base(instance)
    {
        // The flag starts with the value the raiser computed. IsValid also has a setter, so any
        // handler may overwrite it, and whoever holds the args afterwards sees the last handler's
        // verdict.
        _isValid = isValid;
    }

    #endregion Constructors

    #region Public Properties

    /// <summary>
    /// Gets or sets a validation flag
    /// </summary>
    public bool IsValid
    {
        get { return _isValid; }
        set { _isValid = value; }
    }

    #endregion Public Properties
}
