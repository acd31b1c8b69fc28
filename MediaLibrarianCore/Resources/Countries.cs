namespace MediaLibrarianCore.Resources
{
    /// <summary>
    /// The country names (Countries.restext): the key of each is the country's English name, as
    /// members' profiles and the DefaultCountry setting keep it; the text is its name in the UI
    /// culture.
    /// </summary>
    public static class Countries
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new global::System.Resources.ResourceManager("MediaLibrarianCore.Resources.Countries", typeof(Countries).Assembly);
                return _resourceManager;
            }
        }
    }
}
