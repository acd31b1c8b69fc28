using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Web;

namespace zalnoRo.WebControls {
    public class GridViewEx : GridView {

        public const string ExtraPagingInfoStandardText = "&nbsp;|&nbsp; Displaying page {0} of {1}, items {2} to {3} of {4}.";

        public GridViewEx() {
        	RowCreated += new GridViewRowEventHandler(GridViewEx_RowCreated);

            DataBound += new EventHandler(GridViewEx_DataBound);
        }

        #region Editor properties

        /// <summary>Adds extra paging info to existing Pager row.</summary>
        [Category("Paging"),
        Description("Adds extra paging info to existing Pager row."),
        DefaultValue(false),
        ] 
        public bool AddExtraPagingInfo {
            get {
                object o = ViewState["AddExtraPagingInfo"];
                return (o != null) && (bool)o;
            }
            set {
                ViewState["AddExtraPagingInfo"] = value;
            }
        }

        /// <summary>Whether to add extra 'previous page', 'next page' buttons.</summary>
        [Category("Paging"),
        Description("Whether to add extra 'previous page', 'next page' buttons."),
        DefaultValue(false),
        ]
        public bool AddExtraPreviousNextPagingButtons {
            get {
                object o = ViewState["AddExtraPreviousNextPagingButtons"];
                return (o != null) && (bool)o;
            }
            set {
                ViewState["AddExtraPreviousNextPagingButtons"] = value;
            }
        }
        
        /// <summary>Formatting text for extra paging info added when AddExtraPagingInfo is true; 
        /// Contains mandatory 5 parameters, where: {0} - current page index, {1} - total number of pages, {2} - 
        /// lower item number on current page, {3} - higher item number on current page, {4} - total number of items</summary>
        [Category("Paging"),
        Description("Formatting text for extra paging info added when AddExtraPagingInfo is true; " +
        "Contains mandatory 5 parameters, where: {0} - current page index, {1} - total number of pages, {2} - " +
        "lower item number on current page, {3} - higher item number on current page, {4} - total number of items"),
        DefaultValue(ExtraPagingInfoStandardText),
        ]
        public string ExtraPagingInfoText {
            get {

                // A null ViewState entry means the text was never set; the standard text is used
                // instead.
                string o = (string)ViewState["ExtraPagingInfoText"];
                if (o != null)
                    return o;

                return ExtraPagingInfoStandardText;
            }
            set {
                ViewState["ExtraPagingInfoText"] = value;
            }
        }

        /// <summary>Color that highlights rows with mouse over effect.</summary>
        [ 
        Category("Appearance"),
        Description("Color that highlights rows with mouse over effect.")
        ]
        [DefaultValue(typeof(Color), "")]
        public Color HighlightColor {
            get {
                object o = ViewState["HighlightColor"];
                if (o != null)
                    return (Color)o;
                return Color.Empty;
            }
            set {
                ViewState["HighlightColor"] = value;
            }
        }


        /// <summary>Enables highlighting rows with mouse over effect.</summary>
        [
        Category("Appearance"),
        Description("Enables highlighting rows with mouse over effect.")
        ]
        [DefaultValue(false)]
        public bool EnableRowHighlight {
            get {
                object o = ViewState["EnableRowHighlight"];
                return (o != null) && (bool)o;
            }
            set {
                ViewState["EnableRowHighlight"] = value;
            }
        }


        #endregion
        /// <summary>
        /// Zero until rows have been created at least once.
        /// </summary>
        [Browsable(false)]
        public int VirtualItemCount {
            get {
                object o = ViewState["VirtualItemCount"];
                if (o != null)
                    return (int)o;
                return 0;
            }
        }

        /// <summary>
        /// Runs both on data binding and when rows are restored from ViewState on postback.
        /// </summary>
        protected override int CreateChildControls(System.Collections.IEnumerable dataSource, bool dataBinding) {
            // The base returns the number of rows it built from the data source; storing it in
            // ViewState lets VirtualItemCount report the total on postbacks where the grid is
            // rebuilt from ViewState instead of data.
            int count = base.CreateChildControls(dataSource, dataBinding);
            ViewState["VirtualItemCount"] = count;
            return count;
        }
        void GridViewEx_DataBound(object sender, EventArgs e) {
            if (DesignMode)
                return;

            if (!AddExtraPagingInfo)
                return;

            // DataBound runs after the pager rows are created, so PageCount, PageIndex and Rows
            // are final when the text is formatted. Either pager row may be null when that pager
            // position is not shown.
            addExtraPagingInfoToPagerRow(TopPagerRow);
            addExtraPagingInfoToPagerRow(BottomPagerRow);
        }

