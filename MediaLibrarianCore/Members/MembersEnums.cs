namespace MediaLibrarianCore
{
    /// <summary>
    /// A member's gender, as the member gives it in the profile.
    /// </summary>
    public enum Gender
    {
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// A member's marital status, as the member gives it in the profile.
    /// </summary>
    public enum MaritalStatus
    {
        Single = 1,
        Married = 2,
        Divorced = 3,
        Widowed = 4
    }
}
