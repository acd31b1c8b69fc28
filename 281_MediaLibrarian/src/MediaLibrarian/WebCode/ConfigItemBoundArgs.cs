/*
 * Event data that carries one configuration item as a pair of strings, which is read-only after
 * construction. It also has a DataChanged flag that handlers can set to report back to the code
 * that raised the event.
 */
using System;
using PrinoRen;

namespace MediaLibrarian.WebCode
{
    public class ConfigItemBoundArgs : EventArgs
    {
        #region Members
        private Pair<string, string> _configData;

        #endregion

        #region Properties

        public Pair<string, string> ConfigData
        {
            get { return _configData; }
        }

        public bool DataChanged { get; set; }

        #endregion

        #region Constructors

        public ConfigItemBoundArgs(Pair<string, string> configData)
        {
            _configData = configData;
        }

        #endregion
    }
}
