using System;

/// <summary>
/// A convenient way of constructing any Site Template Object and use it.
/// </summary>
public sealed class SiteTemplateUI : IEquatable<SiteTemplateUI>, IComparable<SiteTemplateUI>
{
  #region Private Fields

  private string _name;
  private string _thumbnailAppRelativeURL;
  private string _bigThumbnailAppRelativeURL;
  private TemplateDescriptionUI _description;

  #endregion

  #region Constructors

  /// <summary>
  /// Creates an instance of SiteTemplateUI, and initializes it's name. Then an initialization of descriptions and widgets returns a fully prepared template ready to go.
  /// </summary>
  public SiteTemplateUI(string name)
  {
    // A null or empty name throws, so Name is never empty afterwards.
    if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "The SiteTemplateUI needs a name to create the folder for the site");

    _name = name;
  }

  #endregion

  #region Public Properties

  /// <summary>
  /// Returns a name of the template. 
  /// </summary>
  public string Name
  {
    get { return _name; }
  }

  /// <summary>
  /// Application relative URL to thumbnail image, that will represent this site template
  /// </summary>
  public string ThumbnailAppRelativeURL
  {
    get { return _thumbnailAppRelativeURL; }
    set { _thumbnailAppRelativeURL = value; }
  }

  /// <summary>
  /// Application relative URL to Bigger thumbnail image, that will represent this site template
  /// </summary>
  public string BigThumbnailAppRelativeURL
  {
    get { return _bigThumbnailAppRelativeURL; }
    set { _bigThumbnailAppRelativeURL = value; }
  }

  /// <summary>
  /// Returns a description ready for rendering based on the passed criterias.
  /// </summary>
  public TemplateDescriptionUI Description
  {
    get { return _description; }
    set { _description = value; }
  }

	#endregion Public Properties
	#region IEquatable<SiteTemplateUI> Interface Implementation

	public bool Equals(SiteTemplateUI other)
	{
		if (other == null) return false;

		// Equality ignores case under the current culture, but CompareTo is case-sensitive. "Blue"
		// and "blue" are therefore equal yet need not compare as zero.
		return string.Compare(other.Name, this.Name, StringComparison.CurrentCultureIgnoreCase) == 0;
	}

	#endregion IEquatable<SiteTemplateUI> Interface Implementation

	#region IComparable<SiteTemplateUI> Interface Implementation

	public int CompareTo(SiteTemplateUI other)
	{
		// Null sorts before any instance.
		if(other == null) return 1;

		return this.Name.CompareTo(other.Name);
	}

	#endregion IComparable<SiteTemplateUI> Interface Implementation
}
