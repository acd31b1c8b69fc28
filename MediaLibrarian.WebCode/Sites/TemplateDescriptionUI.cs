using System.Collections.Generic;

/// <summary>
/// What a template's TemplateDescription.xml says of it: its categories and keywords, as written
/// (comma-separated) and as lists without repeats.
/// </summary>
public sealed class TemplateDescriptionUI
{
    private readonly List<string> _categoriesList = new List<string>();
    private readonly List<string> _keywordsList = new List<string>();

    public string Categories { get; set; }

    public List<string> CategoriesList
    {
        get { return _categoriesList; }
    }

    public string Keywords { get; set; }

    public List<string> KeywordsList
    {
        get { return _keywordsList; }
    }
}
