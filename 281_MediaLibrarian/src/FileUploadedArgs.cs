/*
 * Event data holding three strings fixed at construction (a physical file path, a root operator
 * file path and access HTML), exposed only through read-only properties.
 */
using System;

public class FileUploadedArgs : EventArgs
{
   private string _physicalFilePath;
   private string _rootOperatorFilePath;
   private string _accessHtml;
   public FileUploadedArgs(string physicalFilePath, string rootOperatorFilePath, string accessHtml)
   {
      _physicalFilePath = physicalFilePath;
      _rootOperatorFilePath = rootOperatorFilePath;
      _accessHtml = accessHtml;
   }

   public string PhysicalFilePath
   {
      get { return _physicalFilePath; }
   }

   public string RootOperatorFilePath
   {
      get { return _rootOperatorFilePath; }
   }

   public string AccessHtml
   {
      get { return _accessHtml; }
   }
}
