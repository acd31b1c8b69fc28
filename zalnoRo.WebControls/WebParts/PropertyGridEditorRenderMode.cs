namespace zalnoRo.WebControls.WebParts {
    /// <summary>Layout of a PropertyGridEditorPart.</summary>
    public enum PropertyGridEditorRenderMode {
        /// <summary>Two-column table: display name, then editor.</summary>
        Grid,
        /// <summary>Each display name above its editor.</summary>
        PropertyGrid
    }
}