        /// <summary>Adds extra paging info to pager row in form as follows: 'Displaying page N of M, items from X to Y of Z.' 
        /// Literal control with id 'litExtraPagingInfo' in TopPagerRow or BottomPagerRow must exist, 
        /// otherwise exception is thrown.</summary>
		private void addExtraPagingInfoToPagerRow(GridViewRow pagerRow) {
			if (pagerRow == null)
				return;

			// The literal is created in GridViewEx_RowCreated only when AddExtraPagingInfo is
			// true, so it must be present whenever this method runs.
			Literal ourLiteralControl = pagerRow.FindControl("litExtraPagingInfo") as Literal;
			if (ourLiteralControl == null)
                throw new HttpException("Expected literal 'licExtraPagingInfo' in pager row.");
            // A FormatException here means the text has an invalid placeholder, such as {5} or an
            // unbalanced brace; it is rethrown with the expected parameters listed. Fewer
            // placeholders than five do not fail.
            try {
                // Item numbers are 1-based: with PageIndex 2, PageSize 10 and 7 rows shown, the
                // range is 21 to 27. Rows.Count covers a short last page.
                ourLiteralControl.Text = 
                    string.Format(ExtraPagingInfoText, PageIndex + 1, PageCount, 
                    (PageIndex * PageSize) + 1, (PageIndex * PageSize) + Rows.Count, VirtualItemCount);
			} catch (FormatException) {
                throw new FormatException("'ExtraPagingInfoText' must contain 5 mandatory parameters: {0} - current page index, {1} - total number of pages, {2} - " +
                    "lower item number on current page, {3} - higher item number on current page, {4} - total number of items. Example: 'Displaying page {0} of {1}, items {2} to {3} of {4}.'");
			}
		}

		void GridViewEx_RowCreated(object sender, GridViewRowEventArgs e) {
			if ((e.Row.RowType == DataControlRowType.DataRow) && EnableRowHighlight) {
				if (!HighlightColor.IsEmpty) {
					// SetNewBGColor and SetOldBGColor are expected to come from the script
					// resource registered in OnPreRender, which is registered under the same
					// conditions as these attributes.
					e.Row.Attributes.Add("OnMouseOver", string.Format("SetNewBGColor(this, '{0}');", System.Drawing.ColorTranslator.ToHtml(HighlightColor)));
					e.Row.Attributes.Add("OnMouseOut", "SetOldBGColor(this);");
				}
			}

			// Pager rows are rebuilt on every request, including postbacks, so the extra cells are
			// added here rather than at data binding, and their link buttons exist to raise
			// events.
			if (e.Row.RowType == DataControlRowType.Pager) {
				if (DesignMode)
					return;

				// We will break out if those extra buttons/info aren't asked for
				if (!AddExtraPagingInfo && !AddExtraPreviousNextPagingButtons)
					return;

				// Get hand on the table inside the master row. Ideally,
				// we should expect the first row in the table is the only
				// paging row, but unfortunately the FindControl is not
				// accessible.
				Table pagerRow = e.Row.Cells[0].Controls[0] as Table;
				// Get the first row of the table. It should be fine because the
				// table is dedicated only to display the paging "line".
				TableRow pagerRowTableRow = pagerRow.Rows[0];
				TableCell pagerRowTableCell = null;
				LinkButton extraPagingInfoControl = null;

				// The previous link is inserted at the start of the row and the next link
				// appended, so both frame the standard pager cells. The extra info cell is
				// appended after the next link.
				if (this.AddExtraPreviousNextPagingButtons) {
					// PageIndex + 1 > 1 means any page but the first; the next check means any
					// page but the last. With one page neither link is added.
					if (PageCount > 1 && PageIndex + 1 > 1) {
						pagerRowTableCell = new TableCell();
						extraPagingInfoControl = new LinkButton();
						extraPagingInfoControl.Text = this.PagerSettings.PreviousPageText;
						// CommandName "Page" with "Prev" or "Next" is handled by GridView as a
						// paging command, so no extra handler is needed.
						extraPagingInfoControl.CommandName = "Page";
						extraPagingInfoControl.CommandArgument = "Prev";
						// Paging must work even when the page holds invalid input.
						extraPagingInfoControl.CausesValidation = false;
						pagerRowTableCell.Controls.Add(extraPagingInfoControl);
						pagerRowTableRow.Cells.AddAt(0, pagerRowTableCell);
					}

					if (PageCount > 1 && PageIndex + 1 < PageCount) {
						pagerRowTableCell = new TableCell();
						extraPagingInfoControl = new LinkButton();
						extraPagingInfoControl.Text = this.PagerSettings.NextPageText;
						extraPagingInfoControl.CommandName = "Page";
						extraPagingInfoControl.CommandArgument = "Next";
						extraPagingInfoControl.CausesValidation = false;
						pagerRowTableCell.Controls.Add(extraPagingInfoControl);
						pagerRowTableRow.Cells.Add(pagerRowTableCell);
					}
				}

				if (this.AddExtraPagingInfo) {
					pagerRowTableCell = new TableCell();
					Literal extraPagingInfo = new Literal();
					extraPagingInfo.ID = "litExtraPagingInfo";
					pagerRowTableCell.Controls.Add(extraPagingInfo);
					pagerRowTableRow.Cells.Add(pagerRowTableCell);
				}
			}
		}

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            if (EnableRowHighlight) {
                if (!HighlightColor.IsEmpty) {
                    registerClientScript();
                }
            }
        }

        /// <summary>
        /// Registering by resource name requires the script to be embedded in this assembly under
        /// that exact name.
        /// </summary>
        private void registerClientScript() {
            // Identifies the script to be registered.
            Page.ClientScript.RegisterClientScriptResource(this.GetType(), "zalnoRo.WebControls.GridViewEx.js");

        }
    }
}
