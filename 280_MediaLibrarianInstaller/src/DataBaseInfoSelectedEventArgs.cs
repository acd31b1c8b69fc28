/*
 * Carries a chosen SQL instance and database name as event data; the constructor rejects a null
 * instance and a null or empty name, so both properties always hold usable values.
 */
using System;


namespace MediaLibrarian.Installer
{
    public class DataBaseInfoSelectedEventArgs : EventArgs
    {
        private SqlInstanceInfo _sqlInstanceInfo;
        private string _databaseName;

        public DataBaseInfoSelectedEventArgs(SqlInstanceInfo sqlInstanceInfo, string databaseName)
        {
            if (sqlInstanceInfo == null )
            {
                throw new System.ArgumentNullException("sqlInstanceInfo", "Invalid sqlInstanceInfo while constructing DataBaseInfoSelectedEventArgs");
            }

            // An empty string also raises ArgumentNullException here, while a name of only spaces
            // passes.
            if(string.IsNullOrEmpty(databaseName) )
            {
                throw new System.ArgumentNullException("databaseName", "Invalid databaseName while constructing DataBaseInfoSelectedEventArgs");
            }

            _sqlInstanceInfo = sqlInstanceInfo;
            _databaseName = databaseName;
        
        }//constructor

        /// <summary>
        /// With no setters, and the fields assigned only in the constructor, both values stay as
        /// constructed.
        /// </summary>
        public SqlInstanceInfo SqlInstanceInfo
           {
                get
                  {
                    return _sqlInstanceInfo;
                  }
           }

        public string DatabaseName
           {
                   get
                      {
                         return _databaseName;
                      }
           }

       }//class DataBaseInfoSelectedEventArgs

}//namespace MediaLibrarian.Installer
