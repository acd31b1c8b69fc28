using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public partial class Controls_Notifications_editNotification : InstanceBoundTwoWayUserControl<Notification, Guid>
{
    #region Properties 
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion
    #region UI fill
    /// <summary>
    /// Clears the controls first, so a null instance leaves an empty form. The three hidden fields
    /// keep the serial, direction and recipient across postbacks, so FillInstanceFromControls can
    /// rebuild the key values.
    /// </summary>
    protected override void FillControlsFromInstance(Notification instance)
    {
        ClearControl();

        if (instance == null)
        {
            return;
        }

        labName.Text = String.Format(TH.Translate(this, "Text_Message"), NotificationsRuntimeManager.Instance.GetSystemNotification(instance.Serial, instance.Recipient, SiteHelperObject).Name);
        // Index 0 means enabled and index 1 means disabled. FillInstanceFromControls and
        // rbList_SelectedIndexChanged read the list with the same mapping.
        rbList.SelectedIndex = instance.IsDisabled ? 1 : 0;

        hfSerial.Value = instance.Serial.ToString();
        hfIsOutbound.Value = instance.IsOutbound.ToString();
        hfRecipient.Value = instance.Recipient.ToString();
    }

    protected override void FillInstanceFromControls(ref Notification instance)
    {
        instance.IsDisabled = rbList.SelectedIndex == 1;

        instance.SiteObject = SiteHelperObject.SiteObject;

        NotificationSerial serial = default(NotificationSerial);
        // The helper's return value is ignored, so whatever it writes to serial is used even when
        // parsing fails.
        EnumHelper.TryParseEnum(hfSerial.Value, true, out serial);
        instance.Serial = serial;

        bool isOutbound = false;
        // bool.TryParse yields false on failure, so an empty or altered hidden field makes the
        // notification inbound.
        bool.TryParse(hfIsOutbound.Value, out isOutbound);
        instance.IsOutbound = isOutbound;

        NotificationRecipient recipient = default(NotificationRecipient);
        EnumHelper.TryParseEnum(hfRecipient.Value, true, out recipient);
        instance.Recipient = recipient;

        // The name is the built-in notification's name, not the label's display message; with no
        // built-in notification it falls back to the translated placeholder, so a notification is
        // never stored without a name.
        Notification systemNotification = NotificationsRuntimeManager.Instance.GetSystemNotification(serial, recipient, SiteHelperObject);
        instance.Name = systemNotification == null ? TH.Translate(this, "Text_UnknownNotification") : systemNotification.Name;
    }

    /// <summary>
    /// A template that the template manager does not report as saved is dropped. Both the object
    /// and its ID are cleared so they stay consistent, and the notification is then saved without a
    /// custom template.
    /// </summary>
    protected override void OnValidateCurrentObject(ValidateObjectArgs<Notification> args)
    {
        var notification = args.DataObject;
        var template = notification.MessageTemplateObject;
        if (template != null)
        {
            if (!MessageTemplateManager.Instance.IsSaved(template))
            {
                notification.MessageTemplateObject = null;
                notification.MessageTemplateID = null;
            }
        }
    }
    
    #endregion

    #region Data handling
    /// <summary>
    /// Instances are loaded through the runtime manager but written through NotificationManager in
    /// SaveMethod.
    /// </summary>
    protected override BaseManager<Notification, Guid> Manager
    {
        get { return NotificationsRuntimeManager.Instance; }
    }
    protected override void SaveMethod(Notification instance)
    {
        NotificationManager.Instance.Save(instance);
    }
    #endregion

    #region UI Events

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A change of the radio list is saved at once, with no separate save button.
    /// </summary>
    protected void rbList_SelectedIndexChanged(object sender, EventArgs e)
    {
        var instance = GetDataObject();
        instance.IsDisabled = rbList.SelectedIndex == 1;
        SaveCurrentObject();
    }

    protected void btnEditMessage_Click(object sender, EventArgs e)
    {
        var instance = GetDataObject();
        if (instance == null)
        {
            return;
        }

        // Each click appends another literal, so the name is shown in the popup header.
        phName.Controls.Add(new LiteralControl(instance.Name));

        // The instance's own template is used if it has one; otherwise the cached file template
        // for its serial is used. The cast holds because Manager returns
        // NotificationsRuntimeManager.
        var template = instance.MessageTemplateObject ??
                       ((NotificationsRuntimeManager)Manager).GetMessageTemplateFromFileCached(instance.Serial);
        EditMessageTemplate1.DataSource = template;
        EditMessageTemplate1.DataBind();

        PopupExtender1.Show();
    }

    /// <summary>
    /// Runs after the template editor has stored its template, so OnValidateCurrentObject sees a
    /// saved template and keeps the link when the notification is re-saved.
    /// </summary>
    protected void EditMessageTemplate_CurrentObjectSaved(object sender, DataObjectArgs<MessageTemplate> e)
    {
        var instance = GetDataObject();
        if (instance == null)
        {
            return;
        }

        instance.MessageTemplateObject = e.DataObject;
        SaveCurrentObject();
    }
    #endregion
}
