namespace zalnoRo.WebControls.WebParts {
    /// <summary>
    /// Control (usually a user control) that edits one property of a web part; named by a
    /// WebEditorAttribute on that property and loaded by PropertyGridEditorPart.
    /// </summary>
    public interface IWebEditor {

        /// <summary>Value shown in the editor; read back when the changes are applied.</summary>
        object EditorValue { get; set; }

        /// <summary>Receives WebEditorAttribute.Parameter (null when the attribute gives none).</summary>
        void SetParameter(object parameter);
    }
}
