using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A form of a site: the texts around its fields, the fields, and what becomes of what is sent.
    /// A site's forms are stored in the database; the forms it starts from are XML files of
    /// ~/App_Data/Forms (FormsRuntimeManager).
    /// </summary>
    public partial class Form : SerializableObjectBase<Form>
    {
        private Site _siteObject;
        private List<FormField> _formFieldList;

        public Form()
        {
            CreatedTime = DateTime.Now;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The HTML above the fields.
        /// </summary>
        public string InstructionsTopText { get; set; }

        /// <summary>
        /// The HTML below the fields.
        /// </summary>
        public string InstructionsBottomText { get; set; }

        public string SubmitButtonText { get; set; }

        /// <summary>
        /// The HTML shown once the form was sent.
        /// </summary>
        public string ConfirmationText { get; set; }

        /// <summary>
        /// Where what is sent is mailed; the site owner's address when empty.
        /// </summary>
        public string ResultsEmailAddress { get; set; }

        /// <summary>
        /// Whether what is sent is kept as FormResults too.
        /// </summary>
        public bool? StoreResultsInDatabase { get; set; }

        /// <summary>
        /// A locked form shows no fields and takes nothing.
        /// </summary>
        public bool? IsLocked { get; set; }

        public bool? HideVideoChat { get; set; }

        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// The name of the file the form was read from; null for forms of the database.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; internal set; }

        /// <summary>
        /// The site of the form; setting it sets SiteName.
        /// </summary>
        [XmlIgnore]
        public Site SiteObject
        {
            get
            {
                if (_siteObject == null && !String.IsNullOrEmpty(SiteName))
                    _siteObject = SiteManager.Instance.Retrieve(SiteName);
                return _siteObject;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "value can't be null");
                _siteObject = value;
                SiteName = value.SiteName;
            }
        }

        /// <summary>
        /// The fields in the order they are shown; those of a form with an ID are read from the
        /// database on first use.
        /// </summary>
        public List<FormField> FormFieldList
        {
            get
            {
                if (_formFieldList == null)
                    _formFieldList = FormID == Guid.Empty ? new List<FormField>() : FormFieldManager.Instance.RetrieveForForm(FormID);
                return _formFieldList;
            }
        }
    }

    /// <summary>
    /// A field of a form.
    /// </summary>
    public class FormField
    {
        public FormField()
        {
        }

        /// <param name="newID">Whether the field gets an ID of its own at once, as one added to a
        /// form being edited does.</param>
        public FormField(bool newID)
        {
            if (newID)
                FormFieldID = Guid.NewGuid();
        }

        [System.ComponentModel.DataObjectField(true)]
        public Guid FormFieldID { get; set; }

        public Guid FormID { get; set; }

        public FormFieldType Type { get; set; }

        /// <summary>
        /// The label of the field.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// What the field holds at first: the choices of a choice field, the two parts of a name
        /// or phone, separated by ';' (FormFieldManager).
        /// </summary>
        public string DefaultValues { get; set; }

        /// <summary>
        /// The width of the field's box in characters.
        /// </summary>
        public int? Length { get; set; }

        public bool IsRequired { get; set; }

        public string ValidationRegEx { get; set; }

        /// <summary>
        /// The text shown when the field is left empty or doesn't match ValidationRegEx.
        /// </summary>
        public string ValidationError { get; set; }

        /// <summary>
        /// The tooltip of the field.
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// The position of the field on its form.
        /// </summary>
        public int WebOrder { get; set; }

        public bool IsChoiceBased
        {
            get { return Type == FormFieldType.Checkboxes || Type == FormFieldType.RadioButtons || Type == FormFieldType.DropDown; }
        }

        // What each type supports follows what its field control (~/Controls/Form/FormFields) uses.

        public bool SupportsDefaultValues
        {
            get { return Type != FormFieldType.SectionBreak; }
        }

        public bool SupportsName
        {
            get { return Type != FormFieldType.SectionBreak; }
        }

        public bool SupportsLength
        {
            get
            {
                return Type == FormFieldType.Text || Type == FormFieldType.SingleLineText || Type == FormFieldType.TextArea
                    || Type == FormFieldType.Email || Type == FormFieldType.Number || Type == FormFieldType.Website;
            }
        }

        public bool SupportsValidationRegEx
        {
            get { return Type == FormFieldType.Text || Type == FormFieldType.SingleLineText; }
        }

        public bool SupportsValidationError
        {
            get { return Type != FormFieldType.SectionBreak && Type != FormFieldType.Country; }
        }

        public bool SupportsRequired
        {
            get { return Type != FormFieldType.SectionBreak; }
        }

        public bool SupportsHint
        {
            get { return Type != FormFieldType.SectionBreak; }
        }
    }

    /// <summary>
    /// The types of form fields; a type's field control is ~/Controls/Form/FormFields/field{name}.ascx.
    /// </summary>
    public enum FormFieldType
    {
        [LocalizedDescription("FormFieldType_Text", "Text")]
        Text = 0,
        [LocalizedDescription("FormFieldType_SingleLineText", "Single line text")]
        SingleLineText = 1,
        [LocalizedDescription("FormFieldType_TextArea", "Paragraph text")]
        TextArea = 2,
        [LocalizedDescription("FormFieldType_Number", "Number")]
        Number = 3,
        [LocalizedDescription("FormFieldType_Email", "E-mail")]
        Email = 4,
        [LocalizedDescription("FormFieldType_Phone", "Phone")]
        Phone = 5,
        [LocalizedDescription("FormFieldType_Website", "Website")]
        Website = 6,
        [LocalizedDescription("FormFieldType_Name", "Name")]
        Name = 7,
        [LocalizedDescription("FormFieldType_Country", "Address")]
        Country = 8,
        [LocalizedDescription("FormFieldType_Date", "Date")]
        Date = 9,
        [LocalizedDescription("FormFieldType_DropDown", "Drop-down list")]
        DropDown = 10,
        [LocalizedDescription("FormFieldType_RadioButtons", "Multiple choice")]
        RadioButtons = 11,
        [LocalizedDescription("FormFieldType_Checkboxes", "Check boxes")]
        Checkboxes = 12,
        [LocalizedDescription("FormFieldType_SectionBreak", "Section break")]
        SectionBreak = 13
    }

    /// <summary>
    /// What was sent with a form, kept for its site.
    /// </summary>
    public class FormResults
    {
        public FormResults()
        {
            CreatedTime = DateTime.Now;
        }

        [System.ComponentModel.DataObjectField(true)]
        public Guid FormResultsID { get; set; }

        public string SiteName { get; set; }

        public string FormName { get; set; }

        /// <summary>
        /// The results as HTML (FormManager.FormatResults).
        /// </summary>
        public string Results { get; set; }

        public DateTime CreatedTime { get; set; }
    }

    /// <summary>
    /// What a field's control holds when the form is sent, and whether that is HTML already.
    /// </summary>
    public class FormSubmissionData
    {
        public FormSubmissionData(string value, bool isHtml)
        {
            Value = value;
            IsHtml = isHtml;
        }

        public string Value { get; private set; }

        public bool IsHtml { get; private set; }
    }

    /// <summary>
    /// The label and value of each field of a sent form, in the form's order.
    /// </summary>
    public class FormSubmissionResults : List<PrinoRen.Pair<string, FormSubmissionData>>
    {
    }
}
