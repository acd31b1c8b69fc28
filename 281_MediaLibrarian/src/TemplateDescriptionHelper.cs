/*
 * Loads a template description XML file and copies the text of the root's Categories and Keywords
 * elements into a new TemplateDescriptionUI. Each value is kept both as the raw string and as a
 * list of its comma-separated entries without repeats.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using MediaLibrarianCore.Helpers;

/// <summary>
/// Summary description for TemplateDescriptionHelper
/// </summary>
public static class TemplateDescriptionHelper
{
    #region Constants
    public const string FileName = "TemplateDescription.xml";
    public const string ListDelimiter = ",";
    #endregion

    #region Static Methods
    /// <summary>
    /// Throws ArgumentNullException for a null or empty path and IOException when no file exists
    /// there; XML that fails to load surfaces as the exception from XDocument.Load.
    /// </summary>
    public static TemplateDescriptionUI Parse(string templateDescriptionFilePath)
    {
        if (string.IsNullOrEmpty(templateDescriptionFilePath))
            throw new ArgumentNullException("templateDescriptionFilePath", "File path can't be null or empty.");
        if (!File.Exists(templateDescriptionFilePath))
            throw new IOException(string.Format("Supplied path '{0}' doesn't exist", templateDescriptionFilePath));

        XDocument xDoc = XDocument.Load(templateDescriptionFilePath);

        TemplateDescriptionUI tParserUI = new TemplateDescriptionUI();

        
        XElement xCategories = xDoc.Root.Element("Categories");
       
        // A missing or whitespace-only element leaves both the string and the list as the new
        // object set them.
        if (xCategories != null && !string.IsNullOrWhiteSpace(xCategories.Value))
        {
            tParserUI.Categories = xCategories.Value;
            string[] elements = TextHelper.SplitString(xCategories.Value, ",");
            for (int i = 0; i < elements.Length; i++)
            {
                string element = elements[i];
                // Each piece is added only if an equal string, compared case-sensitively, is not
                // already in the list, so repeated categories appear once.
                if(!tParserUI.CategoriesList.Contains(element))
                    tParserUI.CategoriesList.Add(element);
            }
                      
        }



        XElement xKeywords = xDoc.Root.Element("Keywords");
        if (xKeywords != null && !string.IsNullOrWhiteSpace(xKeywords.Value))
        {
            tParserUI.Keywords = xKeywords.Value;
            foreach (string keyword in TextHelper.SplitString(xKeywords.Value, ","))
                if (!tParserUI.KeywordsList.Contains(keyword))
                    tParserUI.KeywordsList.Add(keyword);
        }

        return tParserUI;

    }
    #endregion
}
