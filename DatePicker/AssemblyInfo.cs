using System.Web.UI;

// The client script and the calendar button image that DatePicker serves through WebResource.axd.
[assembly: WebResource("zalnoRo.WebControls.DatePicker.js", "text/javascript")]
[assembly: WebResource("zalnoRo.WebControls.Calendar.gif", "image/gif")]
