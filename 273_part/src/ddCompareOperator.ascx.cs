/*
 * Provides a drop-down control for picking a CompareOperator, taking its list behaviour from
 * EnumDropDownList and adding typed accessors for the request's profile and application objects;
 * warning 1591 stays off until the closing restore.
 */
#pragma warning disable 1591

/// <summary>
/// Root_Setup_Controls_ddCompareOperator class.
/// </summary>
public class Root_Setup_Controls_ddCompareOperator : MediaLibrarian.WebCode.EnumDropDownList<global::MediaLibrarianCore.CompareOperator> {
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected global::ProfileCommon Profile {
        get {
            // A direct cast: a profile of another type throws InvalidCastException, while null
            // passes through unchanged.
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            // Same cast rule as Profile: a mismatched type throws, and null is returned as null.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Page_Load method.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e) {
    }
}

#pragma warning restore 1591
