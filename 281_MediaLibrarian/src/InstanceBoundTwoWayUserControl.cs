using System;
using System.ComponentModel;
using System.Data.SqlClient;
using MediaLibrarianCore;
using Wilson.ORMapper;
using MediaLibrarian.WebCode;

/* 
 * Two way user controls will use editbox controls and will allow editing of the bound data instance
 * Such controls require additional logic and methods that one way controls don't need.
 *  
 * */

/// <summary>
/// Extends the base InstanceBoundUserControl to handle more advanced operations it needs:
/// - methods for saving the object using an instance of BaseManager for it (ManagerType) and a relevant method there
/// - methods for creating a new object
/// - refreshing the data
/// - methods for data filling with object instance
/// - methods for validation
/// - methods returning the value of the changed object
/// </summary>
[LicenseProvider(typeof(ViewUserControlLicenseProvider))]
public abstract class InstanceBoundTwoWayUserControl<InstanceType, KeyType> : InstanceBoundUserControl<InstanceType, KeyType>
    where InstanceType : class
    where KeyType : IEquatable<KeyType>
{
    /// <summary>
    /// Returns the manager that the default RetrieveInstanceMethod and SaveMethod call to load and
    /// persist instances.
    /// </summary>
    protected abstract BaseManager<InstanceType, KeyType> Manager { get; }
    /// <summary>
    /// Copies the edited control values onto the instance. It is passed by ref so an override may
    /// replace the object, and GetDataObject then returns the replacement.
    /// </summary>
    protected abstract void FillInstanceFromControls(ref InstanceType instance);

    #region constructors
    protected InstanceBoundTwoWayUserControl()
    {
        LicenseManager.Validate(typeof(InstanceBoundTwoWayUserControl<InstanceType, KeyType>));
    }
    #endregion

    #region events

    public event EventHandler<DataObjectArgs<InstanceType>> NewDataObjectCreated;
    public event EventHandler<DataObjectArgs<InstanceType>> CurrentObjectSaved;
    public event EventHandler<ValidateObjectArgs<InstanceType>> ValidateCurrentObject;


    protected virtual void OnNewDataObjectCreated(DataObjectArgs<InstanceType> args)
    {
        if (NewDataObjectCreated != null)
            NewDataObjectCreated(this, args);
    }

    protected virtual void OnCurrentObjectSaved(DataObjectArgs<InstanceType> args)
    {
        if (CurrentObjectSaved != null)
            CurrentObjectSaved(this, args);
    }

    protected virtual void OnValidateCurrentObject(ValidateObjectArgs<InstanceType> args)
    {
        if (ValidateCurrentObject != null)
            ValidateCurrentObject(this, args);
    }
    #endregion

    #region properties etc.

    public bool IsDataKeyEmpty
    {
        // For value-type keys the null test is never true, so the default value (for example 0 or
        // Guid.Empty) is what counts as "no key".
        get { return DataKey == null ? true : DataKey.Equals(default(KeyType)); }
    }


    /// <summary>
    /// Used when establishing whether the items for the deleted object are to be retrieved again
    /// </summary>
    public void InvalidateData()
    {
        DataSource = default(InstanceType);
        DataKey = default(KeyType);
    }
    #endregion

    #region methods
    /// <summary>
    /// Order of preference: the bound DataSource, then a retrieval by DataKey, then a brand-new
    /// object. In every case the control values are written onto the result before it is returned.
    /// </summary>
    public virtual InstanceType GetDataObject()
    {
        InstanceType result = default(InstanceType);
        // If database instances has been created, then they are provided preferentially (so DataInstance has priority)
        // Otherwise, they are synthesized by using DataKey, if that is valid
        // Empty instance is created if RetrieveInstanceMethod instance not specified
        if (DataSource != null)
            result = DataSource;
        else
        {
            if (!IsDataKeyEmpty)
                result = RetrieveInstanceMethod(DataKey);
            // This also covers a key that no longer matches a record, because a null retrieval
            // falls through to creating a new object.
            if (result == null)
            {
                result = GetNewObject();
                // DataKey is taken from the new instance so that later calls refer to the same
                // object rather than creating another.
                DataKey = GetDataKeyFromInstance(result);
            }
        }

        // This method is implemented by the descendant classes
        FillInstanceFromControls(ref result);
        return result;
    }

    protected virtual InstanceType RetrieveInstanceMethod(KeyType key)
    {
        return Manager.Retrieve(key);
    }
    
    /// <summary>
    /// Returns false without saving when any ValidateCurrentObject handler clears IsValid. Handlers
    /// see the instance after it has been filled from the controls. Exceptions from the save pass
    /// through to the caller.
    /// </summary>
    public virtual bool SaveCurrentObject()
    {
        InstanceType instance = GetDataObject();

        ValidateObjectArgs<InstanceType> args = new ValidateObjectArgs<InstanceType>(instance, true);
        OnValidateCurrentObject(args);

        if (!args.IsValid)
            return false;

        SaveMethod(instance);

        DataObjectArgs<InstanceType> args2 = new DataObjectArgs<InstanceType>(instance);
        OnCurrentObjectSaved(args2);
        return true;
    }

    protected virtual void SaveMethod(InstanceType instance)
    {
        Manager.Save(instance, true);
    }

    /// <summary>
    /// Turns exceptions into a status value instead of throwing. A validation failure reports
    /// GeneralFailure, because nothing was saved.
    /// </summary>
    public virtual void SaveCurrentObject(out SaveCurrentObjectStatus status)
    {
        status = SaveCurrentObjectStatus.Success;

        try
        {
            // The catch clauses run from most to least specific, so SqlException and
            // ORMapperException are matched before the general Exception.
            if (!SaveCurrentObject())
                status = SaveCurrentObjectStatus.GeneralFailure;
        }
        catch (SqlException)
        {
            status = SaveCurrentObjectStatus.DatabaseFailure;
        }
        catch (ORMapperException)
        {
            status = SaveCurrentObjectStatus.MapperFailure;
        }
        catch (Exception)
        {
            status = SaveCurrentObjectStatus.GeneralFailure;
        }
    }

    protected virtual InstanceType GetNewObject()
    {
        // The object comes from the shared ObjectSpace, and NewDataObjectCreated fires before any
        // control values are applied to it.
        InstanceType result = DataManager.ObjectSpace.GetObject<InstanceType>();

        DataObjectArgs<InstanceType> args = new DataObjectArgs<InstanceType>(result);
        OnNewDataObjectCreated(args);
        return result;
    }


    public virtual void Refresh()
    {
        // Rebuilds DataSource from the current control values before rebinding, so the controls
        // show the merged state.
        DataSource = GetDataObject();
        DataBind();
    }
    #endregion
}
