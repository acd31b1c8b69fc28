/*
 * Frames content in a side box: the title is written into a literal, and when child controls are
 * created either the instantiated content template or, if none is set, a label showing Body is
 * added to the panel. Position is kept in view state and picks the panel's left or right CSS class
 * at render time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;

public enum SideBoxPosition
{
	Left,
	Right
}

public partial class Controls_Canvas : UserControl
{
	private CanvasContentTemplateContainer _canvasContentTemplateContainer;
	private String _body;
	private ITemplate _contentTemplate;

	protected ProfileCommon Profile
	{
		get
		{
			return (ProfileCommon)Context.Profile;
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)Context.ApplicationInstance;
		}
	}

	public String Title
	{
		set
		{
			litTitle.Text = value;
		}
		get
		{
			return litTitle.Text;
		}
	}

	public String Body
	{
		set
		{
			// Body lives in a plain field, not view state, so it must be set again on each request
			// before child controls are created.
			_body = value;
		}
		get
		{
			return _body;
		}
	}

	[PersistenceMode(PersistenceMode.InnerProperty)]
	[TemplateContainer(typeof(CanvasContentTemplateContainer))]
	public ITemplate ContentTemplate
	{
		get
		{
			return _contentTemplate;
		}

		set
		{
			_contentTemplate = value;
		}
	}

	public SideBoxPosition Position
	{
		get
		{
			// Nothing stored yet means the default Left.
			object s = ViewState["Position"];
			if (s != null)
			{
				return (SideBoxPosition)s;
			}
			return SideBoxPosition.Left;
		}
		set { ViewState["Position"] = value; }
	}

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected override void CreateChildControls()
	{
		base.CreateChildControls();
		// A template takes precedence, and Body is shown only when none is supplied.
		if (ContentTemplate != null)
		{
			this._canvasContentTemplateContainer = new CanvasContentTemplateContainer(this);
			ContentTemplate.InstantiateIn(this._canvasContentTemplateContainer);
			this.panelFrame.Controls.Add(this._canvasContentTemplateContainer);
		}
		else
		{
			Label l = new Label();
			l.Text = Body;
			this.panelFrame.Controls.Add(l);
		}
	}

	protected override void Render(HtmlTextWriter writer)
	{
		// Setting the class here lets a Position change made anywhere before rendering still take
		// effect.
		panelFrame.CssClass = ((int)Position == (int)SideBoxPosition.Left) ? "sideBox LHS" : "sideBox RHS";
		base.Render(writer);
	}
}
