using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class Controls_Classifieds_listClassifiedsSimple : DataBoundUserControl<Classified, Guid>
{
	#region Methods

	protected override void FillControlsFromList(IList<Classified> list)
	{
		base.FillControlsFromList(list);

		this.rptClassifieds.DataSource = list;
		this.rptClassifieds.DataBind();
	}

	#endregion

	#region Template Methods

	protected string GetCompensation(Classified classified)
	{
		if (classified == null) return string.Empty;

		// IsFree is checked first, so a free ad (Compensation 0) shows the translated free label
		// rather than a price. "C" formats with the current thread culture, so 12.5 shows as
		// "$12.50" under en-US.
		string result = classified.IsFree
			? TH.Translate(this, "Text_Free")
			: classified.Compensation != null
				? classified.Compensation.Value.ToString("C")
				: TH.Translate(this, "Text_NotAvailable");

		// The leading " - " lets the markup append the price directly after the ad text.
		return string.Format(" - {0}", result);
	}

	protected string GetComments(Classified classified)
	{
		if (classified == null) return string.Empty;

		int count = classified.ClassifiedFeedbackList.Count;

		// Only a count of exactly one takes the singular label; zero reads "0" plus the plural
		// label.
		return string.Format("{0} {1}", count, count == 1 ? TH.Translate(this, "Text_Comment") : TH.Translate(this, "Text_Comments"));
	}

	#endregion

	#region Event Handlers

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	#endregion
}
